namespace EasyDirect.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The <see cref="EasyDirectException"/> is the base class of all application
    /// exceptions that can be received from the server.
    /// A real <see cref="EasyDirectException"/> subclass can be put into the attempt
    /// block in order to handle them. All other exceptions are caught in a
    /// second exception type and the process is stopped. 
    /// </summary>
    [Serializable]
    public class EasyDirectException : Exception
    {
        #region Private Fields

        /// <summary>
        /// This flag is not written by GetObjectData and not read by the serialization constructor,
        /// so it resets to false when the exception crosses a serialization boundary.
        /// </summary>
        private bool isLogged; 

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectException"/> class.
        /// </summary>
        public EasyDirectException()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        public EasyDirectException(string message)
            : this(message, null)
        {
        }        

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        /// <param name="innerException">An inner exception that is to be wrapped.</param>
        public EasyDirectException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectException"/> class.
        /// </summary>
        /// <param name="info">The serialized information for deserialization.</param>
        /// <param name="context">The serialization context.</param>
        protected EasyDirectException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">The <paramref name="info"/> parameter is the 
        /// <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">
        /// The <paramref name="context"/> parameter is the 
        /// <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        [System.Security.Permissions.SecurityPermission(
                                System.Security.Permissions.SecurityAction.Demand,
                                SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Subclasses that add fields must override this method and call it, as
            // FailureException does, so their own data is stored next to the base exception data.
            base.GetObjectData(info, context); 
        } 

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logged.
        /// Marks an exception as logged to for the purpose of displaying a custom message box.
        /// Sometimes a real <see cref="EasyDirectException"/> subclass can be put into the attempt
        /// block which already had logged the message ,use this flag to check if the exception has been logged already.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is logged; otherwise, <c>false</c>.
        /// It can be used to show an exception in a custom presentation.
        /// </value>
        public bool IsLogged
        {
            // This is a plain flag with no side effects. Callers set it after logging so that the
            // exception is not logged or shown twice.
            get { return this.isLogged; }
            set { isLogged = value; }
        } 

        #endregion
    }
}

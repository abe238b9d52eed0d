using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace EasyDirectpH_Common.Exceptions
{
    /// <summary>
    /// Base exception class for all Exceptions thrown by easy direct.
    /// </summary>
    [Serializable]
    public class EasyDirectException : Exception
    {
        /// <summary>
        /// IsLogged is not written in GetObjectData, so after deserialization it always goes back
        /// to false.
        /// </summary>
        bool isLogged;

        /// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectException"/> 
        /// class with no error message.
        /// </summary>
        public EasyDirectException() : this(null, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectException"/> 
        /// class with the specified error message.
        /// </summary>
        /// <param name="message"></param>
        public EasyDirectException(string message) : this(message, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectException"/> 
        /// class with the specified error message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public EasyDirectException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo "/> object that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information 
        /// about the source or destination.</param>
        /// <exception cref="ArgumentNullException">If info is null.</exception>
        /// <exception cref="SerializationException">If no element found with the given name.</exception>
        public EasyDirectException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #region ISerializable Members

        /// <summary>
        /// Sets the <see cref="SerializationInfo "/> with information about the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base data is serialized; add isLogged here and read it in the serialization
            // constructor if the flag has to survive serialization.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Lets the handlers mark an exception as already logged, so the same exception is not
        /// logged again further up the stack.
        /// </summary>
        public bool IsLogged
        {
            get
            {
                return isLogged;
            }
            set
            {
                isLogged = value;
            }
        }
        #endregion
    }
}

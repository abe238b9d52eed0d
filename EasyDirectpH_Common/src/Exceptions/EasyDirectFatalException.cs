using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace EasyDirectpH_Common.Exceptions
{
    ///<summary>
	/// An error is considered fatal if it is known or possible that the state of the system is unstable or unsafe.
	///</summary>
	///<remarks>
	/// It is recommended in this case that the application be closed as soon as possible.It most cases if
	/// an application is not able to process a request due to an issue or a problem in another code module
	/// then a standard exception would be thrown instead. Fatal exceptions indicate more severe problems.</remarks>
	[Serializable]
	public class EasyDirectFatalException : EasyDirectException
	{
		/// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectFatalException"/> 
        /// class with no error message.
        /// </summary>
		public EasyDirectFatalException() : base(null, null)
        {

        }

		/// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectFatalException"/> 
        /// class with the specified error message.
        /// </summary>
        /// <param name="message">Message Add to  exception</param>
		public EasyDirectFatalException(string message) : base(message, null)
        {

        }

		/// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectFatalException"/> 
        /// class with the specified error message
        /// </summary>
        /// <param name="message">Message Add to  exception</param>
        /// <param name="args">Format Object For Message</param>
		public EasyDirectFatalException(string message, params object[] args)
			: base(String.Format(CultureInfo.InvariantCulture, message, args), null)
		{}

        /// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectFatalException"/> 
        /// class with the specified error message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public EasyDirectFatalException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Initializes a new instance of  <see cref="EasyDirectFatalException"/> 
        /// class with serialized data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
	    protected EasyDirectFatalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}

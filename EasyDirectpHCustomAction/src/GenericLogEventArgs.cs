using System;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Base class for exception events
    /// </summary>
    [Serializable()]
    public class GenericLogEventArgs : EventArgs
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public GenericLogEventArgs(string sourceDescription, string message, LoggerErrorLevel errorLevel)
        {
            // The short constructor leaves DisplayTitle, DisplayComment and Excep null and Format
            // at its default value.
            this.SourceDescription = sourceDescription;
            this.Comment = message;
            this.Level = errorLevel;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public GenericLogEventArgs(string sourceDescription, string message, string titleToDisplay, string messageToDisplay, LoggerArgsFormat logFormat, LoggerErrorLevel errorLevel)
        {
            // Same as above but with the message-box text and log format supplied.
            this.SourceDescription = sourceDescription;
            this.Comment = message;
            this.DisplayTitle = titleToDisplay;
            this.DisplayComment = messageToDisplay;
            this.Format = logFormat;
            this.Level = errorLevel;
        }

        #region Properties

        /// <summary>
        /// Gets or sets source description
        /// </summary>
        public string SourceDescription { get; set; }
        
        /// <summary>
        /// Gets or sets comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets System.Exception class or derived class
        /// </summary>
        public Exception Excep { get; set; }

        /// <summary>
        /// Gets or sets title to display in message box
        /// </summary>
        public String DisplayTitle { get; set; }

        /// <summary>
        /// Gets or sets comment to display in message box
        /// </summary>
        public String DisplayComment { get; set; }

        /// <summary>
        /// Gets or sets format to use in logger
        /// </summary>
        public LoggerArgsFormat Format { get; set; }

        /// <summary>
        /// Gets or sets error level to use in logger
        /// </summary>
        public LoggerErrorLevel Level { get; set; }

        #endregion
    }
}

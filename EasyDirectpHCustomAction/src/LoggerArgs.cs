using System;
using System.Windows.Forms;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Structure containing all the information necessary for different types of logging or displaying.
    /// </summary>
    [CLSCompliant(true)]
    public struct LoggerArgs
    {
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
        public Exception LoggerException { get; set; }

        /// <summary>
        /// Gets or sets title to display in message box
        /// </summary>
        public string DisplayTitle { get; set; }
        
        /// <summary>
        /// Gets or sets comment to display in message box
        /// </summary>
        public string DisplayComment { get; set; }

        /// <summary>
        /// Gets or sets Windows Installer Record object format
        /// </summary>
        public string WindowsInstallerRecordFormat { get; set; }

        /// <summary>
        /// Gets or sets Windows Installer error record number
        /// </summary>
        public int? WindowsInstallerErrorNumber { get; set; }

        /// <summary>
        /// Gets or sets format to use in logger
        /// </summary>
        public LoggerArgsFormat Format { get; set; }

        /// <summary>
        /// Gets or sets error level to use in logger
        /// </summary>
        public LoggerErrorLevel Level { get; set; }

        /// <summary>
        /// Gets or set the message box button
        /// </summary>
        public MessageBoxButtons? MessageBoxButtons { get; set; }

        /// <summary>
        /// Gets or sets the message box default button
        /// </summary>
        public MessageBoxDefaultButton? MessageBoxDefaultButton { get; set; }

        /// <summary>
        /// Gets or sets the message id defined by user to be shown
        /// </summary>
        public int UserDefinedMessageId { get; set; }

        #region Object overrides

        /// <summary>
        /// This function determines whether two objects are equal ( based on their types ).
        /// </summary>
        /// <param name="obj">Object to compare to the current object.</param>
        /// <returns>
        /// Returns TRUE if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Boxed values of any other type, or null, are never equal.
            if (!(obj is LoggerArgs))
            {
                return false;
            }

            return this.Equals((LoggerArgs)obj);
        }

        /// <summary>
        /// This function determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">LoggerArgs object to compare to the current object.</param>
        /// <returns>
        /// Returns TRUE if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public bool Equals(LoggerArgs other)
        {
            // Equality ignores DisplayTitle, Level, the message-box settings and
            // UserDefinedMessageId, so args that differ only in these compare equal.
            if (this.SourceDescription != other.SourceDescription)
            {
                return false;
            }

            if (this.Comment != other.Comment)
            {
                return false;
            }

            if (this.DisplayComment != other.DisplayComment)
            {
                return false;
            }

            // Exceptions are compared by reference, not by content.
            if (this.LoggerException != other.LoggerException)
            {
                return false;
            }

            if (this.WindowsInstallerRecordFormat != other.WindowsInstallerRecordFormat)
            {
                return false;
            }

            if (this.WindowsInstallerErrorNumber != other.WindowsInstallerErrorNumber)
            {
                return false;
            }

            if (this.Format != other.Format)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function determines if 2 LoggerArgs objects have the same values.
        /// </summary>
        /// <param name="arg1">First LoggerArgs object to compare to second LoggerArg</param>
        /// <param name="arg2">Second LoggerArgs object to compare to first LoggerArg</param>
        /// <returns>TRUE if LoggerArgs are equal, otherwise FALSE.</returns>
        public static bool operator ==(LoggerArgs arg1, LoggerArgs arg2)
        {
            return arg1.Equals(arg2);
        }

        /// <summary>
        /// This function determines if 2 LoggerArgs objects don't have the same values.
        /// </summary>
        /// <param name="arg1">First LoggerArgs object to compare to second LoggerArg</param>
        /// <param name="arg2">Second LoggerArgs object to compare to first LoggerArg</param>
        /// <returns>TRUE if LoggerArgs aren't equal, otherwise FALSE.</returns>
        public static bool operator !=(LoggerArgs arg1, LoggerArgs arg2)
        {
            return !arg1.Equals(arg2);
        }

        /// <summary>
        /// Gets the hash code for the LoggerArgs based on its internal values
        /// </summary>
        /// <returns>Returns LoggerArgs hash code</returns>
        public override int GetHashCode()
        {
            // Hashes the concatenation of the same fields Equals compares, so equal values give
            // equal hashes; nulls count as empty text, e.g. Comment "ab" with DisplayComment ""
            // hashes like Comment "a" with DisplayComment "b".
            return
               ((this.SourceDescription != null ? this.SourceDescription : string.Empty) +
                (this.Comment != null ? this.Comment : string.Empty) +
                (this.DisplayComment != null ? this.DisplayComment : string.Empty) +
                (this.LoggerException?.ToString() != null ? this.LoggerException?.ToString() : string.Empty) +
                (this.WindowsInstallerRecordFormat != null ? this.WindowsInstallerRecordFormat : string.Empty) +
                (this.WindowsInstallerErrorNumber?.ToString() != null ? this.WindowsInstallerErrorNumber?.ToString() : string.Empty) +
                this.Format.ToString()
                ).GetHashCode();
        }
        #endregion
    }    
}

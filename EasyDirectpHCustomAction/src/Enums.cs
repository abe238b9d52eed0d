using System;


namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// All available LoggerArgsFormat enumarations for logging
    /// </summary>
    [CLSCompliant(true)]
    public enum LoggerArgsFormat
    {
        Simple = 0,
        SimpleNoTitle,
        Rollback,
        RollbackNoTitle,
        /// <summary>
        /// OwnFormat requires WindowsInstallerRecordFormat or WindowsInstallerErrorNumber to be
        /// set. The display text is then passed through without any title or rollback note.
        /// </summary>
        OwnFormat
    }

    /// <summary>
    /// All available LoggerErrorLevel enumarations for MSI logging
    /// </summary>
    [CLSCompliant(true)]
    public enum LoggerErrorLevel
    {
        /// <summary>
        /// These values are only used in switches inside Logger and are never cast to installer
        /// flags, so their order matters only for callers that store the numbers.
        /// </summary>
        Error = 0,
        Warning,
        User,
        Process
    }

    /// <summary>
    /// Field ids in custom message error records. These ids
    /// can be used for <see cref="Microsoft.Deployment.WindowsInstaller.Record"/> objects
    /// when ShowLogMessageXXX or LogMessageXXX methods from <see cref="Logger"/> are called
    /// </summary>
    public static class LoggerErrorRecordFieldIds
    {
        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// if not specified or null and WindowsInstallerErrorNumber was not specified then WindowsInstallerRecordFormat = "[2]" (the message field)
        /// </summary>
        public const int WindowsInstallerRecordFormat = 0;

        /// <summary>
        /// For more information about WindowsInstallerErrorNumber see https://msdn.microsoft.com/en-us/library/windows/desktop/ms712880.aspx (see 7105)
        /// </summary>
        public const int WindowsInstallerErrorNumber = 1;

        /// <summary>
        /// User-display message
        /// </summary>
        public const int Message = 2; 

        /// <summary>
        /// A user-defined numeric error id that can be used freely by the developer for providing easily more detailed information to the user
        /// </summary>
        public const int UserDefinedErrorNumber = 3; 
    }   
}

namespace EasyDirect.UI.PHTray.Exceptions
{
    /// <summary>
    /// The two fault detail kinds the service sends back.
    /// </summary>
    public enum EnumExceptionType
    {
        /// <summary>
        /// A <see cref="EasyDirect.Common.FailureContracts.FailureFault"/> detail.
        /// </summary>
        FailureFault,

        /// <summary>
        /// A <see cref="EasyDirect.Common.FaultContracts.FatalFault"/> detail.
        /// </summary>
        FatalFault
    }
}

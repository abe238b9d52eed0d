namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// Indicates the status of the serial instrument communication 
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        /// Port state is unknown.
        /// </summary>
        UnKnown,

        /// <summary>
        /// Detecting instrument
        /// </summary>
        Detecting,

        /// <summary>
        /// Port is connecting.
        /// </summary>
        Connecting,

        /// <summary>
        /// Port is connected.
        /// </summary>
        Ready,

        /// <summary>
        /// Port is listening for incoming data.
        /// </summary>
        Listening,

        /// <summary>
        /// Port is disconnected.
        /// </summary>
        DisConnected,

        /// <summary>
        /// Port has received some data
        /// </summary>
        ReceivedData,

        /// <summary>
        /// Instrument is connected and verified.
        /// </summary>
        Connected,

        /// <summary>
        /// Instrument is connected and waits for its next printout.
        /// </summary>
        Disconnecting,

        /// <summary>
        /// Instrument answered the detection request.
        /// </summary>
        DeviceDetected,

        /// <summary>
        /// Instrument did not answer the detection request.
        /// </summary>
        DeviceConnectionFailed,

        /// <summary>
        /// Instrument is disabled and left out of the instrument list.
        /// </summary>
        Disabled,

        /// <summary>
        /// Connection of the instrument was reset.
        /// </summary>
        Reset,

        /// <summary>
        /// Instrument cannot be reached.
        /// </summary>
        Unreachable
    }
}

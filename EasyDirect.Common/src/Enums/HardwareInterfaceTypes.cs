namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// Contains the Communictation interface
    /// </summary>
    public enum HardwareInterfaceTypes
    {
        /// <summary>
        /// Serial port communication
        /// </summary>
        SerialCom,

        /// <summary>
        /// Enthernet port communication
        /// IP address that is posted to the server using a UPD broadcast
        /// </summary>
        Ethernet,

        /// <summary>
        /// Universal serial port
        /// </summary>
        Usb,

        /// <summary>
        /// File interface usefull for simulation 
        /// </summary>
        File
    }
}

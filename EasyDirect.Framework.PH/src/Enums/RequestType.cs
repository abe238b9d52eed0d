namespace EasyDirect.Framework.PH.Enums
{
    /// <summary>
    /// SICS commands the pH meters understand.
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// Model name.
        /// </summary>
        I2,

        /// <summary>
        /// Software version.
        /// </summary>
        I3,

        /// <summary>
        /// Serial number.
        /// </summary>
        I4,

        /// <summary>
        /// Sets the date: day, month, year.
        /// </summary>
        DAT,

        /// <summary>
        /// Sets the time: hour, minute, second.
        /// </summary>
        TIM
    }
}

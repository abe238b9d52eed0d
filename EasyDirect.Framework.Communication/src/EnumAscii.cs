namespace EasyDirect.Framework.Communication
{
    /// <summary>
    /// ASCII Special characters enumeration.
    /// </summary>
    public enum EnumAscii
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Carriage return character.
        /// </summary>
        AsciiCr = 13,
        /// <summary>
        /// Line feed charater
        /// </summary>
        AsciiLf = 10,
        /// <summary>
        /// Start of text character
        /// </summary>
        AsciiStx = 2,
        /// <summary>
        /// End of text character.
        /// </summary>
        AsciiEtx = 3,
        /// <summary>
        /// acknowledgement character.
        /// </summary>
        AsciiAck = 6,
        /// <summary>
        /// Negative acknowledgement character.
        /// </summary>
        AsciiNAck = 21,
        /// <summary>
        /// Synchronous character.
        /// </summary>
        AsciiSyn = 22,
        /// <summary>
        /// ESC.
        /// </summary>
        AsciiEsc = 27,
        /// <summary>
        /// Transmission on character.
        /// </summary>
        AsciiXOn = 17,
        /// <summary>
        /// Transmission off character.
        /// </summary>
        AsciiXOff = 19,
        /// <summary>
        /// Scan data character.
        /// </summary>
        AsciiData = 32
    }
}

using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Communication.HardwareLink
{
    /// <summary>
	/// Inerface to define factory pattern for getting hardware link.
    /// Hardware link class takes care of all connectionand communication
    /// via USB,TCP/IP,Serial port etc.
	/// </summary>
    public interface IHardwareLinkFactory
        {
        /// <summary>
        /// Method that returns a Hardware link as needed by equipment.
        /// </summary>
        /// <param name="connectionSettings">Conection settings from configuration file</param>
        /// <returns>Hardware link object as desired.</returns>
        IHardwareLink CreateHardwareLink(ConnectionSettings connectionSettings);
        }
}

namespace EasyDirectpH_Panel.Infrastructure
{
    /// <summary>
    /// Probes the installed software on the machine.
    /// </summary>
    public interface IExternalProgramHelper
    {
        /// <summary>
        /// Check if EasyDirectpH is already installed
        /// </summary>
        /// <returns>
        /// Empty string is returned if no EasyDirectpH found
        /// </returns>
        string GetInstalledEasyDirectVersion();

        /// <summary>
        /// Get the installation path of EasyDirectpH
        /// </summary>
        /// <returns>
        /// Empty string is returned if no EasyDirectpH found
        /// </returns>
        string GetInstalledEasyDirectPath();

        /// <summary>
        /// Gets the name of the installed SQL version instance.
        /// </summary>
        /// <returns>
        /// Empty string is returned if no SQL version found
        /// </returns>
        string GetInstalledSQLVersion(string sqlInstanceName);

        /// <summary>
        /// Check if MT SICS Driver is already installed
        /// </summary>
        /// <returns>
        /// Empty string is returned if no MT Driver found
        /// </returns>
        string CheckMTDriverVersion();

        /// <summary>
        /// No documented value is given for a missing framework. Treat the number as an opaque
        /// result of this probe.
        /// </summary>
        int GetInstalledDotNetFrameworkVersion();

    }
}

namespace EasyDirect.Common.Logging
{
    using System.Reflection;
    using EasyDirect.Common.Configuration;
    using log4net;
    using log4net.Config;

    /// <summary>
    /// This class manages logging configuration.
    /// </summary>
    public static class LoggingConfiguration
    {
        /// <summary>
        /// Flag to indicate if logging configuration done
        /// </summary>
        private static bool configured;

        /// <summary>
        /// Initializes Log4Net by reading the configurations for a file.
        /// </summary>
        public static void InitializeLog4Net()
        {
            // Not thread safe: two first calls at once can both configure log4net.
            if (configured)
            {
                return;
            }

            var entryAssembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly is null when hosted from unmanaged code, so the calling assembly
            // names the log instead.
            var assemblyName = entryAssembly != null ? entryAssembly.GetName().Name : Assembly.GetCallingAssembly().GetName().Name;

            GlobalContext.Properties["ApplicationName"] = assemblyName;
            // These properties must be set before Configure so patterns in the configuration file
            // that reference them resolve.
            GlobalContext.Properties["LoggingFolder"] = ConfigurationHelper.LoggingFolder;
            XmlConfigurator.Configure(ConfigurationHelper.LoggingConfigurationFile);

            configured = true;
        }
    }
}

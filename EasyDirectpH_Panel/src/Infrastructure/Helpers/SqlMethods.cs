namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Names of the local SQL Server services.
    /// </summary>
    public static class SqlMethods
    {
        /// <summary>
        /// Gives the service name of a local instance: "MSSQLSERVER" for the default instance,
        /// "MSSQL$name" for a named one. False when the instance is not on this computer.
        /// </summary>
        /// <param name="instanceName">e.g. ".\EASYDIRECT"</param>
        /// <param name="serviceName">the service name</param>
        public static bool CanGetLocalServiceNameFromInstance(string instanceName, ref string serviceName)
        {
            if (string.IsNullOrEmpty(instanceName))
            {
                return false;
            }
            var parts = instanceName.Split('\\');
            var server = parts[0];
            var isLocal = server == "." || server.Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                          server.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                          server.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            if (!isLocal || parts.Length > 2)
            {
                return false;
            }
            var instance = parts.Length == 2 ? parts[1] : "MSSQLSERVER";
            serviceName = instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase) ? "MSSQLSERVER" : "MSSQL$" + instance;
            return true;
        }
    }

    /// <summary>
    /// SQL Server services through the SQL Server WMI provider.
    /// </summary>
    public static class SqlMethodsManagementObjectsWmi
    {
        /// <summary>
        /// The executable of each named service (null when it has none), in the order of the names.
        /// Throws FileNotFoundException when no SQL Server WMI provider is present.
        /// </summary>
        public static string[] GetSqlServicePathFromServerManagementWmi(string[] serviceNames)
        {
            if (serviceNames == null)
            {
                throw new ArgumentNullException(nameof(serviceNames));
            }
            // One namespace per SQL Server version, newest first (2022 = 16 ... 2012 = 11).
            for (int version = 16; version >= 11; version--)
            {
                try
                {
                    var paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    var scope = new ManagementScope(@"\\.\root\Microsoft\SqlServer\ComputerManagement" + version);
                    using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT ServiceName, BinaryPath FROM SqlService")))
                    {
                        foreach (ManagementBaseObject service in searcher.Get())
                        {
                            paths[(string)service["ServiceName"]] = ExecutableOf((string)service["BinaryPath"]);
                        }
                    }
                    var result = new string[serviceNames.Length];
                    for (int i = 0; i < serviceNames.Length; i++)
                    {
                        string path;
                        result[i] = paths.TryGetValue(serviceNames[i], out path) ? path : null;
                    }
                    return result;
                }
                catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is PlatformNotSupportedException || ex is NotImplementedException)
                {
                    // This version's provider is not installed; try the next one.
                }
            }
            throw new System.IO.FileNotFoundException("No SQL Server WMI provider was found.");
        }

        /// <summary>
        /// The executable of a service command line ("\"C:\x\sqlservr.exe\" -sNAME" gives C:\x\sqlservr.exe).
        /// </summary>
        private static string ExecutableOf(string binaryPath)
        {
            if (string.IsNullOrEmpty(binaryPath))
            {
                return null;
            }
            if (binaryPath.StartsWith("\"", StringComparison.Ordinal))
            {
                return binaryPath.Substring(1, binaryPath.IndexOf('"', 1) - 1);
            }
            var space = binaryPath.IndexOf(' ');
            return space < 0 ? binaryPath : binaryPath.Substring(0, space);
        }
    }
}

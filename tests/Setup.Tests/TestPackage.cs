/*
 * Gives each test a temporary folder with a GUID in its name, holding a package file built from
 * the test's tables (pipes turned into tabs) and a verbose installer log. Dispose turns logging
 * off and deletes the folder, ignoring an IOException from a file still in use. The assembly
 * attribute makes tests run one at a time, because they share installer logging, installed
 * products, firewall rules and environment variables.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Setup.Tests
{
    /// <summary>A temporary folder with a stand-in installer package and the installer log.</summary>
    internal sealed class TestPackage : IDisposable
    {
        public TestPackage(string tables)
        {
            Folder = Path.Combine(Path.GetTempPath(), "setuptests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            PackagePath = Path.Combine(Folder, "package.msi");
            // The tables are written as text with tab-separated columns, and the installer opens
            // this file as the package.
            File.WriteAllText(PackagePath, tables.Replace("|", "\t"));
            LogPath = Path.Combine(Folder, "install.log");
            Installer.EnableLog(InstallLogModes.Verbose, LogPath);
        }

        public string Folder { get; }
        public string PackagePath { get; }
        public string LogPath { get; }
        /// <summary>
        /// Returns an empty string until the installer has written the log.
        /// </summary>
        public string Log => File.Exists(LogPath) ? File.ReadAllText(LogPath) : string.Empty;

        /// <summary>A session on the package whose CustomActionData is <paramref name="data"/>.</summary>
        public Session OpenSession(string data)
        {
            var session = Installer.OpenPackage(PackagePath, false);
            // The data is set as a session property. Null is also passed, for actions that read
            // nothing from it.
            session["CustomActionData"] = data;
            return session;
        }

        public void Dispose()
        {
            Installer.EnableLog(InstallLogModes.None, null);
            // The folder may still hold files in use. The resulting IOException is ignored so that
            // cleanup does not fail the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}

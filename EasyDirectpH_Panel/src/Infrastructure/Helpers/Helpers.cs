namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;
    using System.IO;
    using System.Windows;
    using EasyDirectpH_Panel.Data;
    using EasyDirectpH_Panel.Properties;

    /// <summary>
    /// Resolves paths to bundled files relative to the process working directory.
    /// </summary>
    public static class Helpers
    {
        /// <summary>Gets the third party file full path.</summary>
        /// <param name="language">The language.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns> files full path</returns>
        public static string GetThirdPartyFileFullPath(string language, string fileName)
        {
            // Uses MyNativeMethods to detect whether Windows is 64-bit.
            return GetThirdPartyFileFullPath(language, fileName, new MyNativeMethods());
        }

        /// <summary>Gets the license file full path.</summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns> files full path</returns>
        public static string GetLicenseFileFullPath(string fileName)
        {
            return GetLicenseFile(fileName);
        }

        /// <summary>Gets the third party file full path.</summary>
        /// <param name="language">The language.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="nativeMethods">The NativeMethods object</param>
        /// <returns></returns>
        private static string GetThirdPartyFileFullPath(string language, string fileName, INativeMethods nativeMethods)
        {
            // Relative to the working directory, so results depend on where the process was
            // started from.
            var path = Environment.CurrentDirectory;

            // Contains Folder for SQL-Related files of x64 or x86 folder
            path = Path.Combine(path, Settings.Default.thirdPartyFolder);

            // Picks the x64 or x86 subfolder to match the OS bitness, then always uses the ENU
            // folder; the language argument is ignored.
            if (nativeMethods.IsWindows64)
            {
                path = Path.Combine(path, "x64");
            }
            else
            {
                path = Path.Combine(path, "x86");
            }

            path = Path.Combine(path, "ENU");
            path = Path.Combine(path, fileName);

            return Path.GetFullPath(path);
        }

        /// <summary>Gets the license file.</summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Full file path</returns>
        private static string GetLicenseFile(string fileName)
        {
            return Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, fileName));
        }
    }
}

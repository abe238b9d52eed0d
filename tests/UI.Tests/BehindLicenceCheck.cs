using System;
using System.IO;
using EasyDirect.UI.CyreNia.Localization;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.PHLicensing;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The app's start (App.OnStartup → LicenseHelper → PhLicensingManager) refuses with the licence
    /// stand-ins, so no test gets to the main window through it: each test first sees the check refuse,
    /// then builds the view models itself, with the public folder in a temporary directory.
    /// </summary>
    internal static class BehindLicenceCheck
    {
        private static readonly string PublicFolder = Path.Combine(Path.GetTempPath(), "UI.Tests." + Guid.NewGuid().ToString("N"));

        public static void Enter()
        {
            // The localization files lie beside the test assembly, as they lie beside the exe that the app starts in.
            LocalizationService.SetResourcePath(Path.GetDirectoryName(new Uri(typeof(BehindLicenceCheck).Assembly.CodeBase).LocalPath));
            Directory.CreateDirectory(PublicFolder);
            Environment.SetEnvironmentVariable("Public", PublicFolder);
            using (var manager = new PhLicensingManager())
            {
                LicenseDetails details = manager.ValidateLicenseState(CallingClientIdentity.Application);
                // App.OnStartup shuts the app down in these states.
                Assert.Contains(details.CurrentLicenseState, new[] { LicenseState.Invalid, LicenseState.Tampered, LicenseState.Expired, LicenseState.ClockReversed });
            }
        }
    }
}

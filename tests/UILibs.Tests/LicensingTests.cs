/*
 * Runs the pH licence manager against a throwaway public folder, once with no licence file and
 * once with a file of junk content. Both cases must end in an invalid state with no key and no
 * state change event. The process-wide environment variable is swapped for the test and restored
 * afterwards.
 */
using System;
using System.IO;
using System.Threading;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;
using EasyDirect.UI.PHLicensing;
using Xunit;

namespace UILibs.Tests
{
    /// <summary>
    /// The licence check as the service, the app and the installer run it, with the refusing
    /// licence library: no licence is ever in force and no key is made.
    /// </summary>
    public class LicensingTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ValidateLicenseState_WithOrWithoutLicenceFile_IsInvalidAndRaisesNoStateChange(bool licenceFilePresent)
        {
            string publicFolder = Path.Combine(Path.GetTempPath(), "UILibsTests-" + Guid.NewGuid().ToString("N"));
            // The old value is kept so the finally block can put the variable back. Restoring null
            // removes the variable if it was not set before.
            string previousPublic = Environment.GetEnvironmentVariable("Public");
            Directory.CreateDirectory(Path.Combine(publicFolder, "Synerex Alnolor", "EasyDirect pH"));
            if (licenceFilePresent)
            {
                File.WriteAllText(Path.Combine(publicFolder, "Synerex Alnolor", "EasyDirect pH", "EDPh.lf"), "not a licence");
            }

            // A unique folder per run keeps the two cases, and runs in parallel, from sharing a
            // licence file.
            Environment.SetEnvironmentVariable("Public", publicFolder);
            try
            {
                var stateChanges = 0;
                using (var manager = new PhLicensingManager())
                {
                    // Interlocked keeps the count correct even if the event is raised on another
                    // thread.
                    manager.LicenseStateChangedEvent += (sender, args) => Interlocked.Increment(ref stateChanges);

                    LicenseDetails details = manager.ValidateLicenseState(CallingClientIdentity.Service);

                    Assert.Equal(LicenseState.Invalid, details.CurrentLicenseState);
                    Assert.True(string.IsNullOrEmpty(details.LRIKey));
                    Assert.IsType<ProtectionPlusLicensingModule>(manager.LicenseModuleInstance);
                    // Waits 200 ms so that an event raised late still reaches the counter before
                    // the zero check.
                    Thread.Sleep(200);
                    Assert.Equal(0, stateChanges);
                }
            }
            finally
            {
                // The using block has already disposed the manager before this runs. The recursive
                // delete then removes the folder together with any licence file written into it.
                Environment.SetEnvironmentVariable("Public", previousPublic);
                Directory.Delete(publicFolder, true);
            }
        }
    }
}

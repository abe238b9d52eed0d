/*
 * Tests the setup's custom-action entry points in two ways: directly, on a session opened from a
 * TestPackage, and through the installer, which runs them from a package's CustomAction table. A
 * direct call reads its input from CustomActionData as semicolon-separated KEY=value pairs. Each
 * test checks the returned ActionResult and then the side effects: lines in the installer log,
 * rules in the machine's firewall policy, folders and files on disk, or running processes. The
 * firewall and installer tests remove the rules and products they create before they end, because
 * that state belongs to the machine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EasyDirectpHCustomAction;
using Microsoft.Deployment.WindowsInstaller;
using NetFwTypeLib;
using Xunit;

namespace Setup.Tests
{
    /// <summary>Each custom action entry point, run on a stand-in session with the properties it reads.</summary>
    public class CustomActionTests
    {
        /// <summary>
        /// The first condition holds whenever VersionNT64 is set, as it is here. The second holds
        /// only if SQLDISABLED is unset and PHVERSION is 3 or more, or empty. In C#, "\\n" puts a
        /// backslash and an n into the table, and the log is expected to show it as a real line
        /// break once the description is formatted with PHVERSION.
        /// </summary>
        private const string LaunchConditionPackage =
            "[Property]\nProperty|Value\nProductCode|{E8A0BCF4-2BCC-44ED-92FF-0A61DF23B817}\nVersionNT64|1\n" +
            "[LaunchConditionCustom]\nCondition|Description|Code\n" +
            "VersionNT64|64-bit Windows is required|1001\n" +
            "NOT SQLDISABLED AND (PHVERSION >= 3 OR PHVERSION = \"\")|The installed EasyDirect [PHVERSION] is too old.\\nUpdate first.|1002\n";

        [Fact]
        public void LaunchConditions_StopAtTheFirstFalseConditionWithItsFormattedDescription()
        {
            using (var package = new TestPackage(LaunchConditionPackage))
            {
                // The session has no data and PHVERSION is unset, so the empty-value branch of the
                // second condition holds and both conditions pass.
                var session = package.OpenSession(null);
                Assert.Equal(ActionResult.Success, LaunchConditions.ValidateLaunchConditionCustom(session));

                // With PHVERSION set to 2, the test 2 >= 3 fails and the value is not empty, so
                // the action stops at this condition and logs the description with 2 filled in.
                session["PHVERSION"] = "2";
                Assert.Equal(ActionResult.SkipRemainingActions, LaunchConditions.ValidateLaunchConditionCustom(session));
                Assert.Contains("The installed EasyDirect 2 is too old.\nUpdate first.", package.Log);
            }
        }

        [Fact]
        public void LaunchConditions_FailWithoutTheConditionTable()
        {
            // Only a Property table exists, so reading the condition table fails. The action logs
            // the InstallerException and returns Failure instead of throwing.
            using (var package = new TestPackage("[Property]\nProperty|Value\nProductCode|{1}\n"))
            {
                Assert.Equal(ActionResult.Failure, LaunchConditions.ValidateLaunchConditionCustom(package.OpenSession(null)));
                Assert.Contains("An InstallerException has occurred", package.Log);
            }
        }

        [Fact]
        public void Firewall_AddsAndRemovesThePortRulesOfBothDirections()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                var rules = new NetFwPolicy2Class().Rules;
                // PORT_DIR=Both should produce one rule per direction, each named PORT_NAME plus
                // _IN or _OUT, on TCP port PORT.
                string data = "SkipFirewallExceptions=False;PORT_DIR=Both;PORT=8733;PORT_NAME=EasyDirectpHService";

                Assert.Equal(ActionResult.Success, FirewallExceptionHandler.AddFirewallPortException(package.OpenSession(data)));
                // The name prefix with ordinal comparison picks out only this test's rules from
                // the machine's whole rule list.
                var added = rules.Cast<INetFwRule>().Where(r => r.Name.StartsWith("EasyDirectpHService_", StringComparison.Ordinal)).ToList();
                var incoming = Assert.Single(added, r => r.Name == "EasyDirectpHService_IN");
                Assert.Equal(NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN, incoming.Direction);
                Assert.Equal("8733", incoming.LocalPorts);
                Assert.Equal((int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, incoming.Protocol);
                if (Environment.OSVersion.Version.Major > 5)
                {
                    // Only the Vista+ firewall keeps outgoing rules.
                    Assert.Equal(NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, Assert.Single(added, r => r.Name == "EasyDirectpHService_OUT").Direction);
                }

                // Removal gets the same data as the add, so it finds both rules by the same name
                // and port and deletes them.
                Assert.Equal(ActionResult.Success, FirewallExceptionHandler.RemoveFirewallPortException(package.OpenSession(data)));
                Assert.DoesNotContain(rules.Cast<INetFwRule>(), r => r.Name.StartsWith("EasyDirectpHService_", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void Firewall_SkipsWhenTheServiceIsOffAndFailsWithoutPort()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                var rules = new NetFwPolicy2Class().Rules;
                // The count is taken first, so the end check proves that neither call added a
                // rule. The skip flag returns Success without touching the firewall, and a missing
                // PORT key returns Failure and logs that the port is empty.
                int before = rules.Count;
                Assert.Equal(ActionResult.Success, FirewallExceptionHandler.AddFirewallPortException(
                    package.OpenSession("SkipFirewallExceptions=True;PORT_DIR=Incoming;PORT=8733;PORT_NAME=Skipped")));
                Assert.Equal(ActionResult.Failure, FirewallExceptionHandler.AddFirewallPortException(
                    package.OpenSession("SkipFirewallExceptions=False;PORT_DIR=Incoming;PORT_NAME=NoPort")));
                Assert.Equal(before, rules.Count);
                Assert.Contains("Port number is empty", package.Log);
            }
        }

        [Fact]
        public void RemoveInstallationDirectory_DeletesOnlyAFolderWithoutFiles()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                // One tree holds only nested empty folders. The other holds a file at its root
                // beside an empty logs folder.
                string empty = Path.Combine(package.Folder, "app");
                Directory.CreateDirectory(Path.Combine(empty, "en-us", "sub"));
                string kept = Path.Combine(package.Folder, "kept");
                Directory.CreateDirectory(Path.Combine(kept, "logs"));
                File.WriteAllText(Path.Combine(kept, "user.config"), "x");

                // Both calls return Success. Only the tree without files is deleted, and the other
                // is left whole, including its empty subfolder.
                Assert.Equal(ActionResult.Success, RemoveInstallationPath.RemoveInstallationDirectory(package.OpenSession("APPLICATIONFOLDER=" + empty)));
                Assert.Equal(ActionResult.Success, RemoveInstallationPath.RemoveInstallationDirectory(package.OpenSession("APPLICATIONFOLDER=" + kept)));

                Assert.False(Directory.Exists(empty));
                Assert.True(Directory.Exists(Path.Combine(kept, "logs")));
            }
        }

        [Fact]
        public void LicenseOperations_OnUpgradeCopyTheLicenceFileAndLogTheRefusedLicence()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                // Public is redirected into the test folder so the licence copy lands there. It is
                // restored in finally because environment variables are process-wide and later
                // tests read them.
                string previousPublic = Environment.GetEnvironmentVariable("Public");
                string publicFolder = Path.Combine(package.Folder, "Public");
                Environment.SetEnvironmentVariable("Public", publicFolder);
                try
                {
                    string dest = Path.Combine(package.Folder, "EasyDirect pH");
                    Directory.CreateDirectory(Path.Combine(dest, "License"));
                    File.WriteAllText(Path.Combine(dest, "License", "EDPh.lf"), "licence file");
                    string copied = Path.Combine(publicFolder, "Synerex Alnolor", "EasyDirect pH", "EDPh.lf");

                    // In Install mode nothing is copied. Only Upgrade copies the licence file from
                    // DEST_FOLDER/License into a fixed subfolder of Public, and it also logs that
                    // this licence content could not be validated.
                    Assert.Equal(ActionResult.Success, LicenseOperations.ExecuteLicenseOperations(package.OpenSession("INSTALLMODE=Install;DEST_FOLDER=" + dest)));
                    Assert.False(File.Exists(copied));

                    Assert.Equal(ActionResult.Success, LicenseOperations.ExecuteLicenseOperations(package.OpenSession("INSTALLMODE=Upgrade;DEST_FOLDER=" + dest)));
                    Assert.Equal("licence file", File.ReadAllText(copied));
                    Assert.Contains("Could not validate License", package.Log);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("Public", previousPublic);
                }
            }
        }

        [Fact]
        public void DatabaseOperations_NoneLeavesTheDatabaseAlone()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                // DBOPERATION=None returns Success and only logs the chosen operation.
                Assert.Equal(ActionResult.Success, DatabaseOperations.ExecuteDatabaseOperations(package.OpenSession("DBOPERATION=None")));
                Assert.Contains("Database operation: None", package.Log);
            }
        }

        [Fact]
        public void TrayOperations_LaunchTheTrayInTheInstallFolderAndKillIt()
        {
            using (var package = new TestPackage("[Property]\nProperty|Value\n"))
            {
                // The tray stand-in: a script that notes its working folder and process id and becomes a process
                // named like the tray (a copy of sleep).
                string tray = Path.Combine(package.Folder, "EasyDirect.UI.PHTray");
                // The tray file is a copy of sleep, and the .exe beside it is a script. The script
                // writes its working folder and process id, then execs the copy. Because exec
                // keeps the process id, pid.txt names the sleeping process, which carries the
                // tray's name.
                File.Copy("/bin/sleep", tray);
                File.WriteAllText(tray + ".exe", "#!/bin/sh\npwd > launched.txt\necho $$ > pid.txt\nexec \"$PWD/EasyDirect.UI.PHTray\" 30\n");
                // Neither the copy nor the written script is assumed to be executable, so both are
                // marked executable.
                Process.Start("chmod", "+x \"" + tray + "\" \"" + tray + ".exe\"").WaitForExit();

                // INSTALLMODE=Install must not launch the tray. The missing launched.txt proves
                // that the script never ran.
                Assert.Equal(ActionResult.Success, TrayOperations.ExecuteTrayLaunchOperation(package.OpenSession("INSTALLMODE=Install;APPLICATIONFOLDER=" + package.Folder)));
                Assert.False(File.Exists(Path.Combine(package.Folder, "launched.txt")));

                Assert.Equal(ActionResult.Success, TrayOperations.ExecuteTrayLaunchOperation(package.OpenSession("INSTALLMODE=Tray;APPLICATIONFOLDER=" + package.Folder)));
                string pidFile = Path.Combine(package.Folder, "pid.txt");
                // The launch does not wait for the script, so the test polls until pid.txt has
                // content. launched.txt, written relative to the working folder, shows that the
                // tray started in APPLICATIONFOLDER.
                Assert.True(WaitFor(() => File.Exists(pidFile) && File.ReadAllText(pidFile).Trim().Length > 0));
                Assert.Equal(package.Folder, File.ReadAllText(Path.Combine(package.Folder, "launched.txt")).Trim());
                // The launched tray is killed here so that it does not count in the kill check
                // that follows.
                Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())).Kill();

                // A tray the installer did not start (Mono names its own children after the started file).
                var shell = new ProcessStartInfo("/bin/sh", "-c \"'" + tray + "' 30 >/dev/null 2>&1 & echo $!\"") { UseShellExecute = false, RedirectStandardOutput = true };
                string running;
                using (var start = Process.Start(shell))
                {
                    running = "/proc/" + start.StandardOutput.ReadLine().Trim();
                    start.WaitForExit();
                }
                Assert.True(WaitFor(() => Process.GetProcessesByName("EasyDirect.UI.PHTray").Length > 0));

                // INSTALLMODE=Both must kill the tray process found by name. The test waits for
                // its /proc entry to disappear.
                Assert.Equal(ActionResult.Success, TrayOperations.ExecuteTrayKillOperation(package.OpenSession("INSTALLMODE=Both")));
                Assert.True(WaitFor(() => !Directory.Exists(running)));
            }
        }

        /// <summary>
        /// Polls the condition every 20 ms and returns true as soon as it holds. It returns false
        /// once more than 5000 ms have passed without success.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000) return false;
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }
    }

    /// <summary>The custom actions as the installer runs them from a package's CustomAction table.</summary>
    public class InstallerTests
    {
        /// <summary>
        /// Both product codes go into packages built with the same UpgradeCode, so installing the
        /// second package replaces the first product.
        /// </summary>
        private const string OldCode = "{4C1F5A2B-7D3E-4B6A-9C8D-2E1F0A3B5C7D}";
        private const string NewCode = "{9B8A7C6D-5E4F-4A3B-8C2D-1E0F9A8B7C6D}";

        /// <summary>
        /// The Property table gives each custom action its CustomActionData under a property with
        /// the action's name. [APPLICATIONFOLDER] is formatted when the action runs. The rows with
        /// NOT REMOVE run on install, and the rows with REMOVE="ALL" run only on full removal.
        /// </summary>
        private static string Package(string productCode, string port)
        {
            string firewall = "SkipFirewallExceptions=False;PORT_DIR=Both;PORT=" + port + ";PORT_NAME=InstallerTest";
            string assembly = typeof(LaunchConditions).Assembly.Location;
            return "[Property]\nProperty|Value\nProductCode|" + productCode + "\nUpgradeCode|{2F3E4D5C-6B7A-4898-A7B6-C5D4E3F2A1B0}\n" +
                   "AddFirewallPortException|" + firewall + "\nRemoveFirewallPortException|" + firewall + "\n" +
                   "RemoveInstallationDirectory|APPLICATIONFOLDER=[APPLICATIONFOLDER]\n" +
                   "[LaunchConditionCustom]\nCondition|Description|Code\nPHVERSION >= 3 OR PHVERSION = \"\"|The installed EasyDirect [PHVERSION] is too old.|1002\n" +
                   "[CustomAction]\nAction|Assembly|EntryPoint|Condition\n" +
                   "ValidateLaunchConditionCustom|" + assembly + "|EasyDirectpHCustomAction.LaunchConditions.ValidateLaunchConditionCustom|NOT REMOVE\n" +
                   "AddFirewallPortException|" + assembly + "|EasyDirectpHCustomAction.FirewallExceptionHandler.AddFirewallPortException|NOT REMOVE\n" +
                   "RemoveFirewallPortException|" + assembly + "|EasyDirectpHCustomAction.FirewallExceptionHandler.RemoveFirewallPortException|REMOVE=\"ALL\"\n" +
                   "RemoveInstallationDirectory|" + assembly + "|EasyDirectpHCustomAction.RemoveInstallationPath.RemoveInstallationDirectory|REMOVE=\"ALL\"\n";
        }

        /// <summary>
        /// Keeps only the rules whose names start with this class's PORT_NAME prefix.
        /// </summary>
        private static List<INetFwRule> Rules() =>
            new NetFwPolicy2Class().Rules.Cast<INetFwRule>().Where(r => r.Name.StartsWith("InstallerTest_", StringComparison.Ordinal)).ToList();

        [Fact]
        public void LaunchConditionSkippingTheRemainingActions_LeavesNothingInstalled()
        {
            using (var package = new TestPackage(Package(OldCode, "8733")))
            {
                // PHVERSION=2 fails the launch condition, so the remaining actions are skipped.
                // The product is not registered (OpenProduct throws) and no firewall rule is
                // added.
                Installer.InstallProduct(package.PackagePath, "PHVERSION=2");
                Assert.Throws<ArgumentException>(() => Installer.OpenProduct(OldCode));
                Assert.Empty(Rules());
            }
        }

        [Fact]
        public void Upgrade_RunsTheOlderVersionsRemovalFirst()
        {
            using (var package = new TestPackage(Package(OldCode, "8733")))
            {
                Installer.InstallProduct(package.PackagePath, string.Empty);
                // This is the rule count one installed version leaves, used as the baseline for
                // the upgrade.
                int rulesOfOneVersion = Rules().Count;
                // The package file is rewritten in place with the new product code and port 8734.
                // Pipes become tabs, as in TestPackage.
                File.WriteAllText(package.PackagePath, Package(NewCode, "8734").Replace("|", "\t"));
                Installer.InstallProduct(package.PackagePath, string.Empty);

                // The old product is gone, and the rule count and ports show that its removal
                // actions ran before the new rules were added. Otherwise there would be twice the
                // rules or some on port 8733.
                Assert.Throws<ArgumentException>(() => Installer.OpenProduct(OldCode));
                Assert.Equal(rulesOfOneVersion, Rules().Count); // two rules (_IN, _OUT) on the Vista+ firewall
                Assert.All(Rules(), r => Assert.Equal("8734", r.LocalPorts));
                // The new product is uninstalled so no product or rule is left on the machine.
                Installer.ConfigureProduct(NewCode, 0, InstallState.Absent, string.Empty);
            }
        }

        [Fact]
        public void Uninstall_KeepsTheInstallFolderWithAFileLeftInASubfolder()
        {
            using (var package = new TestPackage(Package(OldCode, "8733")))
            {
                string folder = Path.Combine(package.Folder, "EasyDirect pH");
                // The folder path contains a space, so the property value is quoted.
                Installer.InstallProduct(package.PackagePath, "APPLICATIONFOLDER=\"" + folder + "\"");
                Directory.CreateDirectory(Path.Combine(folder, "Logging"));
                File.WriteAllText(Path.Combine(folder, "Logging", "service.log"), "log");

                // The full removal runs RemoveInstallationDirectory, which must keep the folder
                // because a file remains in a subfolder.
                Installer.ConfigureProduct(OldCode, 0, InstallState.Absent, string.Empty);
                Assert.Throws<ArgumentException>(() => Installer.OpenProduct(OldCode));
                Assert.True(File.Exists(Path.Combine(folder, "Logging", "service.log")));
            }
        }
    }
}

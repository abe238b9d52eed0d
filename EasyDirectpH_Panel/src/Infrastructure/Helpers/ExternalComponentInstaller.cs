/*
 * Runs the SQL Server setup executable from the bundled third-party folder, either as a fresh
 * install driven by a configuration file or as an in-place upgrade. If that succeeds, it tries to
 * add firewall program exceptions for the database service and the SQLBrowser service. Setup
 * failures are reported by writing installationSettings.LastInstallError and returning false, and
 * a reboot request is recorded in the same settings object. Once setup has succeeded, a false
 * result from TrySetSqlFirewallExceptions only produces a warning dialog and InstallSqlServer
 * still returns true. All user interaction goes through UserInputRequested events on the Prism
 * event aggregator, and the answer in Result is read straight after Publish.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Security.Principal;
    using System.ServiceProcess;
    using Microsoft.Deployment.WindowsInstaller;
    using Microsoft.Win32;

    using EasyDirectpH_Panel.Data;

    using Prism.Events;

    using System.Linq;
    using EasyDirectpH_Common.FirewallServiceControl;

    using EasyDirectpH_Panel.Properties;

    public class ExternalComponentInstaller : IExternalComponentInstaller
    {
        /// <summary>
        /// Win32 native error codes compared with the Win32Exception that a failed service start
        /// carries inside its InvalidOperationException: service already running, service disabled,
        /// and a dependency failing to start.
        /// </summary>
        private const int ErrorServiceAlreadyRunning = 1056;
        private const int ErrorServiceDisabled = 1058;
        private const int ErrorServiceDependencyFail = 1068;

        /// <summary>
        /// Carries every dialog request; because Result is read right after Publish, a subscriber
        /// has to show the dialog and fill Result before Publish returns.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// DatabaseServerInstanceName feeds both the setup switches, with a leading .\ removed, and
        /// the firewall service-name lookup.
        /// </summary>
        private readonly IDatabaseSettings databaseSettings;
        /// <summary>
        /// Language.Value is passed to the third-party path lookup, and LastInstallError,
        /// IsRebootRequired and ShouldRebootNow receive the outcome of the setup run.
        /// </summary>
        private readonly IInstallationSettings installationSettings;

        public bool EasyDirectInstallationFailed { get; set; }

        /// <summary>
        /// Resolved by Helpers.GetThirdPartyFileFullPath to the current directory, then
        /// thirdPartyFolder, then x64 or x86 (by IsWindows64), then ENU, then this file name.
        /// </summary>
        private string sqlSetupExecutable = "SETUP.EXE";

        public ExternalComponentInstaller(IInstallationSettings installSettings, IDatabaseSettings dataSettings, IEventAggregator eventContainer)
        {
            this.installationSettings = installSettings;
            this.databaseSettings = dataSettings;
            this.eventAggregator = eventContainer;
            this.EasyDirectInstallationFailed = false;
        }

        /// <summary>
        /// Same run as a fresh install but with isUpgrade true, so the explicit upgrade switches
        /// are sent instead of the configuration file.
        /// </summary>
        public bool UpgradeSqlServer() {
            return this.InstallSqlServer(true);
        }

        /// <summary>
        /// Builds a command line of /KEY or /KEY="value" switches, runs setup and waits for it, and
        /// maps the exit code onto installationSettings. Only after success does it move on to the
        /// firewall step. Returns false on a launch error or on any nonzero exit code other than
        /// 3010.
        /// </summary>
        public bool InstallSqlServer(bool isUpgrade)
        {
            Dictionary<string, string> switches = new Dictionary<string, string>();
            // Only the literal .\ is removed, so ".\MYINST" becomes "MYINST", while a name without
            // that prefix is passed through unchanged.
            switches.Add("INSTANCENAME", this.databaseSettings.DatabaseServerInstanceName.Replace(".\\", string.Empty));
            switches.Add("INSTANCEID", this.databaseSettings.DatabaseServerInstanceName.Replace(".\\", string.Empty));
            // A null value marks a bare flag: the loop below emits /HIDECONSOLE with no =value
            // part.
            switches.Add("HIDECONSOLE", null);
            switches.Add("IACCEPTSQLSERVERLICENSETERMS", null);

            // An upgrade sets quiet-simple mode, the service account and the Upgrade action
            // directly. A fresh install takes its settings from ConfigurationFile.ini, which is
            // resolved through the same folder lookup as the setup executable.
            if (isUpgrade)
            {
                switches.Add("QUIET", "False");
                switches.Add("QUIETSIMPLE", "True");
                // Sets the service account to the built-in Network Service account for the
                // upgrade.
                switches.Add("ISSVCACCOUNT", "NT AUTHORITY\\NETWORK " + "SERVICE");
                switches.Add("ACTION", "Upgrade");
            }
            else
            {
                var pathToConfigurationFile = Helpers.GetThirdPartyFileFullPath(
                    this.installationSettings.Language.Value,
                    "ConfigurationFile.ini");

                switches.Add("CONFIGURATIONFILE", pathToConfigurationFile);
            }

            // Starts null; string concatenation treats null as empty. The dictionary always holds
            // at least four entries, so arguments is non-null by the time TrimEnd runs.
            string arguments = null;
            foreach (KeyValuePair<string, string> switchPair in switches)
            {
                string commandSwitch;
                // Example: INSTANCENAME with value MYINST gives /INSTANCENAME="MYINST". A quote
                // inside a value is escaped as \" so the quoted argument stays intact.
                if (switchPair.Value != null) //Key Value
                {
                    commandSwitch = "/" + switchPair.Key + "=\""
                                    + switchPair.Value.Replace("\"", "\\\"") + "\"";
                }
                else //key only
                {
                    commandSwitch = "/" + switchPair.Key;
                }

                arguments = arguments + commandSwitch + " ";
            }
            // Removes the single space appended after the last switch.
            arguments = arguments.TrimEnd();

            var pathToEasyDirectexecutable = Helpers.GetThirdPartyFileFullPath(this.installationSettings.Language.Value, this.sqlSetupExecutable);
            // Quoted so that a folder path containing spaces reaches the process start as one file
            // name.
            pathToEasyDirectexecutable = "\"" + Path.GetFullPath(pathToEasyDirectexecutable) + "\"";
            Trace.WriteLine("Path to SQL Server setup: " + pathToEasyDirectexecutable);

            using (var process = new Process())
            {
                try
                {
                    process.StartInfo = new ProcessStartInfo(pathToEasyDirectexecutable, arguments);

                    process.Start();
                    // Blocks the calling thread until setup exits, because ExitCode is read right
                    // after.
                    process.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // A Win32Exception here means the executable could not be launched at all. No
                    // exit code exists in that case, so the error is recorded and the firewall
                    // step is skipped.
                    this.installationSettings.LastInstallError =
                        "Installation of SQL Server 2022 Express Edition failed: " + ex.Message;

                    return false;
                }

                // 3010 is handled as a success that needs a restart: both reboot flags are set and
                // execution continues to the firewall step.
                if (process.ExitCode == 3010)
                {
                    this.installationSettings.IsRebootRequired = true;
                    this.installationSettings.ShouldRebootNow = true;
                }
                else if (process.ExitCode != 0)
                {
                    if (process.ExitCode == 1)
                    {
                        process.CloseMainWindow();
                    }

                    // Example: exit code 5 yields "SQL Server installation has failed with the
                    // exit code 5 ." followed by the hint to check the log files.
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "SQL Server installation has failed with the exit code {0} .",
                        process.ExitCode.ToString(CultureInfo.CurrentCulture));

                    message += string.Format(
                        CultureInfo.CurrentCulture,
                        "\n\nPlease check the log files and retry the installation.");

                    this.installationSettings.LastInstallError = message;

                    return false;
                }
            }

            // Reached only after exit code 0 or 3010.
            Trace.WriteLine("Setting Firewall exceptions for " + "SQL Server and SQL Server Browser ...");
            string caption = "Setting " + "SQL Server and SQL Server Browser Firewall exceptions";
            string warningMessage;
            // Only a false result raises the warning below. When the user declines to start the
            // firewall service, TrySetSqlFirewallExceptions returns true with a warning text that
            // is not shown here.
            if (!this.TrySetSqlFirewallExceptions(out warningMessage, caption))
            {
                // An OK-only warning that appends the failure text to the caption and asks the
                // user to add the exceptions manually.
                UserInputRequestedEventArgs inputDialogRequestForWarning =
                    new UserInputRequestedEventArgs(
                        caption + "\n" + warningMessage
                        + ":\n\nPlease add the Firewall Exceptions for SQL Server and SQL Server Browser manually.",
                        MessageButtons.OK,
                        MessageIcon.Warning,
                        MessageDefaultButton.Button1);

                // request input from the UI
                this.eventAggregator.GetEvent<UserInputRequested>().Publish(inputDialogRequestForWarning);
            }

            // Returned even when the firewall exceptions could not be set, because setup itself
            // succeeded.
            return true;
        }

        /// <summary>
        ///     Prepares the SQL firewall exceptions. Shows messages if 
        ///     something is wrong or humanly intervention needed.
        /// </summary>
        private bool TrySetSqlFirewallExceptions(out string warningMessage, string messageCaption)
        {
            // Result contract: false means an error occurred and warningMessage describes it. True
            // means the exceptions were handled or the user chose to skip them, and in the skip
            // case warningMessage is still set.
            warningMessage = null;

            /*
             * 1. Open sequence
             */
            ServiceController service = null;

            try
            {
                // Looking up the firewall service may throw InvalidOperationException, which ends
                // the method with false before any service is touched.
                service = FirewallServiceController.FirewallService;
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "TrySetSqlFirewallExceptions: Determined Firewall " + "Service: {0}",
                                service.ServiceName));
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "TrySetSqlFirewallExceptions: Failed to determine " + "Firewall Service: {0}",
                                ex.Message));
                // This text becomes part of the warning that InstallSqlServer shows.
                warningMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             "Failed to determine Firewall Service: {0}",
                                             ex.Message);

                return false;
            }

            // When the service is not running, the user is asked before anything is started.
            // Answering anything but Yes returns true with a warning text.
            if (service.Status != ServiceControllerStatus.Running)
            {
                Trace.WriteLine("TrySetSqlFirewallExceptions: Firewall Service "
                                + "is not running. Asking user whether to start it.");

                // there should be a message box to ask the user whether she wants
                // the setup to start her firewall service
                UserInputRequestedEventArgs inputDialogRequestForAdditionalReboot =
                    new UserInputRequestedEventArgs(
                        messageCaption + "\n" + "Shall the Windows Firewall " + "Service (" + service.ServiceName
                        + ") be started?\n\nIf you select 'Yes', the installation will be able to set the SQL Server and SQL Server Browser Firewall exceptions for you.\n\nTo continue installation without setting the Firewall Exceptions, please select 'No'.",
                        MessageButtons.YesNo,
                        MessageIcon.Question,
                        MessageDefaultButton.Button1);

                // The next line depends on Result having been set during this call.
                this.eventAggregator.GetEvent<UserInputRequested>().Publish(inputDialogRequestForAdditionalReboot);

                if (inputDialogRequestForAdditionalReboot.Result == MessageResult.Yes)
                {
                    // Retries until the service runs, reports already running, or the user
                    // declines a retry. Each pass waits up to five seconds for the Running state.
                    while (service.Status != ServiceControllerStatus.Running)
                    {
                        string errMsg = null;
                        try
                        {
                            Trace.WriteLine(
                                    string.Format(
                                            CultureInfo.InvariantCulture,
                                            "TrySetSqlFirewallExceptions: Trying to start " + "service {0} ...",
                                            service.ServiceName));
                            // Start and WaitForStatus can both throw; only
                            // InvalidOperationException and the service TimeoutException are
                            // caught below, and any other exception leaves the method.
                            service.Start();
                            // Waits up to 5 seconds. A timeout throws
                            // System.ServiceProcess.TimeoutException, which this catch also
                            // handles.
                            service.WaitForStatus(
                                    ServiceControllerStatus.Running,
                                    new TimeSpan(0, 0, 0, 5));
                            Trace.WriteLine("OK");
                            break;
                        }
                        catch (Exception ex) when (ex is InvalidOperationException || ex is System.ServiceProcess.TimeoutException)
                        {
                            // A timeout carries no Win32Exception, so it falls through to
                            // ex.Message for the error text.
                            var w32Exception = ex.InnerException as System.ComponentModel.Win32Exception;
                            if (w32Exception != null)
                            {
                                // Err 1056 could occur, but that's actually not a failure - 
                                // it simply means the service was started already before we 
                                // tried it. This could occur if this installation isn't 
                                // our first installation where the user's choice was "Yes"
                                // to start the Firewall Service.
                                if (w32Exception.NativeErrorCode == ErrorServiceAlreadyRunning)
                                {
                                    // Error 1056 counts as success, so the loop ends and the
                                    // firewall step proceeds.
                                    Trace.WriteLine("Firewall Service is already started - OK");
                                    break;
                                }

                                // Another scenario that indicates a manual interaction 
                                // as the last option of the user; show the message
                                // before asking whether to try again
                                if (w32Exception.NativeErrorCode == ErrorServiceDisabled
                                    || w32Exception.NativeErrorCode
                                    == ErrorServiceDependencyFail)
                                {
                                    // Both switch cases assign info, and the enclosing if admits
                                    // only these two codes, so info is set by the time it is
                                    // published.
                                    UserInputRequestedEventArgs info = null;
                                    switch (w32Exception.NativeErrorCode)
                                    {
                                        case ErrorServiceDisabled:
                                            Trace.WriteLine("Firewall Service is disabled!");
                                            info = new UserInputRequestedEventArgs(
                                                           messageCaption + "\n" + "Please make sure "
                                                                                 + "the Windows Firewall Service "
                                                                                 + "is not disabled!",
                                                           MessageButtons.OK,
                                                           MessageIcon.Error,
                                                           MessageDefaultButton.Button1);

                                            break;
                                        case ErrorServiceDependencyFail:
                                            info = new UserInputRequestedEventArgs(
                                                           messageCaption + "\n" + "A service on which the Windows "
                                                                                 + "Firewall Service depends cannot "
                                                                                 + "be started.\nPlease check "
                                                                                 + "all dependent services "
                                                                                 + "and make sure they are enabled "
                                                                                 + "and running!",
                                                           MessageButtons.OK,
                                                           MessageIcon.Error,
                                                           MessageDefaultButton.Button1);

                                            break;
                                    }

                                    // This error dialog is shown in addition to, and before, the
                                    // retry question below.
                                    this.eventAggregator.GetEvent<UserInputRequested>().Publish(info);

                                    // Other codes skip the extra dialog and go straight to the
                                    // retry prompt with the Win32 message.
                                    errMsg = w32Exception.Message;
                                }
                                else
                                {
                                    errMsg = w32Exception.Message;
                                }
                            }
                            else
                            {
                                errMsg = ex.Message;
                            }

                            Trace.WriteLine(
                                    string.Format(
                                            CultureInfo.InvariantCulture,
                                            "Firewall Service failed to start: {0}",
                                            errMsg));

                            // Every failed attempt ends with this Yes/No prompt; Yes loops back
                            // for another Start call.
                            UserInputRequestedEventArgs inputDialogRequest =
                                new UserInputRequestedEventArgs(
                                    messageCaption + "\n" + "The Windows Firewall Service failed to "
                                    + "start:\n" + errMsg + "\n\nTo continue installation without setting "
                                    + "the Firewall Exceptions, please select 'No'.\n\n" + "Do you want to try again?",
                                    MessageButtons.YesNo,
                                    MessageIcon.Question,
                                    MessageDefaultButton.Button1);

                            this.eventAggregator.GetEvent<UserInputRequested>().Publish(inputDialogRequest);

                            // Any answer other than Yes returns true, so installation goes on
                            // without firewall exceptions.
                            if (inputDialogRequest.Result != MessageResult.Yes)
                            {
                                Trace.WriteLine("TrySetSqlFirewallExceptions: User has "
                                                + "decided to cancel. Skip Install FW exceptions");
                                warningMessage = "Firewall Service could not be started";
                                return true;
                            }
                        }

                        // loop for try again
                        // exit conditions by break
                    }
                }
                else
                {
                    Trace.WriteLine("TrySetSqlFirewallExceptions: User has decided not "
                                    + "to start the service. Skip Install FW exceptions");
                    // Same outcome as declining a retry: true plus a warning text.
                    warningMessage = "Windows Firewall Service not started";
                    return true;
                }
            }

            /*
             * 2. Access firewall service
             */
            string errorMessage = null;

            // errorMessage names the current stage before each step, so the catch blocks can
            // report where it failed.
            try
            {
                errorMessage = "Access Firewall Service";

                Trace.WriteLine("TrySetSqlFirewallExceptions: Accessing the Firewall "
                                + "Service...");
                var windowsFirewall = new WindowsFirewall(false);


                // Add Program exceptions
                errorMessage = "Get SQL Server Service name";
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "Get Service name for {0}",
                                this.databaseSettings.DatabaseServerInstanceName));
                // Index 0 starts as the configured instance name and is overwritten through the
                // ref argument with the local service name. Index 1 is the fixed SQLBrowser
                // service name.
                var serviceNames = new[] { this.databaseSettings.DatabaseServerInstanceName, "SQLBrowser" };

                if (!SqlMethods.CanGetLocalServiceNameFromInstance(serviceNames[0], ref serviceNames[0]))
                {
                    // Caught by the ArgumentException handler below and reported as "Get SQL
                    // Server Service name failed: Instance name not valid".
                    throw new ArgumentException("Instance name not valid");
                }

                errorMessage = "Get Service paths";
                Trace.WriteLine("Get Service paths");


                // get both service paths at the same time for performance reasons.
                // (2.5 secs each call)
                string[] servicePaths = SqlMethodsManagementObjectsWmi.GetSqlServicePathFromServerManagementWmi(serviceNames);

                errorMessage = "Do Firewall settings";
                Trace.WriteLine("Do Firewall settings:");
                // servicePaths is read with the same index as serviceNames, so it needs an entry
                // for each name. A null path skips that service without failing the method.
                for (int i = 0; i < serviceNames.Length; ++i)
                {
                    // 0: SQL Server, 1: SQLBrowser
                    if (servicePaths[i] != null)
                    {
                        Trace.WriteLine(
                                string.Format(
                                        CultureInfo.InvariantCulture,
                                        "{0}: {1}",
                                        serviceNames[i],
                                        servicePaths[i]));
                        windowsFirewall.AddProgramException(
                                true,
                                serviceNames[i], // legacy, isn't used anymore.
                                servicePaths[i],
                                FirewallProfileXP.Current);
                    }
                    else
                    {
                        Trace.WriteLine(
                                string.Format(
                                        CultureInfo.InvariantCulture,
                                        "Skipping {0}: <no path found>",
                                        serviceNames[i]));
                    }
                }
            }
            catch (WindowsFirewallException ex)
            {
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} failed: {1}",
                                errorMessage,
                                ex.Message));
                // Example: a failure while adding exceptions gives "Do Firewall settings failed: "
                // followed by the exception message.
                warningMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             "{0} failed: {1}",
                                             errorMessage,
                                             ex.Message);
                return false;
            }
            catch (System.ArgumentNullException ex)
            {
                // This handler has to come before the ArgumentException handler because
                // ArgumentNullException derives from it; both produce the same messages.
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} failed: {1}",
                                errorMessage,
                                ex.Message));
                warningMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             "{0} failed: {1}",
                                             errorMessage,
                                             ex.Message);
                return false;
            }
            catch (System.ArgumentException ex)
            {
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} failed: {1}",
                                errorMessage,
                                ex.Message));
                warningMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             "{0} failed: {1}",
                                             errorMessage,
                                             ex.Message);
                return false;
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // Exceptions not listed in these handlers propagate out of InstallSqlServer to its
                // caller.
                Trace.WriteLine(
                        string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} failed: {1}",
                                errorMessage,
                                ex.Message));
                warningMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             "{0} failed: {1}",
                                             errorMessage,
                                             ex.Message);
                return false;
            }

            // Reached after both services were processed or skipped for lack of a path.
            return true;
        }
    }
}

/*
 * Adds or removes TCP port rules in Windows Firewall as two installer custom actions, one to add
 * and one to remove. Each reads its settings from the CustomActionData property, which is parsed
 * as key=value pairs into the shared static parameters dictionary. It then stops early when the
 * skip flag is true or when the port or rule name is empty. It uses the advanced-security wrapper
 * when the OS major version is above 5 and the older wrapper otherwise, and names each rule from
 * PORT_NAME plus an _IN or _OUT suffix. A firewall error asks the user whether to continue or roll
 * back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using System.Data.Common;
using FirewallServiceControl = EasyDirectpH_Common.FirewallServiceControl;

using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Add or remove port exceptions
    /// </summary>
    public static class FirewallExceptionHandler
    {
		 /// <summary>
        /// Parameters
        /// </summary>
        static Dictionary<string, string> parameters;

        /// <summary>
        /// Holds the direction parsed from PORT_DIR. Being static, it keeps its last value between
        /// calls in the same process, and each action overwrites it before use.
        /// </summary>
        static FirewallServiceControl.FirewallPortExceptionDirection firewallDirection = FirewallServiceControl.FirewallPortExceptionDirection.None;
        /// <summary>
        /// Holds the raw PORT_DIR text that is passed to Enum.Parse.
        /// </summary>
        static string firewallportDirection = string.Empty;
        /// <summary>
        /// Holds the raw PORT text. The firewall-error dialog in each catch block also shows it.
        /// </summary>
        static string firewallport = string.Empty;

        /// <summary>
        /// Holds the raw SkipFirewallExceptions text. It stays null when the key is absent.
        /// </summary>
        static string skipfirewall = string.Empty;
        /// <summary>
        /// Holds the parsed skip flag. When it is true, the action returns Success without touching
        /// the firewall.
        /// </summary>
        static bool skipaction = false;
		
		 /// <summary>
        /// This function allows to add firewall port exceptions
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <returns>Returns execution control value to Installer service</returns>
        [CustomAction]
        public static ActionResult AddFirewallPortException(Session session)
        {
            #region Variables

            // Success is the default, so a direction of None, which matches no switch case, ends
            // in Success with no rule added.
            ActionResult actionResult = ActionResult.Success;

            Logger.LogExecute(session, "Begin AddFirewallPortException()");

            Logger.SimpleActionStartMessage(session, "AddFirewallPortException",
                "Handling Firewall Port Exceptions", null);
            // Reports 1 tick of 5 here. The same call is repeated at the end of the normal path.
            InstallMessages.UpdateProgressBar(session, 1, 5);

            // A new dictionary on each call keeps keys from an earlier action from lingering.
            // Lookups ignore case, so "port" and "PORT" match the same entry.
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            #endregion

            string tempException = string.Empty;
            string portName = string.Empty;

            try
            {
                // DbConnectionStringBuilder splits text such as
                // "PORT=8080;PORT_DIR=Both;PORT_NAME=Svc;SkipFirewallExceptions=False" into four
                // key/value entries. A value that contains a semicolon must be quoted to stay
                // whole.
                DbConnectionStringBuilder bd = new DbConnectionStringBuilder();
                bd.ConnectionString = session["CustomActionData"];

                
                foreach (KeyValuePair<string, object> entry in bd)
                {
                    // Each value is taken as a string. The builder has already merged keys that
                    // repeat, so Add sees each key once.
                    parameters.Add(entry.Key, entry.Value as string);
                }

                #region Firewall Exceptions Handling

                // A missing key leaves skipfirewall null, and Convert.ToBoolean turns null into
                // false, so the action goes ahead. Text other than True or False in any case
                // raises FormatException, which neither catch below handles.
                parameters.TryGetValue("SkipFirewallExceptions",out skipfirewall);
                skipaction = Convert.ToBoolean(skipfirewall, CultureInfo.CurrentCulture);
                string message = string.Format(CultureInfo.CurrentCulture, "Skip Firewall Exception:{0}", skipaction);
                Logger.LogExecute(session, message);

                // Returning here skips the closing progress messages at the end of the method.
                if (skipaction)
                {
                    Logger.LogExecute(session, "Skipping action since Firewall Service is not running.");

                    actionResult = ActionResult.Success;
                    return actionResult;
                }

                parameters.TryGetValue("PORT_DIR", out firewallportDirection);
                // The parse is case-sensitive. A missing PORT_DIR (null) throws
                // ArgumentNullException, which is caught below as Failure, while an unknown name
                // throws ArgumentException, which is not caught here. In this method the direction
                // is parsed before PORT is checked.
                firewallDirection = (FirewallServiceControl.FirewallPortExceptionDirection)Enum.Parse(typeof(FirewallServiceControl.FirewallPortExceptionDirection), firewallportDirection);

                parameters.TryGetValue("PORT", out firewallport);
                // Only emptiness is tested here. Text that is not a number fails later, at
                // Convert.ToInt32, with FormatException.
                if (String.IsNullOrEmpty(firewallport))
                {
                    Logger.LogExecute(session, "Invalid argument.Port number is empty.Returning from custom action.");

                    actionResult = ActionResult.Failure;

                    return actionResult;
                }

                parameters.TryGetValue("PORT_NAME", out portName);
                if (String.IsNullOrEmpty(portName))
                {
                    Logger.LogExecute(session, "Invalid argument.Port exception name is empty.Returning from custom action.");

                    actionResult = ActionResult.Failure;

                    return actionResult;
                }

                // The variable has the base type so the switch below calls the same method on
                // either wrapper.
                FirewallServiceControl.WindowsFirewallBase wfa;
                // The WindowsFirewallAdvancedSecurity class is only supported on Vista or later, X64 (not saying it won't work on X86 but cannot confirm it)
                if (System.Environment.OSVersion.Version.Major > 5)
                {
                    Logger.LogExecute(session, "Obtaining elevated access to Windows Firewall");

                    wfa = new FirewallServiceControl.WindowsFirewallAdvancedSecurity();
                }
                else
                {
                    Logger.LogExecute(session, "Obtaining non-elevated access to Windows Firewall");

                    wfa = new FirewallServiceControl.WindowsFirewall(false);
                }
                // Both adds two rules. For example, PORT_NAME "Svc", PORT "8080" and Both give
                // "Svc_IN" as incoming and "Svc_OUT" as outgoing, each on TCP 8080. Incoming or
                // Outgoing adds just the matching one, and None adds nothing.
                switch (firewallDirection)
                {
                    case FirewallServiceControl.FirewallPortExceptionDirection.Both:
                        Logger.LogExecute(session, "Adding inbound exception");
                        tempException = portName + "_IN";
                        // Every rule is TCP with connAuthenticate set to true, whatever the input.
                        wfa.AddPortException(
                        connAuthenticate: true,
                        fwPortExcept: tempException,
                        fwPortNumber: Convert.ToInt32(firewallport, CultureInfo.CurrentCulture),
                        fwProtocol: FirewallServiceControl.IPProtocol.TCP,
                        fwPortExceptDir: FirewallServiceControl.FirewallPortExceptionDirection.Incoming);

                        Logger.LogExecute(session, "Adding outbound exception");
                        tempException = portName + "_OUT";
                        // If the inbound call above throws, this outbound call is never reached,
                        // even though the inbound rule may already exist.
                        wfa.AddPortException(
                        connAuthenticate: true,
                        fwPortExcept: tempException,
                        fwPortNumber: Convert.ToInt32(firewallport, CultureInfo.CurrentCulture),
                        fwProtocol: FirewallServiceControl.IPProtocol.TCP,
                        fwPortExceptDir: FirewallServiceControl.FirewallPortExceptionDirection.Outgoing);
                        break;

                    // Adds only the inbound rule, with the _IN suffix.
                    case FirewallServiceControl.FirewallPortExceptionDirection.Incoming:
                        tempException = portName + "_IN";

                        Logger.LogExecute(session, "Adding inbound exception");

                        wfa.AddPortException(
                        connAuthenticate: true,
                        fwPortExcept: tempException,
                        fwPortNumber: Convert.ToInt32(firewallport, CultureInfo.CurrentCulture),
                        fwProtocol: FirewallServiceControl.IPProtocol.TCP,
                        fwPortExceptDir: FirewallServiceControl.FirewallPortExceptionDirection.Incoming);
                        break;

                    // Adds only the outbound rule, with the _OUT suffix.
                    case FirewallServiceControl.FirewallPortExceptionDirection.Outgoing:
                        Logger.LogExecute(session, "Adding outbound exception");

                        tempException = portName + "_OUT";
                        wfa.AddPortException(
                        connAuthenticate: true,
                        fwPortExcept: tempException,
                        fwPortNumber: Convert.ToInt32(firewallport, CultureInfo.CurrentCulture),
                        fwProtocol: FirewallServiceControl.IPProtocol.TCP,
                        fwPortExceptDir: FirewallServiceControl.FirewallPortExceptionDirection.Outgoing);

                        break;
                }
                #endregion
            }
            catch (ArgumentNullException ex)
            {
                // This path covers a missing PORT_DIR, which reaches Enum.Parse as null. It fails
                // the action without a dialog.
                string message = string.Format(CultureInfo.CurrentCulture, "ArgumentNull exception thrown.Reason:{0}", ex.Message);

                Logger.LogExecute(session, message);

                actionResult = ActionResult.Failure;
                return actionResult;
            }
            catch (FirewallServiceControl.WindowsFirewallException ex)
            {
                string gen = string.Format(CultureInfo.CurrentCulture, "WindowsFirewallException thrown.Reason:{0}", ex.Message);

                Logger.LogExecute(session, gen);

                // The dialog names the port and rule name. Yes turns the error into Success so
                // installation goes on, and No returns Failure, which the text tells the user
                // rolls back.
                gen = string.Format(CultureInfo.CurrentCulture, "Unable to open firewall port: {0} - {1}. Select 'Yes' to continue with the installation or 'No' to rollback installation.", firewallport, portName);

                // DefaultDesktopOnly shows the box on the default desktop, and Button1 makes Yes
                // the preselected choice.
                if (DialogResult.Yes == MessageBox.Show(gen, "EasyDirect™ pH",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly))
                {
                    actionResult = ActionResult.Success;
                }
                else
                {
                    actionResult = ActionResult.Failure;
                }
                return actionResult;
            }
            #region Message Box Send

            // Repeats the action text and the progress tick only when the try block finished
            // without an early return or a caught exception.
            Logger.SimpleActionStartMessage(session, "AddFirewallPortException",
                "Handling Firewall Port Exceptions", null);
            InstallMessages.UpdateProgressBar(session, 1, 5);

            Logger.LogExecute(session, "End AddFirewallPortException()");

            #endregion

            return actionResult;
        }


        /// <summary>
        /// This function allows to remove firewall port exceptions
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <returns>Returns execution control value to Installer service</returns>
        [CustomAction]
        public static ActionResult RemoveFirewallPortException(Session session)
        {
            #region Variables

            // As in the add action, Success stays the result when the direction matches no case.
            ActionResult actionResult = ActionResult.Success;

            Logger.LogExecute(session, "Begin RemoveFirewallPortException()");

            Logger.SimpleActionStartMessage(session, "RemoveFirewallPortException",
                "Handling Firewall Port Exceptions", null);
            InstallMessages.UpdateProgressBar(session, 1, 5);

            // The dictionary is rebuilt here too, so values parsed by the add action in the same
            // process are not reused.
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            #endregion
			 string tempException = string.Empty;            
            string portName = string.Empty;

            try
            {
                DbConnectionStringBuilder bd = new DbConnectionStringBuilder();
                bd.ConnectionString = session["CustomActionData"];

                

                // The parsing is the same as in the add action: one string entry per key taken
                // from CustomActionData.
                foreach (KeyValuePair<string, object> entry in bd)
                {
                    parameters.Add(entry.Key, entry.Value as string);
                }

                #region Firewall Exceptions Handling

                parameters.TryGetValue("SkipFirewallExceptions", out skipfirewall);
                // The flag rules are the same as above: null gives false, and text that is not a
                // boolean raises FormatException.
                skipaction = Convert.ToBoolean(skipfirewall, CultureInfo.CurrentCulture);
                string message = string.Format(CultureInfo.CurrentCulture, "Skip Firewall Exception:{0}", skipaction);
                Logger.LogExecute(session, message);

                if (skipaction)
                {
                    Logger.LogExecute(session, "Skipping action since Firewall Service is not running.");

                    actionResult = ActionResult.Success;
                    return actionResult;
                }

                // Unlike the add action, PORT is checked before PORT_DIR is parsed, so an empty
                // port returns Failure even when PORT_DIR is missing.
                parameters.TryGetValue("PORT", out firewallport);
                if (String.IsNullOrEmpty(firewallport))
                {
                    Logger.LogExecute(session, "Invalid argument.Port number is empty.Returning from custom action.");

                    actionResult = ActionResult.Failure;

                    return actionResult;
                }

                parameters.TryGetValue("PORT_DIR", out firewallportDirection);
                // The parse rules match the add action: null goes to the ArgumentNullException
                // catch, and an unknown name is not caught here.
                firewallDirection = (FirewallServiceControl.FirewallPortExceptionDirection)Enum.Parse(typeof(FirewallServiceControl.FirewallPortExceptionDirection), firewallportDirection);

                parameters.TryGetValue("PORT_NAME", out portName);
                if (String.IsNullOrEmpty(portName))
                {
                    Logger.LogExecute(session, "Invalid argument.Port exception name is empty.Returning from custom action.");

                    actionResult = ActionResult.Failure;

                    return actionResult;
                }

                // The wrapper is chosen by OS major version, in the same way as in the add action.
                FirewallServiceControl.WindowsFirewallBase wfa;
                // The WindowsFirewallAdvancedSecurity class is only supported on Vista or later, X64 (not saying it won't work on X86 but cannot confirm it)
                if (System.Environment.OSVersion.Version.Major > 5)
                {
                    Logger.LogExecute(session, "Obtaining elevated access to Windows Firewall");

                    wfa = new FirewallServiceControl.WindowsFirewallAdvancedSecurity();
                }
                else
                {
                    Logger.LogExecute(session, "Obtaining non-elevated access to Windows Firewall");

                    wfa = new FirewallServiceControl.WindowsFirewall(false);
                }

                
                Logger.LogExecute(session, "Removing firewall exception");

                // Rule names are built as in the add action. The last argument is the parsed
                // direction itself, so in the Both case each of the two calls receives Both.
                switch (firewallDirection)
                {
                    case FirewallServiceControl.FirewallPortExceptionDirection.Incoming:                        
                        tempException = portName + "_IN";
                        wfa.RemovePortException(tempException,
                            Convert.ToInt32(firewallport, CultureInfo.CurrentCulture), FirewallServiceControl.IPProtocol.TCP, firewallDirection);
                        break;

                    case FirewallServiceControl.FirewallPortExceptionDirection.Outgoing:
                        tempException = portName + "_OUT";
                        wfa.RemovePortException(tempException,
                            Convert.ToInt32(firewallport, CultureInfo.CurrentCulture), FirewallServiceControl.IPProtocol.TCP, firewallDirection);

                        break;

                    // Removes "_IN" first and then "_OUT". An exception on the first call leaves
                    // the second rule in place.
                    case FirewallServiceControl.FirewallPortExceptionDirection.Both:
                        tempException = portName + "_IN";
                        wfa.RemovePortException(tempException,
                            Convert.ToInt32(firewallport, CultureInfo.CurrentCulture), FirewallServiceControl.IPProtocol.TCP, firewallDirection);

                        tempException = portName + "_OUT";
                        wfa.RemovePortException(tempException,
                            Convert.ToInt32(firewallport, CultureInfo.CurrentCulture), FirewallServiceControl.IPProtocol.TCP, firewallDirection);
                        break;
                }
                #endregion
            }
            catch (ArgumentNullException ex)
            {
                // A missing PORT_DIR or a similar null argument ends here as Failure, with no
                // dialog.
                string message = string.Format(CultureInfo.CurrentCulture, "ArgumentNull exception thrown.Reason:{0}", ex.Message);

                Logger.LogExecute(session, message);

                actionResult = ActionResult.Failure;
                return actionResult;
            }
            catch (FirewallServiceControl.WindowsFirewallException ex)
            {
                string gen = string.Format(CultureInfo.CurrentCulture, "WindowsFirewallException thrown.Reason:{0}", ex.Message);

                Logger.LogExecute(session, gen);

                // Same Yes/No choice as the add action, worded for closing the port. Yes returns
                // Success and No returns Failure.
                gen = string.Format(CultureInfo.CurrentCulture, "Unable to close firewall port: {0} - {1}. Select 'Yes' to continue with the installation or 'No' to rollback installation.", firewallport, portName);

                if (DialogResult.Yes == MessageBox.Show(gen, "EasyDirect™ pH",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly))
                {
                    actionResult = ActionResult.Success;
                }
                else
                {
                    actionResult = ActionResult.Failure;
                }
                return actionResult;                
            }

            #region Message Box Send

            // The closing progress and log messages run only on the normal path.
            Logger.SimpleActionStartMessage(session, "RemoveFirewallPortException",
                "Handling Firewall Port Exceptions", null);
            InstallMessages.UpdateProgressBar(session, 1, 5);

            Logger.LogExecute(session, "End RemoveFirewallPortException()");

            #endregion

            return actionResult;
        }
    }
}

/*
 * Starts or stops the tray application as deferred MSI custom actions. Each action parses the
 * CustomActionData text of key=value pairs into a dictionary, reads INSTALLMODE (and
 * APPLICATIONFOLDER when launching) and acts only when the mode is Both or Tray; any other or
 * unparsable mode does nothing and returns Success. The static fields are overwritten at the start
 * of each action, and each action reads only the fields it has set itself in the same call.
 */
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;

namespace EasyDirectpHCustomAction
{
    public static class TrayOperations
    {
        /// <summary>
        /// Filled by TryGetValue below, which sets them to null instead of throwing when a key is
        /// missing from the custom action data.
        /// </summary>
        static string installmode = String.Empty;
        static string installlocation = String.Empty;

        /// <summary>
        /// Parsed from installmode on each call; falls back to None when the text does not name a
        /// member.
        /// </summary>
        private static EasyDirectpH_Common.Enum.InstallationMode installationMode = new EasyDirectpH_Common.Enum.InstallationMode();
        private static Session cursession = null;

        private static Dictionary<string, string> parameters;

        /// <summary>
        /// The name has no extension because Process.GetProcessesByName matches names without
        /// ".exe"; TrayExecutable adds it for starting the file.
        /// </summary>
        private static string TrayProcessName = "EasyDirect.UI.PHTray";
        private static string TrayExecutable = $"{TrayProcessName}.exe";

        [CustomAction]
        public static ActionResult ExecuteTrayLaunchOperation(Session session)
        {
            cursession = session;
            Logger.LogExecute(cursession, "Begin ExecuteTrayLaunchOperation()");

            var result = ActionResult.Success;

            // build up parameters 
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // DbConnectionStringBuilder splits text of the form KEY=value;KEY2=value2 and handles
            // quoting, so a value containing a semicolon must be quoted in the custom action data.
            DbConnectionStringBuilder msiproperties = new DbConnectionStringBuilder();
            msiproperties.ConnectionString = session["CustomActionData"];
            foreach (KeyValuePair<string, object> item in msiproperties)
            {
                // "as string" keeps string values and yields null for anything else; the
                // ignore-case comparer lets the upper-case lookups below match whatever case the
                // builder reports keys in.
                parameters.Add(item.Key, item.Value as string);
            }

            parameters.TryGetValue("INSTALLMODE", out installmode);
            parameters.TryGetValue("APPLICATIONFOLDER", out installlocation);

            try
            {
                // A null installmode makes Enum.Parse throw ArgumentNullException, which derives
                // from ArgumentException and lands in the catch; data without INSTALLMODE
                // therefore ends with mode None and no tray action.
                installationMode = (EasyDirectpH_Common.Enum.InstallationMode)Enum.Parse(typeof(EasyDirectpH_Common.Enum.InstallationMode), installmode);

            }
            catch (ArgumentException)
            {
                installationMode = EasyDirectpH_Common.Enum.InstallationMode.None;
            }

            // There is no default case, so every mode other than Both and Tray skips straight to
            // the end log line.
            switch (installationMode)
            {
                case EasyDirectpH_Common.Enum.InstallationMode.Both:
                case EasyDirectpH_Common.Enum.InstallationMode.Tray:

                    Process trayProcess = null;
                    try
                    {
                        trayProcess = new Process();
                        // A null installlocation makes Path.Combine throw inside the try, taking
                        // the catch path.
                        trayProcess.StartInfo = new ProcessStartInfo(Path.Combine(installlocation, TrayExecutable));
                        // Starts the tray with the install folder as its current directory rather
                        // than the installer's.
                        trayProcess.StartInfo.WorkingDirectory = installlocation;
                        trayProcess.Start();
                    }
                    catch
                    {
                        // The Process object is disposed and the exception rethrown, so a failed
                        // start leaves the custom action through the exception rather than through
                        // the returned result.
                        if (trayProcess != null)
                            trayProcess.Dispose();

                        result = ActionResult.Failure;
                        throw;
                    }

                    // Disposing only frees this Process object; the started tray keeps running.
                    if (trayProcess != null)
                        trayProcess.Dispose();

                    break;
            }

            Logger.LogExecute(cursession, "End ExecuteTrayLaunchOperation()");
            return result;
        }

        [CustomAction]
        public static ActionResult ExecuteTrayKillOperation(Session session)
        {
            cursession = session;
            Logger.LogExecute(cursession, "Begin ExecuteTrayKillOperation()");

            var result = ActionResult.Success;

            // build up parameters 
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            DbConnectionStringBuilder msiproperties = new DbConnectionStringBuilder();
            msiproperties.ConnectionString = session["CustomActionData"];
            foreach (KeyValuePair<string, object> item in msiproperties)
            {
                parameters.Add(item.Key, item.Value as string);
            }

            // Only INSTALLMODE is needed here; installlocation keeps whatever an earlier call
            // stored and is not read.
            parameters.TryGetValue("INSTALLMODE", out installmode);
            try
            {
                installationMode = (EasyDirectpH_Common.Enum.InstallationMode)Enum.Parse(typeof(EasyDirectpH_Common.Enum.InstallationMode), installmode);
            }
            catch (ArgumentException)
            {
                installationMode = EasyDirectpH_Common.Enum.InstallationMode.None;
            }

            switch (installationMode)
            {
                case EasyDirectpH_Common.Enum.InstallationMode.Both:
                case EasyDirectpH_Common.Enum.InstallationMode.Tray:

                    Process trayProcess = null;
                    try
                    {
                        // Kills every running process with the tray's name, not only one started
                        // by this installer; when none is running nothing happens.
                        foreach (var process in Process.GetProcessesByName(TrayProcessName))
                        {
                            process.Kill();
                        }
                    }
                    catch
                    {
                        if (trayProcess != null)
                            trayProcess.Dispose();

                        result = ActionResult.Failure;
                        throw;
                    }

                    if (trayProcess != null)
                        trayProcess.Dispose();

                    break;
            }

            Logger.LogExecute(cursession, "End ExecuteTrayKillOperation()");
            return result;
        }

        [CustomAction]
        public static ActionResult ExecuteTrayLaunchOnRollbackOperation(Session session)
        {
            cursession = session;
            Logger.LogExecute(cursession, "Begin ExecuteTrayLaunchOnRollbackOperation()");
            var result = ActionResult.Success;

            // build up parameters 
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            DbConnectionStringBuilder msiproperties = new DbConnectionStringBuilder();
            msiproperties.ConnectionString = session["CustomActionData"];
            foreach (KeyValuePair<string, object> item in msiproperties)
            {
                parameters.Add(item.Key, item.Value as string);
            }

            parameters.TryGetValue("INSTALLMODE", out installmode);
            parameters.TryGetValue("APPLICATIONFOLDER", out installlocation);

            try
            {
                installationMode = (EasyDirectpH_Common.Enum.InstallationMode)Enum.Parse(typeof(EasyDirectpH_Common.Enum.InstallationMode), installmode);

            }
            catch (ArgumentException)
            {
                installationMode = EasyDirectpH_Common.Enum.InstallationMode.None;
            }

            switch (installationMode)
            {
                case EasyDirectpH_Common.Enum.InstallationMode.Both:
                case EasyDirectpH_Common.Enum.InstallationMode.Tray:

                    Process trayProcess = null;
                    try
                    {
                        trayProcess = new Process();
                        // Unlike ExecuteTrayLaunchOperation no working directory is set, so the
                        // tray inherits the current directory of the process running the custom
                        // action.
                        trayProcess.StartInfo = new ProcessStartInfo(Path.Combine(installlocation, TrayExecutable));
                        trayProcess.Start();
                    }
                    catch
                    {
                        if (trayProcess != null)
                            trayProcess.Dispose();

                        result = ActionResult.Failure;
                        throw;
                    }

                    if (trayProcess != null)
                        trayProcess.Dispose();

                    break;
            }
            Logger.LogExecute(cursession, "End ExecuteTrayLaunchOnRollbackOperation()");
            return result;
        }
    }
}

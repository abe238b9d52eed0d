// Stand-in for WiX DTF (Microsoft.Deployment.WindowsInstaller): the Windows Installer service. It opens
// stand-in packages (see Database.cs), keeps the installed products of this process in memory (with a cached copy
// of their package), runs the
// package's custom actions (table CustomAction: Action, Assembly, EntryPoint, Condition; the action's
// CustomActionData is the formatted property named like the action; SkipRemainingActions ends them), sends
// ActionStart/Progress messages to the external UI handler (Cancel aborts) and writes the session log to the file
// given to EnableLog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    public static class Installer
    {
        private static readonly object sync = new object();
        /// <summary>
        /// Installed products live only in these in-memory maps, so they are lost when the process
        /// ends; the Windows Installer keeps them for the whole machine.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> products =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Database> cachedPackages = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        private static InstallUIOptions uiOptions = InstallUIOptions.Default;
        private static ExternalUIHandler externalUI;
        private static string logFile;

        public static InstallUIOptions SetInternalUI(InstallUIOptions uiOptions)
        {
            var previous = Installer.uiOptions;
            // The level is only stored here, and no installer user interface is shown.
            Installer.uiOptions = uiOptions;
            return previous;
        }

        public static ExternalUIHandler SetExternalUI(ExternalUIHandler uiHandler, InstallLogModes messageFilter)
        {
            var previous = externalUI;
            // The message filter is ignored here, so the handler gets every message type; the DTF
            // call passes it on, so only the chosen types reach the handler.
            externalUI = uiHandler;
            return previous;
        }

        /// <summary>Writes the log of the following installations to a new file (null: no log).</summary>
        public static void EnableLog(InstallLogModes logModes, string logFile)
        {
            lock (sync)
            {
                if (logFile != null && File.Exists(logFile)) File.Delete(logFile);
                // The log modes are ignored here, whereas the Windows Installer logs only the
                // chosen kinds of message.
                Installer.logFile = logFile;
            }
        }

        public static Session OpenPackage(string packagePath, bool ignoreMachineState)
        {
            // ignoreMachineState has no effect here.
            return new Session(Database.Load(packagePath));
        }

        /// <summary>Opens a session on an installed product; ArgumentException when it is not installed.</summary>
        public static Session OpenProduct(string productCode)
        {
            Dictionary<string, string> props;
            lock (sync)
            {
                if (productCode == null || !products.TryGetValue(productCode, out props))
                {
                    throw new ArgumentException("This action is only valid for products that are currently installed.", nameof(productCode));
                }
                props = new Dictionary<string, string>(props);
            }
            // The installed product's session works on the package cached at installation.
            Database cached;
            lock (sync) cached = cachedPackages[productCode];
            var session = new Session(cached);
            foreach (var p in props) session[p.Key] = p.Value;
            session["Installed"] = "1";
            return session;
        }

        /// <summary>Installs (or, with REMOVE=ALL, removes) the package with the given property command line.</summary>
        public static void InstallProduct(string packagePath, string commandLine)
        {
            var session = OpenPackage(packagePath, false);
            ApplyCommandLine(session, commandLine);
            string code = session["ProductCode"];
            lock (sync)
            {
                if (products.ContainsKey(code)) session["Installed"] = "1";
            }
            Execute(session);
        }

        /// <summary>Changes an installed product; InstallState.Absent removes it.</summary>
        public static void ConfigureProduct(string productCode, int installLevel, InstallState installState, string commandLine)
        {
            var session = OpenProduct(productCode);
            ApplyCommandLine(session, commandLine);
            if (installState == InstallState.Absent) session["REMOVE"] = "ALL";
            session["INSTALLLEVEL"] = installLevel.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Execute(session);
        }

        public static void ReinstallProduct(string productCode, ReinstallModes reinstallModes)
        {
            var session = OpenProduct(productCode);
            session["REINSTALL"] = "ALL";
            // REINSTALLMODE gets the enum names, e.g. "FileMissing, FileOlderVersion", where the
            // Windows Installer expects its letter codes such as "omus".
            session["REINSTALLMODE"] = reinstallModes.ToString();
            Execute(session);
        }

        internal static List<ProductInstallation> InstalledProducts()
        {
            lock (sync)
            {
                return products.Select(p => new ProductInstallation(p.Key, new Dictionary<string, string>(p.Value))).ToList();
            }
        }

        internal static void WriteLog(string line)
        {
            lock (sync)
            {
                if (logFile != null) File.AppendAllText(logFile, line + Environment.NewLine);
            }
        }

        internal static MessageResult ProcessMessage(InstallMessage messageType, string text)
        {
            var type = (InstallMessage)((int)messageType & unchecked((int)0xFF000000));
            if (type != InstallMessage.Progress) WriteLog(type + ": " + text);
            var handler = externalUI;
            if (handler == null) return MessageResult.None;
            int flags = (int)messageType;
            return handler(type, text, (MessageButtons)(flags & 0x0F), (MessageIcon)(flags & 0xF0), (MessageDefaultButton)(flags & 0xF00));
        }

        internal static void RunCustomAction(Session session, string action)
        {
            var table = session.Database.GetTable("CustomAction");
            var row = table.Rows.FirstOrDefault(r => r[0] == action)
                      ?? throw new InstallerException("Unknown action: " + action);
            RunCustomAction(session, table.Columns, row);
        }

        private static ActionResult RunCustomAction(Session session, string[] columns, string[] row)
        {
            string action = row[0];
            string assemblyPath = Path.Combine(Path.GetDirectoryName(session.Database.FilePath), row[Array.IndexOf(columns, "Assembly")]);
            string entryPoint = row[Array.IndexOf(columns, "EntryPoint")];
            int dot = entryPoint.LastIndexOf('.');
            // The action's assembly is loaded and called in this process, whereas DTF custom
            // actions run in a separate host process.
            var type = Assembly.LoadFrom(assemblyPath).GetType(entryPoint.Substring(0, dot), true);
            var method = type.GetMethod(entryPoint.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static)
                         ?? throw new InstallerException("Entry point not found: " + entryPoint);
            session["CustomActionData"] = session.Format(session[action]);
            WriteLog("Calling custom action " + entryPoint);
            ActionResult result;
            try
            {
                result = (ActionResult)method.Invoke(null, new object[] { session });
            }
            catch (TargetInvocationException ex)
            {
                WriteLog("Custom action " + action + " threw: " + ex.InnerException);
                result = ActionResult.Failure;
            }
            WriteLog("Custom action " + action + " returned " + result);
            if (result == ActionResult.UserExit) throw new InstallCanceledException();
            if (result == ActionResult.Failure) throw new InstallerException("Action " + action + " failed (error 1603).");
            return result;
        }

        private static void Execute(Session session)
        {
            bool removing = string.Equals(session["REMOVE"], "ALL", StringComparison.OrdinalIgnoreCase);
            string code = session["ProductCode"];
            string upgradeCode = session["UpgradeCode"];
            if (!removing && upgradeCode.Length > 0)
            {
                // A major upgrade first removes the other installed products of the same upgrade code, running
                // their removal actions (RemoveExistingProducts).
                List<string> others;
                // Any installed product with the same UpgradeCode is removed here; the Windows
                // Installer does this only through the package's Upgrade table and its
                // RemoveExistingProducts action.
                lock (sync) others = products.Where(p => p.Key != code && p.Value.TryGetValue("UpgradeCode", out var u) && u == upgradeCode).Select(p => p.Key).ToList();
                foreach (var other in others)
                {
                    ConfigureProduct(other, 0, InstallState.Absent, string.Empty);
                    WriteLog("Removed " + other + " (upgraded).");
                }
            }
            var actions = new List<string[]>();
            string[] columns = null;
            if (session.Database.HasTable("CustomAction"))
            {
                var table = session.Database.GetTable("CustomAction");
                columns = table.Columns;
                int cond = Array.IndexOf(columns, "Condition");
                // Only the CustomAction table's rows run here, in file order; no sequence table is
                // read and no files are installed.
                actions.AddRange(table.Rows.Where(r => cond < 0 || cond >= r.Length || session.EvaluateCondition(r[cond])));
            }
            int step = 0;
            Report(InstallMessage.Progress, "1: 0 2: " + (actions.Count + 1) + " 3: 0");
            foreach (var row in actions)
            {
                Report(InstallMessage.ActionStart, row[0]);
                if (RunCustomAction(session, columns, row) == ActionResult.SkipRemainingActions)
                {
                    WriteLog("Action " + row[0] + " skipped the remaining actions; nothing was " + (removing ? "removed." : "installed."));
                    return;
                }
                Report(InstallMessage.Progress, "1: 2 2: " + (++step) + " 3: 0");
            }
            Report(InstallMessage.ActionStart, removing ? "RemoveFiles" : "InstallFiles");
            lock (sync)
            {
                if (removing)
                {
                    products.Remove(code);
                    cachedPackages.Remove(code);
                }
                else
                {
                    var installed = session.Properties
                        .Where(p => p.Key != "CustomActionData" && p.Key != "Installed" && p.Key != "REMOVE")
                        .ToDictionary(p => p.Key, p => p.Value);
                    installed["ARPINSTALLLOCATION"] = session.Format(session["ARPINSTALLLOCATION"]);
                    products[code] = installed;
                    cachedPackages[code] = session.Database;
                }
            }
            Report(InstallMessage.Progress, "1: 2 2: " + (actions.Count + 1) + " 3: 0");
            WriteLog((removing ? "Removal" : "Installation") + " of " + code + " completed successfully.");
        }

        private static void Report(InstallMessage type, string text)
        {
            if (ProcessMessage(type, text) == MessageResult.Cancel) throw new InstallCanceledException();
        }

        private static void ApplyCommandLine(Session session, string commandLine)
        {
            foreach (Match m in Regex.Matches(commandLine ?? string.Empty, "(\\w+)=(\"(?:[^\"]|\"\")*\"|\\S*)"))
            {
                var value = m.Groups[2].Value;
                if (value.StartsWith("\"", StringComparison.Ordinal)) value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                session[m.Groups[1].Value] = value;
            }
        }
    }
}

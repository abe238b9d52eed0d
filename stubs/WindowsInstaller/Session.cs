// Stand-in for WiX DTF (Microsoft.Deployment.WindowsInstaller): the installer session a custom action or the
// panel works with: properties, CustomActionData, conditions, formatting, costing, messages and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>The data of a deferred custom action: "KEY=value;KEY2=value2" (";;" stands for ';').</summary>
    public class CustomActionData : Dictionary<string, string>
    {
        public CustomActionData() { }

        public CustomActionData(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            foreach (var pair in Regex.Split(data, "(?<!;);(?!;)"))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                if (eq < 0) throw new ArgumentOutOfRangeException(nameof(data));
                this[pair.Substring(0, eq)] = pair.Substring(eq + 1).Replace(";;", ";");
            }
        }

        public override string ToString() =>
            string.Join(";", this.Select(p => p.Key + "=" + (p.Value ?? string.Empty).Replace(";", ";;")));
    }

    /// <summary>A feature of the package.</summary>
    public class FeatureInfo
    {
        private readonly Session session;

        internal FeatureInfo(Session session, string name)
        {
            this.session = session;
            Name = name;
        }

        public string Name { get; }

        /// <summary>Bytes the feature's files take in the given state (the File table's FileSize of its components).</summary>
        public long GetCost(bool includeParents, bool includeChildren, InstallState installState)
        {
            if (!session.Costed) throw new InstallerException("Costing is not complete (CostFinalize has not run).");
            // The real GetCost honours includeParents and includeChildren; this stub ignores both
            // and counts only this feature's own components.
            if (installState != InstallState.Local && installState != InstallState.Default) return 0;
            var db = session.Database;
            if (!db.HasTable("FeatureComponents") || !db.HasTable("File")) return 0;
            var fc = db.GetTable("FeatureComponents");
            var components = new HashSet<string>(fc.Rows.Where(r => r[Array.IndexOf(fc.Columns, "Feature_")] == Name)
                                                        .Select(r => r[Array.IndexOf(fc.Columns, "Component_")]));
            var files = db.GetTable("File");
            int comp = Array.IndexOf(files.Columns, "Component_"), size = Array.IndexOf(files.Columns, "FileSize");
            return files.Rows.Where(r => components.Contains(r[comp])).Sum(r => long.Parse(r[size], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>The features of a session by name.</summary>
    public class FeatureInfoCollection
    {
        private readonly Session session;

        internal FeatureInfoCollection(Session session) { this.session = session; }

        public FeatureInfo this[string feature]
        {
            get
            {
                var db = session.Database;
                if (!db.HasTable("Feature") || !db.GetTable("Feature").Rows.Any(r => r[0] == feature))
                {
                    throw new ArgumentOutOfRangeException(nameof(feature), "Unknown feature: " + feature);
                }
                return new FeatureInfo(session, feature);
            }
        }
    }

    /// <summary>An installer session on a package or an installed product.</summary>
    public class Session : IDisposable
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private readonly HashSet<string> doneActions = new HashSet<string>();

        internal Session(Database database)
        {
            Database = database;
            if (database.HasTable("Property"))
            {
                foreach (var row in database.GetTable("Property").Rows)
                {
                    properties[row[0]] = row.Length > 1 ? row[1] : string.Empty;
                }
            }
            // Windows Installer also fills its system properties, such as VersionNT and the folder
            // properties, in a real session; this stub sets only the Property table's rows and
            // OriginalDatabase.
            properties["OriginalDatabase"] = database.FilePath;
        }

        public Database Database { get; }

        public FeatureInfoCollection Features => new FeatureInfoCollection(this);

        internal bool Costed => doneActions.Contains("CostFinalize");

        /// <summary>A property; an unset property reads as the empty string and an empty value unsets it.</summary>
        public string this[string property]
        {
            get { string v; return properties.TryGetValue(property, out v) ? v : string.Empty; }
            set
            {
                if (string.IsNullOrEmpty(value)) properties.Remove(property);
                else properties[property] = value;
            }
        }

        public CustomActionData CustomActionData => new CustomActionData(this["CustomActionData"]);

        internal IEnumerable<KeyValuePair<string, string>> Properties => properties;

        public void Log(string msg)
        {
            Installer.WriteLog(msg);
        }

        public void Log(string format, params object[] args)
        {
            Installer.WriteLog(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>Sends a message to the installer's UI (the external UI handler, if one is set) and logs it.</summary>
        public MessageResult Message(InstallMessage messageType, Record record)
        {
            if (record == null) throw new ArgumentNullException(nameof(record));
            return Installer.ProcessMessage(messageType, record.ToString());
        }

        /// <summary>Runs a standard costing action or a custom action of the package's CustomAction table.</summary>
        public void DoAction(string action)
        {
            // The real DoAction runs any action through Windows Installer; this stub only records
            // the four costing names and passes every other name to Installer.RunCustomAction.
            switch (action)
            {
                case "CostInitialize":
                case "FileCost":
                case "InstallValidate":
                    doneActions.Add(action);
                    break;
                case "CostFinalize":
                    if (!doneActions.Contains("CostInitialize") || !doneActions.Contains("FileCost"))
                    {
                        throw new InstallerException("CostFinalize needs CostInitialize and FileCost first.");
                    }
                    doneActions.Add(action);
                    break;
                default:
                    Installer.RunCustomAction(this, action);
                    break;
            }
        }

        /// <summary>Replaces [Property] references (and [\x] escapes) with their values.</summary>
        public string Format(string format)
        {
            if (format == null) throw new ArgumentNullException(nameof(format));
            // Windows Installer formatting also resolves [%VAR], [#file], [!file], [$component]
            // and [~]; this stub reads any bracket text but an escape as a property name.
            return Regex.Replace(format, @"\[\\(.)\]|\[([^\[\]]+)\]", m =>
                m.Groups[1].Success ? m.Groups[1].Value : this[m.Groups[2].Value]);
        }

        /// <summary>Evaluates a Windows Installer condition (NOT, AND, OR, comparisons, parentheses).</summary>
        public bool EvaluateCondition(string condition)
        {
            if (string.IsNullOrWhiteSpace(condition)) return true;
            var parser = new ConditionParser(this, condition);
            var result = parser.ParseOr();
            if (!parser.AtEnd) throw new InvalidOperationException("Invalid condition: " + condition);
            return Truth(result);
        }

        /// <summary>
        /// The real Close releases the session's installer handle; here it does nothing, so Dispose
        /// has no effect.
        /// </summary>
        public void Close() { }

        public void Dispose() { Close(); }

        private static bool Truth(object value)
        {
            if (value is bool) return (bool)value;
            if (value is int) return (int)value != 0;
            return !string.IsNullOrEmpty(value as string);
        }

        private sealed class ConditionParser
        {
            private readonly Session session;
            private readonly List<string> tokens;
            private int pos;

            public ConditionParser(Session session, string text)
            {
                this.session = session;
                // Windows Installer conditions also have XOR, EQV, IMP, the ~ prefix for
                // case-insensitive comparison, the ><, << and >> operators, and the &, !, $ and ?
                // feature and component states; this stub parses none of them.
                tokens = Regex.Matches(text, "\"[^\"]*\"|<>|<=|>=|[=<>()]|[^\\s=<>()\"]+")
                              .Cast<Match>().Select(m => m.Value).ToList();
            }

            public bool AtEnd => pos >= tokens.Count;

            private string Peek => AtEnd ? null : tokens[pos];

            private bool Accept(string word)
            {
                if (Peek != null && string.Equals(Peek, word, StringComparison.OrdinalIgnoreCase)) { pos++; return true; }
                return false;
            }

            public object ParseOr()
            {
                var left = ParseAnd();
                while (Accept("OR")) { var right = ParseAnd(); left = Truth(left) | Truth(right); }
                return left;
            }

            private object ParseAnd()
            {
                var left = ParseNot();
                while (Accept("AND")) { var right = ParseNot(); left = Truth(left) & Truth(right); }
                return left;
            }

            private object ParseNot()
            {
                if (Accept("NOT")) return !Truth(ParseNot());
                var left = ParseTerm();
                foreach (var op in new[] { "=", "<>", "<=", ">=", "<", ">" })
                {
                    if (Accept(op)) return Compare(left, op, ParseTerm());
                }
                return left;
            }

            private object ParseTerm()
            {
                if (Accept("("))
                {
                    var inner = ParseOr();
                    if (!Accept(")")) throw new InvalidOperationException("Missing ')' in condition");
                    return inner;
                }
                var token = Peek ?? throw new InvalidOperationException("Incomplete condition");
                pos++;
                if (token.StartsWith("\"", StringComparison.Ordinal)) return token.Trim('"');
                int number;
                if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return number;
                if (token.StartsWith("%", StringComparison.Ordinal)) return Environment.GetEnvironmentVariable(token.Substring(1)) ?? string.Empty;
                var value = session[token];
                return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : value;
            }

            private static bool Compare(object left, string op, object right)
            {
                int c;
                if (left is int && right is int) c = ((int)left).CompareTo((int)right);
                else c = string.CompareOrdinal(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture));
                switch (op)
                {
                    case "=": return c == 0;
                    case "<>": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    default: return c >= 0;
                }
            }
        }
    }
}

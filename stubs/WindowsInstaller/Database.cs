// Stand-in for WiX DTF (Microsoft.Deployment.WindowsInstaller): the package database, its views and records.
// A stand-in package is a text file: "[Table]" starts a table, the next line holds the tab-separated column
// names, each further line one row (tab-separated); empty lines and lines starting with '#' are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>A record: fields 1..n plus field 0, the format template.</summary>
    public class Record : IDisposable
    {
        private readonly object[] fields;

        public Record(int fieldCount)
        {
            fields = new object[fieldCount + 1];
        }

        public int FieldCount => fields.Length - 1;

        public object this[int field]
        {
            get { Check(field); return fields[field]; }
            set { Check(field); fields[field] = value; }
        }

        public string GetString(int field)
        {
            Check(field);
            return fields[field] == null ? string.Empty : Convert.ToString(fields[field], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Null fields give the installer's null integer (int.MinValue).</summary>
        public int GetInteger(int field)
        {
            Check(field);
            if (fields[field] == null) return int.MinValue;
            int value;
            return int.TryParse(Convert.ToString(fields[field], System.Globalization.CultureInfo.InvariantCulture), out value) ? value : int.MinValue;
        }

        /// <summary>
        /// Close has an empty body here, whereas the DTF record releases its installer handle on
        /// Close.
        /// </summary>
        public void Close() { }

        public void Dispose() { Close(); }

        /// <summary>Formats the record: field 0 is the template ([n] refers to field n); without one the fields are listed.</summary>
        public override string ToString()
        {
            var template = fields[0] as string;
            if (!string.IsNullOrEmpty(template))
            {
                // Only [n] field references are replaced here; the installer's record formatting
                // also handles escapes such as [\[] and [~].
                return Regex.Replace(template, @"\[(\d+)\]", m =>
                {
                    int n = int.Parse(m.Groups[1].Value);
                    return n <= FieldCount ? GetString(n) : string.Empty;
                });
            }
            var text = new StringBuilder();
            for (int i = 1; i <= FieldCount; i++)
            {
                text.Append(i).Append(": ").Append(GetString(i)).Append(' ');
            }
            return text.ToString().TrimEnd();
        }

        private void Check(int field)
        {
            if (field < 0 || field > FieldCount) throw new ArgumentOutOfRangeException(nameof(field));
        }
    }

    /// <summary>The result of a SELECT on a package table.</summary>
    public class View : IEnumerable<Record>, IDisposable
    {
        private readonly Database database;
        private readonly string table;
        private readonly string[] columns;
        private List<Record> result;

        internal View(Database database, string table, string[] columns)
        {
            this.database = database;
            this.table = table;
            this.columns = columns;
        }

        public void Execute()
        {
            Database.Table t = database.GetTable(table);
            var indexes = columns.Length == 1 && columns[0] == "*"
                ? Enumerable.Range(0, t.Columns.Length).ToArray()
                : columns.Select(c => Array.IndexOf(t.Columns, c)).ToArray();
            if (indexes.Any(i => i < 0))
            {
                throw new InstallerException("Bad query syntax: unknown column in table " + table);
            }
            result = new List<Record>();
            foreach (var row in t.Rows)
            {
                var rec = new Record(indexes.Length);
                for (int i = 0; i < indexes.Length; i++)
                {
                    var value = indexes[i] < row.Length ? row[indexes[i]] : null;
                    rec[i + 1] = string.IsNullOrEmpty(value) ? null : value;
                }
                result.Add(rec);
            }
        }

        public IEnumerator<Record> GetEnumerator()
        {
            if (result == null) throw new InstallerException("The view is not executed.");
            return result.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Close here only drops the fetched rows, whereas the DTF view closes its installer view
        /// handle.
        /// </summary>
        public void Close() { result = null; }

        public void Dispose() { Close(); }
    }

    /// <summary>The tables of a package.</summary>
    public class Database
    {
        internal class Table
        {
            public string[] Columns;
            public List<string[]> Rows = new List<string[]>();
        }

        private readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();

        internal string FilePath { get; private set; }

        internal static Database Load(string path)
        {
            if (!File.Exists(path)) throw new InstallerException("This installation package could not be opened: " + path);
            var db = new Database { FilePath = Path.GetFullPath(path) };
            Table current = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    current = new Table();
                    db.tables[line.Substring(1, line.Length - 2)] = current;
                }
                else if (current == null)
                {
                    throw new InstallerException("This installation package could not be opened: " + path);
                }
                else if (current.Columns == null)
                {
                    current.Columns = line.Split('\t');
                }
                else
                {
                    current.Rows.Add(line.Split('\t'));
                }
            }
            return db;
        }

        internal Table GetTable(string name)
        {
            Table t;
            if (!tables.TryGetValue(name, out t) || t.Columns == null)
            {
                throw new InstallerException("Bad query syntax: table " + name + " does not exist");
            }
            return t;
        }

        internal bool HasTable(string name) => tables.ContainsKey(name);

        /// <summary>Opens a view on "SELECT col, ... FROM table".</summary>
        public View OpenView(string sql)
        {
            // Only a bare SELECT of columns FROM one table is accepted here, and anything else
            // gives a bad-syntax error; the installer's SQL also allows WHERE, ORDER BY, joins,
            // parameters and other statements.
            var m = Regex.Match(sql ?? string.Empty, @"^\s*SELECT\s+(.+?)\s+FROM\s+`?(\w+)`?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new InstallerException("Bad query syntax: " + sql);
            var columns = m.Groups[1].Value.Split(',').Select(c => c.Trim().Trim('`')).ToArray();
            return new View(this, m.Groups[2].Value, columns);
        }
    }
}

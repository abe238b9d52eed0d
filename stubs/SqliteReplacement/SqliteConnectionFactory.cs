// Stands in for SQL Server (instance .\EASYDIRECT): Entity Framework's default connection factory,
// named in the hosts' App.config, that turns the contexts' SQL Server connection strings into
// connections to local SQLite database files.

namespace SqliteReplacement
{
    #region References

    using System;
    using System.Data.Common;
    using System.Data.Entity.Infrastructure;
    using System.Data.SQLite;
    using System.IO;

    #endregion

    /// <summary>
    /// Maps the Initial Catalog of a SQL Server connection string to the file
    /// &lt;data folder&gt;/&lt;Initial Catalog&gt;.sqlite and opens it with System.Data.SQLite.
    /// </summary>
    public sealed class SqliteConnectionFactory : IDbConnectionFactory
    {
        private readonly string dataFolder;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="dataFolder">The folder of the database files (the defaultConnectionFactory
        /// parameter in App.config); a relative path is taken from the application's base directory.
        /// Environment variables in it are expanded.</param>
        public SqliteConnectionFactory(string dataFolder)
        {
            string folder = Environment.ExpandEnvironmentVariables(dataFolder ?? "Data");
            this.dataFolder = Path.IsPathRooted(folder) ? folder : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }

        /// <summary>
        /// Gets the folder that holds the database files.
        /// </summary>
        public string DataFolder
        {
            get { return dataFolder; }
        }

        /// <summary>
        /// Creates a connection to the database file named by the Initial Catalog (or Database) of
        /// the given connection string, or by the string itself when it is a plain name.
        /// </summary>
        /// <param name="nameOrConnectionString">A SQL Server connection string or a database name.</param>
        /// <returns>An unopened SQLite connection.</returns>
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            string databaseName = nameOrConnectionString;
            if (nameOrConnectionString.Contains("="))
            {
                DbConnectionStringBuilder sqlServerSettings = new DbConnectionStringBuilder { ConnectionString = nameOrConnectionString };
                object catalog;
                if (sqlServerSettings.TryGetValue("Initial Catalog", out catalog) || sqlServerSettings.TryGetValue("Database", out catalog))
                {
                    databaseName = Convert.ToString(catalog);
                }
                else
                {
                    throw new ArgumentException("The connection string names no Initial Catalog.", "nameOrConnectionString");
                }
            }

            Directory.CreateDirectory(dataFolder);
            SQLiteConnectionStringBuilder sqliteSettings = new SQLiteConnectionStringBuilder
            {
                DataSource = Path.Combine(dataFolder, databaseName + ".sqlite"),
                // GUIDs are stored as text, as SQL Server compares them with the strings that the
                // project's own SQL passes (ExecuteSqlCommand with Guid.ToString()).
                BinaryGUID = false,
                // A write-ahead log synchronised at checkpoints keeps the file consistent without
                // waiting for the disk on every statement of a migration.
                JournalMode = SQLiteJournalModeEnum.Wal,
                SyncMode = SynchronizationModes.Normal,
                DefaultTimeout = 15,
                BusyTimeout = 15000
            };
            return new SQLiteConnection(sqliteSettings.ConnectionString);
        }
    }
}

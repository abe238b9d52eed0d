// Stands in for SQL Server's Entity Framework provider: the provider services registered in the
// hosts' App.config for the invariant name System.Data.SQLite. Queries and commands go to the SQLite
// EF6 provider; this class adds what it lacks under Mono (the provider factory resolver), the
// database file's existence checks and the migration SQL generator.

namespace SqliteReplacement
{
    #region References

    using System;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Infrastructure.DependencyResolution;
    using System.Data.Entity.Migrations.Sql;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;
    using System.IO;

    #endregion

    /// <summary>
    /// Entity Framework provider services for SQLite database files.
    /// </summary>
    public sealed class SqliteProviderServices : DbProviderServices
    {
        /// <summary>
        /// The invariant name this provider is registered under.
        /// </summary>
        public const string ProviderInvariantName = "System.Data.SQLite";

        /// <summary>
        /// The single instance, read by Entity Framework from the Instance field.
        /// </summary>
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        private static readonly DbProviderServices SqliteServices =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        private static readonly IDbProviderFactoryResolver FactoryResolver = new SqliteProviderFactoryResolver();

        private SqliteProviderServices()
        {
        }

        /// <summary>
        /// Answers the services Entity Framework asks the provider for: the provider factory
        /// resolver, the factory of the invariant name and its way back, and the migration SQL
        /// generator.
        /// </summary>
        /// <param name="type">The type of the service.</param>
        /// <param name="key">The key of the service.</param>
        /// <returns>The service, or null when this provider has none of that type.</returns>
        public override object GetService(Type type, object key)
        {
            if (type == typeof(IDbProviderFactoryResolver))
            {
                return FactoryResolver;
            }

            if (type == typeof(DbProviderFactory) && ProviderInvariantName.Equals(key as string))
            {
                return SQLiteFactory.Instance;
            }

            if (type == typeof(IProviderInvariantName) && key is SQLiteFactory)
            {
                return new SqliteInvariantName();
            }

            if (type == typeof(Func<MigrationSqlGenerator>) && (key == null || ProviderInvariantName.Equals(key as string)))
            {
                return new Func<MigrationSqlGenerator>(() => new SqliteMigrationSqlGenerator());
            }

            return base.GetService(type, key);
        }

        /// <summary>
        /// Commands are made by the SQLite provider.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return SqliteServices.CreateCommandDefinition(providerManifest, commandTree);
        }

        /// <summary>
        /// The SQLite provider's token is the connection's settings; the database file is left out,
        /// so the models stored by migrations do not depend on where the file lies.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            SQLiteConnectionStringBuilder settings = new SQLiteConnectionStringBuilder(SqliteServices.GetProviderManifestToken(connection));
            settings.Remove("data source");
            return settings.ConnectionString;
        }

        /// <summary>
        /// The provider manifest is the SQLite provider's.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqliteServices.GetProviderManifest(manifestToken);
        }

        /// <summary>
        /// A database exists when its file does.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(DatabaseFile(connection));
        }

        /// <summary>
        /// Creates the database file; Entity Framework then creates the tables (through migrations).
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string file = DatabaseFile(connection);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            SQLiteConnection.CreateFile(file);
        }

        /// <summary>
        /// Deletes the database file.
        /// </summary>
        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(DatabaseFile(connection));
        }

        private static string DatabaseFile(DbConnection connection)
        {
            return new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;
        }

        /// <summary>
        /// The invariant name of the SQLite provider factory.
        /// </summary>
        private sealed class SqliteInvariantName : IProviderInvariantName
        {
            public string Name
            {
                get { return ProviderInvariantName; }
            }
        }
    }
}

// Stands in for SQL Server's provider registration: under Mono, SQLiteConnection.ProviderFactory is
// null, so Entity Framework asks this resolver which factory made a connection.

namespace SqliteReplacement
{
    #region References

    using System.Data.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Infrastructure;
    using System.Data.SQLite;

    #endregion

    /// <summary>
    /// Answers SQLiteFactory for SQLite connections and EntityProviderFactory for entity connections.
    /// </summary>
    public sealed class SqliteProviderFactoryResolver : IDbProviderFactoryResolver
    {
        /// <summary>
        /// Returns the provider factory of the given connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The factory that creates connections of its type.</returns>
        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            if (connection is SQLiteConnection)
            {
                return SQLiteFactory.Instance;
            }

            if (connection is EntityConnection)
            {
                return EntityProviderFactory.Instance;
            }

            return DbProviderFactories.GetFactory(connection);
        }
    }
}

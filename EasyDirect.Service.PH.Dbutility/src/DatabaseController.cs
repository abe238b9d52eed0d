/*
 * Provisions and maintains SQL Server databases from connection strings: it creates a database and
 * waits until the database accepts connections, runs scripts or scalar queries, and backs up a
 * database or backs it up and then drops it. The database-level operations read the target name
 * from the connection string's Initial Catalog. They then connect to master instead, because the
 * target cannot be created before it exists and cannot be dropped while the session is using it.
 * Names and string values put into generated SQL go through QuoteIdentifier and QuoteLiteral.
 * Backups are written as timestamped .bak files in a folder under the Public environment path,
 * which is created when missing. Each call opens and disposes its own connection, so no state is
 * kept between calls.
 */
using System;

namespace EasyDirect.Service.PH.Dbutility
{
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Common.Exceptions;
    using Common.SanityChecks;
    using System.Globalization;

    /// <summary>
    /// To avoid some weird type marshaling issues, use only basic types when
    /// calling these methods from other assemblys.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class DatabaseController : IDatabaseController
    {
        #region public methods

        /// <summary>
        /// Creates a new databae using the credentials of implicit login
        /// supports SQL Server and Local database
        /// </summary>
        /// <exception cref="Exception">throws exception if method fails</exception>
        public void CreateDatabase(string connectionString)
        {
            // A null connection string fails here with a plain Exception before any connection is
            // attempted.
            ContractChecks.Requires<Exception>(connectionString != null, "connectionString is null");
            var builder = new SqlConnectionStringBuilder(connectionString);

            // DB name can only be in master
            var databaseName = builder.InitialCatalog;
            // The target name is kept in databaseName and the connection goes to master, since the
            // database may not exist yet.
            builder.InitialCatalog = "master";

            using (var connection = new SqlConnection(builder.ToString()))
            {
                using (var command = connection.CreateCommand())
                {
                    // check if database already exists
                    var query = "IF (NOT EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = " + QuoteLiteral(databaseName) +
                                ")) BEGIN" +
                                Environment.NewLine + 
                                "CREATE DATABASE " + QuoteIdentifier(databaseName) + " " +
                                Environment.NewLine + 
                                "END";
                    // The existence check against sysdatabases turns the call into a no-op for a
                    // database that already exists, so repeated calls succeed. The name is quoted
                    // as a string literal in the lookup and as a bracketed identifier in CREATE
                    // DATABASE.
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = query;
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }

            builder.InitialCatalog = databaseName;

            // Now make sure we can connect to the database, that may take a sec
            var attempts = 0;
            var databaseIsOnline = false;
            // The loop polls up to 30 times and sleeps one second after each failed attempt, so
            // the wait is about 30 seconds plus the time each failed connection attempt takes. It
            // polls the caller's connection string, which still names the new database.
            while (attempts < 30 && databaseIsOnline == false)
            {
                if (this.IsDatabaseOnline(connectionString))
                {
                    databaseIsOnline = true;
                }
                else
                {
                    attempts += 1;
                    Thread.Sleep(1000); // wait one second
                }
            }

            if (!databaseIsOnline)
            {
                // This is reached only after all 30 attempts failed, and the database created
                // above is not removed.
                throw new EasyDirectException(
                    string.Format(CultureInfo.InvariantCulture, "Waited too long for the newly created database \"{0}\" to come online", databaseName));
            }
        }

        /// <summary>
        /// Executes a single sql non-query against the given database
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        ///  <param name="sqlquery">
        /// The query.
        /// </param>
        public void ExecuteSqlNonQuery(string connectionString, string sqlquery)
        {
            ContractChecks.Requires<Exception>(connectionString != null, "connectionString is null");
            ContractChecks.Requires<Exception>(sqlquery != null, "sqlquery is null");
            var builder = new SqlConnectionStringBuilder(connectionString);
            using (var connection = new SqlConnection(builder.ToString()))
            {
                connection.Open();

                // Split the query into multiple queries since we use GOs to separate individual queries in the script
                var queries = Regex.Split(sqlquery, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                // The pattern matches a line holding only GO, in any case and with optional
                // surrounding whitespace. A script such as "CREATE TABLE ..." newline "GO" newline
                // "INSERT ..." therefore runs as two batches, in order, on the same open
                // connection, while a line such as GOTO is not a separator. No transaction wraps
                // the batches, so if one fails the earlier ones stay applied and the later ones do
                // not run.
                foreach (var query in queries)
                {
                    // Empty pieces are skipped, such as the one produced by a GO on the last line
                    // of the script.
                    if (!string.IsNullOrEmpty(query))
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandType = System.Data.CommandType.Text;
                            command.CommandText = query;
                            command.ExecuteNonQuery();
                        }
                    }
                }

                connection.Close();
            }
        }

        /// <summary>
        /// The execute sql scalar.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <param name="sqlquery">
        /// The query.
        /// </param>
        /// <exception cref="Exception">
        /// throws Exception if method fails
        /// </exception>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object ExecuteSqlScalar(string connectionString, string sqlquery)
        {
            ContractChecks.Requires<Exception>(connectionString != null, "connectionString is null");
            var builder = new SqlConnectionStringBuilder(connectionString);
            using (var connection = new SqlConnection(builder.ToString()))
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = sqlquery;
                    connection.Open();
                    // ExecuteScalar returns the first column of the first row, or null when the
                    // query returns no rows. The command and connection are disposed as the method
                    // returns.
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Backs up and drops a database
        /// </summary>
        public void BackUpAndDropDatabase(string connectionString)
        {
            ContractChecks.Requires<Exception>(connectionString != null, "connectionString is null");
            var builder = new SqlConnectionStringBuilder(connectionString);

            // DB name can only be in master
            var databaseName = builder.InitialCatalog;
            if (builder.InitialCatalog != null)
            {
                // Switching to master lets this session stay open while the target is set to
                // single-user mode and dropped.
                builder.InitialCatalog = "master";
            }

            using (var connection = new SqlConnection(builder.ToString()))
            {
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other
                    // sessions, so open connections cannot block the drop that follows.
                    var query = "ALTER DATABASE " + QuoteIdentifier(databaseName) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                    try
                    {
                        // The folder is Public\Vendor Instruments\EasyDirect, and if the Public
                        // variable is unset the formatted path starts with a backslash.
                        var publicPath = Environment.GetEnvironmentVariable("Public");
                        var backupfolderPath = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}\\{2}", publicPath, "Vendor Instruments", "EasyDirect");

                        if (!System.IO.Directory.Exists(backupfolderPath))
                        {
                            System.IO.Directory.CreateDirectory(backupfolderPath);
                        }

                        var date = DateTime.Now;
                        // The parts are not zero-padded, so day 5 of month 3 gives "_5_3_"
                        // followed by year, hour, minute and second. Two calls within the same
                        // second produce the same file name.
                        var timestamp = string.Format(CultureInfo.InvariantCulture, "_{0}_{1}_{2}_{3}_{4}_{5}", date.Day, date.Month, date.Year, date.Hour, date.Minute, date.Second);
                        var backupFile = backupfolderPath + "\\" + databaseName + timestamp + ".bak";

                        query = "BACKUP DATABASE " + QuoteIdentifier(databaseName) + " TO DISK = " + QuoteLiteral(backupFile);
                        command.CommandText = query;
                        command.ExecuteNonQuery();

                        // The drop runs only after the backup succeeded, because any earlier
                        // failure jumps to the catch.
                        query = "DROP DATABASE " + QuoteIdentifier(databaseName);
                        command.CommandText = query;
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        // On any failure in the try block, including folder creation or the
                        // backup, the database is returned to multi-user mode before the original
                        // exception is rethrown.
                        command.CommandText = "ALTER DATABASE " + QuoteIdentifier(databaseName) + " SET MULTI_USER";
                        command.ExecuteNonQuery();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Backs up
        /// </summary>
        public void BackUpDatabase(string connectionString)
        {
            ContractChecks.Requires<Exception>(connectionString != null, "connectionString is null");
            var builder = new SqlConnectionStringBuilder(connectionString);

            // DB name can only be in master
            var databaseName = builder.InitialCatalog;
            
            // The connection goes to master as in the drop path, but no single-user mode is set
            // here, so other sessions stay connected during the backup.
            if (builder.InitialCatalog != null)
            {
                builder.InitialCatalog = "master";
            }

            using (var connection = new SqlConnection(builder.ToString()))
            {
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    var publicPath = Environment.GetEnvironmentVariable("Public");
                    var backupfolderPath = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}\\{2}", publicPath, "Vendor Instruments", "EasyDirect");

                    if (!System.IO.Directory.Exists(backupfolderPath))
                    {
                        System.IO.Directory.CreateDirectory(backupfolderPath);
                    }

                    var date = DateTime.Now;
                    var timestamp = string.Format(CultureInfo.InvariantCulture, "_{0}_{1}_{2}_{3}_{4}_{5}", date.Day, date.Month, date.Year, date.Hour, date.Minute, date.Second);
                    // The file name is the database name plus the same unpadded timestamp that
                    // BackUpAndDropDatabase uses.
                    var backupFile = backupfolderPath + "\\" + databaseName + timestamp + ".bak";

                    var query = "BACKUP DATABASE " + QuoteIdentifier(databaseName) + " TO DISK = " + QuoteLiteral(backupFile);
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Check if a database can be connected
        /// </summary>
        public bool IsDatabaseOnline(string connString)
        {
            ContractChecks.Requires<Exception>(connString != null, "connectionString is null");

            // Only SqlException is treated as offline; other exceptions, such as one from a
            // malformed connection string, propagate to the caller.
            try
            {
                // The string is used as given, while the other methods first pass it through
                // SqlConnectionStringBuilder.
                using (var connection = new SqlConnection(connString))
                {
                    connection.Open();
                    // The connection is closed when the using block ends, so this method only
                    // probes and holds nothing open.
                    bool isOpen = connection.State == System.Data.ConnectionState.Open;
                    return isOpen;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Wraps a name in brackets, escaping closing brackets.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // A null name becomes [], and a]b becomes [a]]b], so a bracket inside the name cannot
            // end the identifier early.
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Wraps a value in single quotes, escaping embedded quotes.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            // Doubling quotes keeps the value inside the literal, so it's becomes 'it''s', and
            // null becomes ''.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }
}

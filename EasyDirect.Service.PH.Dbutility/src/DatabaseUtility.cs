/*
 * Gives other code access to the fixed pH database on the local EASYDIRECT SQL Server instance
 * through methods that take no arguments or only strings. Each method passes the same built-in
 * connection string to an IDatabaseController. Besides backup, drop and availability checks, it
 * runs inline T-SQL that renames a module type in stored data and records product name and version
 * as database extended properties. It also creates a Windows login and a database user for the
 * account whose SID is passed to SUSER_SNAME. CREATE USER FOR LOGIN needs the login to exist, so
 * CreateNetworkServiceAccount has to run before AllocateNetworkServiceAccountToDatabase.
 */
namespace EasyDirect.Service.PH.Dbutility
{
    /// <summary>
    /// The database utility.
    /// </summary>
    public partial class DatabaseUtility
    {
        /// <summary>
        /// The database controller.
        /// </summary>
        private readonly IDatabaseController databaseController = new DatabaseController();

        /// <summary>
        /// The connection string.
        /// </summary>
        private readonly string connectionString =
            "Data Source=.\\EASYDIRECT;Initial Catalog=EasyDirectpHDB;Integrated Security=true;MultipleActiveResultSets=True;Connection Timeout=15;";

        /// <summary>
        /// The delete database.
        /// </summary>
        public void DeleteDatabase()
        {
            // The database is backed up before it is dropped. If any step fails, the database
            // stays in place in multi-user mode and the exception reaches the caller.
            this.databaseController.BackUpAndDropDatabase(this.connectionString);
        }

        /// <summary>
        /// The back up database.
        /// </summary>
        public void BackUpDatabase()
        {
            this.databaseController.BackUpDatabase(this.connectionString);
        }

        /// <summary>
        /// The is database available.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsDatabaseAvailable()
        {
            return this.databaseController.IsDatabaseOnline(this.connectionString);
        }

        /// <summary>
        /// The is network service account available.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsNetworkServiceAccountAvailable()
        {
            var query =
                "SELECT count(*) FROM sys.server_principals WHERE name = SUSER_SNAME(0x010100000000000514000000)";
            var result = this.databaseController.ExecuteSqlScalar(this.connectionString, query);
            int userCount;
            // count(*) comes back as an int, so a real answer passes the type check, while a null
            // or non-int result yields false. Any count above zero means the login exists.
            return result is int && int.TryParse(result.ToString(), out userCount) && userCount > 0;
        }

        /// <summary>
        /// The update module type.
        /// </summary>
        public void UpdateModuleType()
        {
            // Both updates run in one batch because the text has no GO line. Rows already holding
            // pH/mV are not matched, so running the method again changes nothing.
            var query = @"Update [dbo].[MultiMethodMeasurementData] SET ModuleType = 'pH/mV' where ModuleType = 'pH/ISFET';
								Update [dbo].[MultiMethodCalibrationData] SET ModuleType = 'pH/mV' where ModuleType = 'pH/ISFET';";
            this.databaseController.ExecuteSqlNonQuery(this.connectionString, query);
        }

        /// <summary>
        /// The create network service account.
        /// </summary>
        public void CreateNetworkServiceAccount()
        {
            // CREATE LOGIN needs a literal name, so the statement is built as a string with
            // quotename around the resolved name and run through sp_executesql. The NOT EXISTS
            // check makes repeat calls do nothing.
            var query = @"If NOT EXISTS (SELECT name FROM sys.server_principals WHERE name = SUSER_SNAME(0x010100000000000514000000))
						BEGIN
							DECLARE @SQLStatement nvarchar(255);
							SET @SQLStatement = N'CREATE LOGIN '+quotename(SUSER_SNAME(0x010100000000000514000000))+N' FROM WINDOWS';
							EXEC sp_executesql @SQLStatement;
						END";
            this.databaseController.ExecuteSqlNonQuery(this.connectionString, query);
        }

        /// <summary>
        /// The create or update extended properties.
        /// </summary>
        /// <param name="productName">
        /// The product name.
        /// </param>
        /// <param name="productVersion">
        /// The product version.
        /// </param>
        public void CreateOrUpdateExtendedProperties(string productName, string productVersion)
        {
            // Doubling single quotes lets the values sit inside the N'...' literals below, and
            // null becomes an empty string.
            var safeProductName = (productName ?? string.Empty).Replace("'", "''");
            var safeProductVersion = (productVersion ?? string.Empty).Replace("'", "''");
            // Each property is added when missing and updated otherwise, so the call works both on
            // a fresh database and on one that already has the properties.
            var query = @"declare @ProductNameProperty varchar(255) = N'Product Name';
									declare @ProductVersionProperty varchar(255) = N'Product Version';

									declare @DBName varchar(255) = N'" + safeProductName + @"';
									declare @DBVersion varchar(255) = N'" + safeProductVersion + @"';

									IF NOT EXISTS (SELECT * FROM SYS.EXTENDED_PROPERTIES WHERE [name] =@ProductNameProperty)
									 EXEC sys.sp_addextendedproperty @name = @ProductNameProperty, @value = @DBName
									ELSE
									 EXEC sys.sp_updateextendedproperty @name= @ProductNameProperty, @value= @DBName

									IF NOT EXISTS (SELECT * FROM SYS.EXTENDED_PROPERTIES WHERE [name] = @ProductVersionProperty)
									 EXEC sys.sp_addextendedproperty @name = @ProductVersionProperty, @value = @DBVersion
									ELSE
									 EXEC sys.sp_updateextendedproperty @name= @ProductVersionProperty, @value= @DBVersion";
            this.databaseController.ExecuteSqlNonQuery(this.connectionString, query);
        }

        /// <summary>
        /// The allocate network service account to database.
        /// </summary>
        public void AllocateNetworkServiceAccountToDatabase()
        {
            // The user is created and added to db_datareader and db_datawriter only when no
            // database principal of that name exists, so an existing user keeps whatever roles it
            // already has. sp_addrolemember receives the name with brackets stripped, while CREATE
            // USER uses the quotename form.
            var query = @"If NOT EXISTS (SELECT name FROM sys.database_principals where name = SUSER_SNAME(0x010100000000000514000000))
						BEGIN
							DECLARE @SERVICEUSER SYSNAME;
							SET @SERVICEUSER = SUSER_SNAME(0x010100000000000514000000);
							SET @SERVICEUSER = replace(@SERVICEUSER, '[', '');
							SET @SERVICEUSER = replace(@SERVICEUSER, ']', '');
							DECLARE @SQLStatement nvarchar(255);
							SET @SQLStatement = N'CREATE USER '+quotename(SUSER_SNAME(0x010100000000000514000000))+N' FOR LOGIN '+quotename(SUSER_SNAME(0x010100000000000514000000))+N' WITH DEFAULT_SCHEMA=[dbo]';
							EXEC sp_executesql @SQLStatement;
							EXEC sp_addrolemember 'db_datareader', @SERVICEUSER;
							EXEC sp_addrolemember 'db_datawriter', @SERVICEUSER;
						END";
            this.databaseController.ExecuteSqlNonQuery(this.connectionString, query);
        }
    }
}

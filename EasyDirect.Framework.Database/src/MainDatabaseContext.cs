/*
 * Defines the Entity Framework context for instrument configurations. It connects with Windows
 * integrated security to a local SQL Server instance named EASYDIRECT, and the catalog name is the
 * only part a caller can change.
 */
using EasyDirect.Framework.Common.Configuration;
using MigrationConfiguration = EasyDirect.Framework.Database.Migrations.Configuration;
using System.Data.Entity;
using System.Data.Common;
using PHBusinessObject = EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Database
{
    [DbConfigurationType(typeof(SqlDatabaseConfiguration))]
    public class MainDatabaseContext : DbContext
    {
        public virtual DbSet<PHBusinessObject.InstrumentConfiguration> InstrumentConfigurations { get; set; }
        /// <summary>
        /// The name is joined into the connection string as given, so it must be a plain catalog
        /// name.
        /// </summary>
        public MainDatabaseContext(string databaseName = "EasyDirectpHDB")
            : base(@"Data Source=.\EASYDIRECT;Initial Catalog=" + databaseName + ";Integrated Security=true;MultipleActiveResultSets=True;Connection Timeout=15;")
        {
			System.Data.Entity.Database.SetInitializer(new CreateDatabaseIfNotExists<MainDatabaseContext>());
            System.Data.Entity.Database.SetInitializer(new MigrateDatabaseToLatestVersion<MainDatabaseContext, MigrationConfiguration>(true));
        }
    }
}

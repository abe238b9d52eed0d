/*
 * Lets Entity Framework update the MainDatabaseContext schema automatically, even when changes
 * lose data.
 */
namespace EasyDirect.Framework.Database.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<MainDatabaseContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // Without this, automatic migrations that would lose data fail instead of applying.
            AutomaticMigrationDataLossAllowed = true;
        }
    }
}

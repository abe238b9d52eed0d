/*
 * Configures Entity Framework migrations for the pH database context so that schema changes apply
 * automatically, even when they lose data.
 */
namespace EasyDirect.Framework.PH.Migrations {
    using Database;
    using System.Data.Entity.Migrations;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage]
    internal sealed class Configuration : DbMigrationsConfiguration<PhInstrumentDbContext> {
        public Configuration() {
            this.AutomaticMigrationsEnabled = true;
            this.AutomaticMigrationDataLossAllowed = true;
        }
    }
}

namespace EasyDirect.Framework.PH.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
    }
}

namespace EasyDirect.Framework.Database.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.CodeDom.Compiler;
    
    [ExcludeFromCodeCoverageAttribute]
    [GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpdateOne : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateOne));

        string IMigrationMetadata.Id
        {
            get { return "201604200831546_UpdateOne"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.ConnectionSettings", "DevicePath", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ConnectionSettings", "DevicePath");
        }
    }
}

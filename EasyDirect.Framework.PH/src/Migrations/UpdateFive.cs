/*
 * Adds a ResultLimit string column to dbo.MultiMethodMeasurementData on Up and drops it on Down.
 * The Id, a null Source and the resource-stored Target let Entity Framework 6 order this step and
 * check the model against it.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;

    [ExcludeFromCodeCoverage, GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpdateFive : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateFive));
        
        string IMigrationMetadata.Id
        {
            get { return "201605200857051_UpdateFive"; }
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
            // c.String() with no length or nullability set gives a nullable column, so existing
            // rows simply hold null after this runs.
            AddColumn("dbo.MultiMethodMeasurementData", "ResultLimit", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "ResultLimit");
        }
    }
}

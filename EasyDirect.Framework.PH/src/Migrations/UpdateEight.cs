/*
 * Adds a required Boolean ThresholdFlag column to dbo.MultiMethodMeasurementData on Up and removes
 * it on Down. Entity Framework 6 places this step by its Id and reads the Target model snapshot
 * from the class's resources to compare the database model with the code model.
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
    public sealed class UpdateEight : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEight));
        
        string IMigrationMetadata.Id
        {
            get { return "201812040638251_UpdateEight"; }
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
            // nullable: false means every existing and new row must hold a value for this column,
            // unlike the string columns that the other migrations here add.
            AddColumn("dbo.MultiMethodMeasurementData", "ThresholdFlag", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "ThresholdFlag");
        }
    }
}

/*
 * Adds nullable string columns LimitStatus and CalibrationRemainder to both
 * dbo.MeasurementInstrumentData and dbo.MultiMethodMeasurementData, so each table gains the same
 * pair. Down drops those four columns in reverse order. Entity Framework 6 runs this class as a
 * DbMigration and records its Id in its migration history table once Up has run.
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
    public sealed class UpdateSix : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateSix));
        
        string IMigrationMetadata.Id
        {
            get { return "201710240355193_UpdateSix"; }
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
            // On SQL Server, c.String() without a max length maps to nvarchar(max). Because the
            // column accepts null, existing rows need no value.
            AddColumn("dbo.MeasurementInstrumentData", "LimitStatus", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "CalibrationRemainder", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LimitStatus", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "CalibrationRemainder", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "CalibrationRemainder");
            DropColumn("dbo.MultiMethodMeasurementData", "LimitStatus");
            DropColumn("dbo.MeasurementInstrumentData", "CalibrationRemainder");
            DropColumn("dbo.MeasurementInstrumentData", "LimitStatus");
        }
    }
}

/*
 * Adds a nullable string EndpointInterval column to each of four tables:
 * dbo.CalibrationInstrumentData, dbo.MultiMethodCalibrationData, dbo.MeasurementInstrumentData and
 * dbo.MultiMethodMeasurementData. Down drops all four. Each AddColumn is a separate schema
 * operation, and Up and Down list them in mirrored order.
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
    public sealed class UpdateSeven : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateSeven));
        
        string IMigrationMetadata.Id
        {
            get { return "201808071040341_UpdateSeven"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// Source is null while Target comes from resources. Entity Framework 6 compares the Target
        /// of the latest applied migration with the model built from code to decide whether model
        /// changes still need a migration.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.CalibrationInstrumentData", "EndpointInterval", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "EndpointInterval", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "EndpointInterval", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "EndpointInterval", c => c.String());
        }
        
        public override void Down()
        {
            // Down drops only the columns that Up added, and any data written to them is lost.
            DropColumn("dbo.MultiMethodMeasurementData", "EndpointInterval");
            DropColumn("dbo.MeasurementInstrumentData", "EndpointInterval");
            DropColumn("dbo.MultiMethodCalibrationData", "EndpointInterval");
            DropColumn("dbo.CalibrationInstrumentData", "EndpointInterval");
        }
    }
}

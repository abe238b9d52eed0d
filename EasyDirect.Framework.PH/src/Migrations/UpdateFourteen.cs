/*
 * Schema migration that adds a required integer DelimiterType column to auto-export configurations
 * and a nullable BufferStandardLotNumber text column to three instrument-data tables.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class UpdateFourteen : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AutoExportConfigurations", "DelimiterType", c => c.Int(nullable: false));
            AddColumn("dbo.CalibrationInstrumentData", "BufferStandardLotNumber", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "BufferStandardLotNumber", c => c.String());
            AddColumn("dbo.VerificationInstrumentData", "BufferStandardLotNumber", c => c.String());
        }
        
        public override void Down()
        {
            // Drops run in the reverse of Up's order, so Down undoes Up step by step.
            DropColumn("dbo.VerificationInstrumentData", "BufferStandardLotNumber");
            DropColumn("dbo.MultiMethodCalibrationData", "BufferStandardLotNumber");
            DropColumn("dbo.CalibrationInstrumentData", "BufferStandardLotNumber");
            DropColumn("dbo.AutoExportConfigurations", "DelimiterType");
        }
    }
}

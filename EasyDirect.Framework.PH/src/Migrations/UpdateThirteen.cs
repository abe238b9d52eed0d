/*
 * Schema migration that adds nullable IonCharge and MolarMass text columns to the calibration,
 * measurement and verification instrument-data tables, and MolarMass alone to the two multi-method
 * tables.
 */
namespace EasyDirect.Framework.PH.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage]
    public sealed partial class UpdateThirteen : DbMigration {
        public override void Up() {
            // c.String() with no arguments gives a nullable column, so existing rows need no value
            // and simply hold null.
            AddColumn("dbo.CalibrationInstrumentData", "IonCharge", c => c.String());
            AddColumn("dbo.CalibrationInstrumentData", "MolarMass", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "MolarMass", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "IonCharge", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "MolarMass", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "MolarMass", c => c.String());
            AddColumn("dbo.VerificationInstrumentData", "IonCharge", c => c.String());
            AddColumn("dbo.VerificationInstrumentData", "MolarMass", c => c.String());
        }
        
        public override void Down() {
            // Down drops exactly the eight columns from Up in reverse order, so a column added to
            // Up must also be dropped here.
            DropColumn("dbo.VerificationInstrumentData", "MolarMass");
            DropColumn("dbo.VerificationInstrumentData", "IonCharge");
            DropColumn("dbo.MultiMethodMeasurementData", "MolarMass");
            DropColumn("dbo.MeasurementInstrumentData", "MolarMass");
            DropColumn("dbo.MeasurementInstrumentData", "IonCharge");
            DropColumn("dbo.MultiMethodCalibrationData", "MolarMass");
            DropColumn("dbo.CalibrationInstrumentData", "MolarMass");
            DropColumn("dbo.CalibrationInstrumentData", "IonCharge");
        }
    }
}

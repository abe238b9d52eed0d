/*
 * Changes the schema of two tables as one Entity Framework code-first migration. Up adds columns
 * to the measurement table, adds a module type to the calibration table, and removes the
 * calibration table's five calculation columns. Down undoes each step in reverse order. The
 * migration id and target model come from the generated partial half of the same class, which
 * Entity Framework uses to tell whether this migration has already been applied.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateThree : DbMigration
    {
        /// <summary>
        /// Every new column is a string built with no nullable argument, so it is nullable and
        /// existing rows simply receive null rather than needing a default value.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.MultiMethodCalibrationData", "ModuleType", c => c.String());
            // Slots 6 through 10 each get one calculation plus an upper and a lower limit, fifteen
            // columns in all, alongside ModuleType and SampleComment.
            AddColumn("dbo.MultiMethodMeasurementData", "Calculation6", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "Calculation7", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "Calculation8", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "Calculation9", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "Calculation10", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "ModuleType", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "SampleComment", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit6", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit6", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit7", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit7", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit8", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit8", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit9", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit9", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit10", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit10", c => c.String());
            // Dropping these calibration columns discards whatever values they hold, so running
            // Down afterwards cannot bring that data back.
            DropColumn("dbo.MultiMethodCalibrationData", "Calculation1");
            DropColumn("dbo.MultiMethodCalibrationData", "Calculation2");
            DropColumn("dbo.MultiMethodCalibrationData", "Calculation3");
            DropColumn("dbo.MultiMethodCalibrationData", "Calculation4");
            DropColumn("dbo.MultiMethodCalibrationData", "Calculation5");
        }
        
        /// <summary>
        /// Reverses Up step by step, adding back what Up dropped first and then dropping what Up
        /// added.
        /// </summary>
        public override void Down()
        {
            // The five calibration calculation columns come back as empty nullable strings.
            AddColumn("dbo.MultiMethodCalibrationData", "Calculation5", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "Calculation4", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "Calculation3", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "Calculation2", c => c.String());
            AddColumn("dbo.MultiMethodCalibrationData", "Calculation1", c => c.String());
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit10");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit10");
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit9");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit9");
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit8");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit8");
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit7");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit7");
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit6");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit6");
            DropColumn("dbo.MultiMethodMeasurementData", "SampleComment");
            DropColumn("dbo.MultiMethodMeasurementData", "ModuleType");
            DropColumn("dbo.MultiMethodMeasurementData", "Calculation10");
            DropColumn("dbo.MultiMethodMeasurementData", "Calculation9");
            DropColumn("dbo.MultiMethodMeasurementData", "Calculation8");
            DropColumn("dbo.MultiMethodMeasurementData", "Calculation7");
            DropColumn("dbo.MultiMethodMeasurementData", "Calculation6");
            // This last step reverses the first step of Up, so both tables return to their earlier
            // shape, minus the lost calculation values.
            DropColumn("dbo.MultiMethodCalibrationData", "ModuleType");
        }
    }
}

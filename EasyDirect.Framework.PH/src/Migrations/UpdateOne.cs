/*
 * Entity Framework migration that adds a ModuleSerialNumber column to the calibration and
 * measurement tables, plus UpperLimit and LowerLimit on the measurement table, all as nullable
 * unbounded strings.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class UpdateOne : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MultiMethodCalibrationData", "ModuleSerialNumber", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "ModuleSerialNumber", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UpperLimit", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "LowerLimit", c => c.String());
        }
        
        /// <summary>
        /// Undoes Up by dropping the same four columns in reverse order, which discards any values
        /// already stored in them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "LowerLimit");
            DropColumn("dbo.MultiMethodMeasurementData", "UpperLimit");
            DropColumn("dbo.MultiMethodMeasurementData", "ModuleSerialNumber");
            DropColumn("dbo.MultiMethodCalibrationData", "ModuleSerialNumber");
        }
    }
}

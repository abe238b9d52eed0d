/*
 * Adds four nullable string columns, one to dbo.MultiMethodCalibrationData and three to
 * dbo.MultiMethodMeasurementData, and Down removes the same four. Entity Framework 6 applies this
 * migration after any migration whose Id sorts earlier and before any migration whose Id sorts
 * later.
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
    public sealed class UpdateFour : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Loads the resources embedded under this class's full name. The Target getter reads the
        /// serialized model from them, and GetString returns null if that key is absent.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateFour));
        
        string IMigrationMetadata.Id
        {
            get { return "201605040719149_UpdateFour"; }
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
            AddColumn("dbo.MultiMethodCalibrationData", "ActualBufferStandardValue", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "BodValue", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "TemperatureCorrectionFactor", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "UsedCellConstant", c => c.String());
        }
        
        public override void Down()
        {
            // The drops run in the reverse order of the adds in Up, so both tables return to their
            // earlier set of columns. Any values stored in these columns are lost.
            DropColumn("dbo.MultiMethodMeasurementData", "UsedCellConstant");
            DropColumn("dbo.MultiMethodMeasurementData", "TemperatureCorrectionFactor");
            DropColumn("dbo.MultiMethodMeasurementData", "BodValue");
            DropColumn("dbo.MultiMethodCalibrationData", "ActualBufferStandardValue");
        }
    }
}

namespace EasyDirect.Framework.PH.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    
    [ExcludeFromCodeCoverage]
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreate));
        
        string IMigrationMetadata.Id
        {
            get { return "201602100549584_InitialCreate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Down()
        {
            DropIndex("dbo.MultiMethodCalibrationData", "Index_InstrumentId");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementDateTime");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementType");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementMode");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_InstrumentId");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementDateTime");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementType");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementMode");
            DropIndex("dbo.CalibrationInstrumentData", "Index_InstrumentId");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementDateTime");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementType");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementMode");
            DropIndex("dbo.MeasurementInstrumentData", "Index_InstrumentId");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementDateTime");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementType");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementMode");
            DropTable("dbo.MultiMethodCalibrationData");
            DropTable("dbo.MultiMethodMeasurementData");
            DropTable("dbo.CalibrationInstrumentData");
            DropTable("dbo.MeasurementInstrumentData");
        }
    }
}

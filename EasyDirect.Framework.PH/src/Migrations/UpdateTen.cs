using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace EasyDirect.Framework.PH.Migrations
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class UpdateTen : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateTen));

        string IMigrationMetadata.Id
        {
            get { return "202104191134338_UpdateTen"; }
        }

        string IMigrationMetadata.Source => null;

        string IMigrationMetadata.Target => Resources.GetString("Target");

        public override void Up()
        {
            this.AddColumn("dbo.CalibrationInstrumentData", "InstrumentType", c => c.String());
            this.AddColumn("dbo.MultiMethodCalibrationData", "InstrumentType", c => c.String());
            this.AddColumn("dbo.MeasurementInstrumentData", "InstrumentType", c => c.String());
            this.AddColumn("dbo.MultiMethodMeasurementData", "InstrumentType", c => c.String());
        }

        public override void Down()
        {
            this.DropColumn("dbo.MultiMethodMeasurementData", "InstrumentType");
            this.DropColumn("dbo.MeasurementInstrumentData", "InstrumentType");
            this.DropColumn("dbo.MultiMethodCalibrationData", "InstrumentType");
            this.DropColumn("dbo.CalibrationInstrumentData", "InstrumentType");
        }
    }
}

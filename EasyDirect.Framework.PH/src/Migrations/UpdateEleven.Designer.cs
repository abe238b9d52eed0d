using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
namespace EasyDirect.Framework.PH.Migrations {
    /// <summary>
    /// 更新第十一步
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class UpdateEleven : DbMigration, IMigrationMetadata {
        public override void Up() {
            CreateTable(
                "dbo.VerificationInstrumentData",
                c => new
                    {
                        Id = c.Guid(nullable: false, identity: true),
                        InstrumentDataId = c.Int(nullable: false),
                        InstrumentId = c.Int(nullable: false),
                        MeasurementReportId = c.Guid(nullable: false),
                        MeasurementDateTime = c.DateTime(nullable: false, precision: 0),
                        MeasurementType = c.String(),
                        MeasurementMode = c.String(),
                        SampleId = c.String(),
                        Stage = c.String(),
                        Result1 = c.String(),
                        Result2 = c.String(),
                        Diff = c.String(),
                        AllowableError = c.String(),
                        Conclusion = c.String(),
                        UsedCellConstant = c.String(),
                        Offset = c.String(),
                        StandardBuffer1 = c.String(),
                        StandardBuffer2 = c.String(),
                        StandardBufferSolution = c.String(),
                        LoadPointPosition = c.String(),
                        Electrode = c.String(),
                        VerificationMethod = c.String(),
                        VerificationStandard = c.String(),
                        AnalyticalMethod = c.String(),
                        ContaminationLevel = c.String(),
                        Department = c.String(),
                        Operator = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.InstrumentDataId)
                .Index(t => t.MeasurementMode, name: "Index_MeasurementMode")
                .Index(t => t.MeasurementType, name: "Index_MeasurementType")
                .Index(t => t.MeasurementDateTime, name: "Index_MeasurementDateTime")
                .Index(t => t.InstrumentId, name: "Index_InstrumentId");
            
            AddColumn("dbo.AutoExportStatusDatas", "LastStatusUpdatedTime", c => c.DateTime(precision: 0));
            AddColumn("dbo.CalibrationInstrumentData", "Status", c => c.String());
            AddColumn("dbo.CalibrationInstrumentData", "MethodId", c => c.String());
            AddColumn("dbo.CalibrationInstrumentData", "ActualBufferStandardValue", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "Status", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "MethodId", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "IntervalTime", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "IntervalIndex", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "UsedCellConstant", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "SampleComment", c => c.String());
            AddColumn("dbo.MeasurementInstrumentData", "TemperatureCorrectionFactor", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "IntervalIndex", c => c.String());
        }
        
        public override void Down() {
            DropIndex("dbo.VerificationInstrumentData", "Index_InstrumentId");
            DropIndex("dbo.VerificationInstrumentData", "Index_MeasurementDateTime");
            DropIndex("dbo.VerificationInstrumentData", "Index_MeasurementType");
            DropIndex("dbo.VerificationInstrumentData", "Index_MeasurementMode");
            DropColumn("dbo.MultiMethodMeasurementData", "IntervalIndex");
            DropColumn("dbo.MeasurementInstrumentData", "TemperatureCorrectionFactor");
            DropColumn("dbo.MeasurementInstrumentData", "SampleComment");
            DropColumn("dbo.MeasurementInstrumentData", "UsedCellConstant");
            DropColumn("dbo.MeasurementInstrumentData", "IntervalIndex");
            DropColumn("dbo.MeasurementInstrumentData", "IntervalTime");
            DropColumn("dbo.MeasurementInstrumentData", "MethodId");
            DropColumn("dbo.MeasurementInstrumentData", "Status");
            DropColumn("dbo.CalibrationInstrumentData", "ActualBufferStandardValue");
            DropColumn("dbo.CalibrationInstrumentData", "MethodId");
            DropColumn("dbo.CalibrationInstrumentData", "Status");
            DropColumn("dbo.AutoExportStatusDatas", "LastStatusUpdatedTime");
            DropTable("dbo.VerificationInstrumentData");
        }
        
        string IMigrationMetadata.Id {
            get { return "202104231043525_UpdateEleven"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEleven));
    }
}

namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.MeasurementInstrumentData",
                c => new
                    {
                        InstrumentDataId = c.Guid(nullable: false),
                        AverageWindow = c.Int(nullable: false),
                        PeakFindingAlgorithmType = c.Int(nullable: false),
                        AnalyteId = c.Guid(nullable: false),
                        MeasurementDateTime = c.DateTime(nullable: false),
                        Adjusted = c.String(),
                        Area = c.String(),
                        FittedFwhm = c.String(),
                        FittedHeight = c.String(),
                        FittedPosition = c.String(),
                        FittedShapeModel = c.String(),
                        Height = c.String(),
                        Position = c.String(),
                        PredictedValue = c.String(),
                        PredictedValue212 = c.String(),
                        PredictedValue228 = c.String(),
                        PredictedValue80 = c.String(),
                        PredictedValueLLD = c.String(),
                        MeasurementAnalyteId = c.Guid(nullable: false),
                        MeasurementDate = c.DateTime(nullable: false),
                        BackgroundPredictedValue = c.String(),
                        NormalizedBackground_BkgSubCounts = c.String(),
                        NormalizedBackground_BkgUncertaintyAbsolute = c.String(),
                        NormalizedBackground_BkgUncertaintyPercent = c.String(),
                        SampleWeightValue = c.String(),
                        SampleWeightUncertaintyAbsolute = c.String(),
                        SampleWeightUncertaintyPercent = c.String(),
                        ScaleFactor = c.String(),
                        UncertaintyAbsolute = c.String(),
                        UncertaintyPercent = c.String(),
                        MeasurementMode = c.Int(nullable: false),
                        MeasurementType = c.Int(nullable: false),
                        InstrumentId = c.Guid(nullable: false),
                        InstrumentDateTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.InstrumentDataId)
                .Index(t => t.MeasurementMode, name: "Index_MeasurementMode")
                .Index(t => t.MeasurementType, name: "Index_MeasurementType")
                .Index(t => t.MeasurementDateTime, name: "Index_MeasurementDateTime")
                .Index(t => t.InstrumentId, name: "Index_InstrumentId");
            
            CreateTable(
                "dbo.CalibrationInstrumentData",
                c => new
                    {
                        InstrumentDataId = c.Guid(nullable: false),
                        AverageWindow = c.Int(nullable: false),
                        PeakFindingAlgorithmType = c.Int(nullable: false),
                        AnalyteId = c.Guid(nullable: false),
                        MeasurementDateTime = c.DateTime(nullable: false),
                        Adjusted = c.String(),
                        Area = c.String(),
                        FittedFwhm = c.String(),
                        FittedHeight = c.String(),
                        FittedPosition = c.String(),
                        FittedShapeModel = c.String(),
                        Height = c.String(),
                        Position = c.String(),
                        PredictedValue = c.String(),
                        PredictedValue212 = c.String(),
                        PredictedValue228 = c.String(),
                        PredictedValue80 = c.String(),
                        PredictedValueLLD = c.String(),
                        MeasurementAnalyteId = c.Guid(nullable: false),
                        MeasurementDate = c.DateTime(nullable: false),
                        BackgroundPredictedValue = c.String(),
                        NormalizedBackground_BkgSubCounts = c.String(),
                        NormalizedBackground_BkgUncertaintyAbsolute = c.String(),
                        NormalizedBackground_BkgUncertaintyPercent = c.String(),
                        SampleWeightValue = c.String(),
                        SampleWeightUncertaintyAbsolute = c.String(),
                        SampleWeightUncertaintyPercent = c.String(),
                        ScaleFactor = c.String(),
                        UncertaintyAbsolute = c.String(),
                        UncertaintyPercent = c.String(),
                        MeasurementMode = c.Int(nullable: false),
                        MeasurementType = c.Int(nullable: false),
                        InstrumentId = c.Guid(nullable: false),
                        InstrumentDateTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.InstrumentDataId)
                .Index(t => t.MeasurementMode, name: "Index_MeasurementMode")
                .Index(t => t.MeasurementType, name: "Index_MeasurementType")
                .Index(t => t.MeasurementDateTime, name: "Index_MeasurementDateTime")
                .Index(t => t.InstrumentId, name: "Index_InstrumentId");
            
            CreateTable(
                "dbo.MultiMethodMeasurementData",
                c => new
                    {
                        InstrumentDataId = c.Guid(nullable: false),
                        AverageWindow = c.Int(nullable: false),
                        PeakFindingAlgorithmType = c.Int(nullable: false),
                        AnalyteId = c.Guid(nullable: false),
                        MeasurementDateTime = c.DateTime(nullable: false),
                        Adjusted = c.String(),
                        Area = c.String(),
                        FittedFwhm = c.String(),
                        FittedHeight = c.String(),
                        FittedPosition = c.String(),
                        FittedShapeModel = c.String(),
                        Height = c.String(),
                        Position = c.String(),
                        PredictedValue = c.String(),
                        PredictedValue212 = c.String(),
                        PredictedValue228 = c.String(),
                        PredictedValue80 = c.String(),
                        PredictedValueLLD = c.String(),
                        MeasurementAnalyteId = c.Guid(nullable: false),
                        MeasurementDate = c.DateTime(nullable: false),
                        BackgroundPredictedValue = c.String(),
                        NormalizedBackground_BkgSubCounts = c.String(),
                        NormalizedBackground_BkgUncertaintyAbsolute = c.String(),
                        NormalizedBackground_BkgUncertaintyPercent = c.String(),
                        SampleWeightValue = c.String(),
                        SampleWeightUncertaintyAbsolute = c.String(),
                        SampleWeightUncertaintyPercent = c.String(),
                        ScaleFactor = c.String(),
                        UncertaintyAbsolute = c.String(),
                        UncertaintyPercent = c.String(),
                        MeasurementMode = c.Int(nullable: false),
                        MeasurementType = c.Int(nullable: false),
                        InstrumentId = c.Guid(nullable: false),
                        InstrumentDateTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.InstrumentDataId)
                .Index(t => t.MeasurementMode, name: "Index_MeasurementMode")
                .Index(t => t.MeasurementType, name: "Index_MeasurementType")
                .Index(t => t.MeasurementDateTime, name: "Index_MeasurementDateTime")
                .Index(t => t.InstrumentId, name: "Index_InstrumentId");
            
            CreateTable(
                "dbo.MultiMethodCalibrationData",
                c => new
                    {
                        InstrumentDataId = c.Guid(nullable: false),
                        AverageWindow = c.Int(nullable: false),
                        PeakFindingAlgorithmType = c.Int(nullable: false),
                        AnalyteId = c.Guid(nullable: false),
                        MeasurementDateTime = c.DateTime(nullable: false),
                        Adjusted = c.String(),
                        Area = c.String(),
                        FittedFwhm = c.String(),
                        FittedHeight = c.String(),
                        FittedPosition = c.String(),
                        FittedShapeModel = c.String(),
                        Height = c.String(),
                        Position = c.String(),
                        PredictedValue = c.String(),
                        PredictedValue212 = c.String(),
                        PredictedValue228 = c.String(),
                        PredictedValue80 = c.String(),
                        PredictedValueLLD = c.String(),
                        MeasurementAnalyteId = c.Guid(nullable: false),
                        MeasurementDate = c.DateTime(nullable: false),
                        BackgroundPredictedValue = c.String(),
                        NormalizedBackground_BkgSubCounts = c.String(),
                        NormalizedBackground_BkgUncertaintyAbsolute = c.String(),
                        NormalizedBackground_BkgUncertaintyPercent = c.String(),
                        SampleWeightValue = c.String(),
                        SampleWeightUncertaintyAbsolute = c.String(),
                        SampleWeightUncertaintyPercent = c.String(),
                        ScaleFactor = c.String(),
                        UncertaintyAbsolute = c.String(),
                        UncertaintyPercent = c.String(),
                        MeasurementMode = c.Int(nullable: false),
                        MeasurementType = c.Int(nullable: false),
                        InstrumentId = c.Guid(nullable: false),
                        InstrumentDateTime = c.DateTime(nullable: false),
                        Calculation1 = c.String(),
                        Calculation2 = c.String(),
                        Calculation3 = c.String(),
                        Calculation4 = c.String(),
                        Calculation5 = c.String(),
                    })
                .PrimaryKey(t => t.InstrumentDataId)
                .Index(t => t.MeasurementMode, name: "Index_MeasurementMode")
                .Index(t => t.MeasurementType, name: "Index_MeasurementType")
                .Index(t => t.MeasurementDateTime, name: "Index_MeasurementDateTime")
                .Index(t => t.InstrumentId, name: "Index_InstrumentId");
            
        }
        
        public override void Down()
        {
            DropIndex("dbo.MeasurementInstrumentData", "Index_InstrumentId");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementDateTime");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementType");
            DropIndex("dbo.MeasurementInstrumentData", "Index_MeasurementMode");
            DropIndex("dbo.CalibrationInstrumentData", "Index_InstrumentId");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementDateTime");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementType");
            DropIndex("dbo.CalibrationInstrumentData", "Index_MeasurementMode");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_InstrumentId");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementDateTime");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementType");
            DropIndex("dbo.MultiMethodMeasurementData", "Index_MeasurementMode");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_InstrumentId");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementDateTime");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementType");
            DropIndex("dbo.MultiMethodCalibrationData", "Index_MeasurementMode");
            DropTable("dbo.MeasurementInstrumentData");
            DropTable("dbo.CalibrationInstrumentData");
            DropTable("dbo.MultiMethodMeasurementData");
            DropTable("dbo.MultiMethodCalibrationData");
        }
    }
}

/*
 * Applies one schema step: Up creates two tables for export settings and export status records and
 * adds limit columns to two existing measurement tables, and Down removes exactly those tables and
 * columns in reverse order. The migration's identity and target model come from the designer part
 * of this partial class.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage]
    public partial class UpdateNine : DbMigration
    {
        public override void Up()
        {
            // The database assigns AutoExportId on insert because it is an identity column.
            // BackupUpdateDate is the only nullable date in this table, and both directory strings
            // are non-Unicode.
            CreateTable(
                "dbo.AutoExportConfigurations",
                c => new
                    {
                        AutoExportId = c.Int(nullable: false, identity: true),
                        EntityId = c.Guid(nullable: false),
                        Enable = c.Boolean(nullable: false),
                        AutoExportType = c.Int(nullable: false),
                        InsertType = c.Int(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        BackupUpdateDate = c.DateTime(),
                        CreatedBy = c.Int(nullable: false),
                        ExportDirectory = c.String(unicode: false),
                        BackupDirectory = c.String(unicode: false),
                    })
                .PrimaryKey(t => t.AutoExportId);
            
            // No foreign key is declared, so at the database level nothing ties a status row to a
            // configuration row.
            CreateTable(
                "dbo.AutoExportStatusDatas",
                c => new
                    {
                        AutoExportStatusId = c.Int(nullable: false, identity: true),
                        AutoExportId = c.Guid(nullable: false),
                        ObjectCount = c.Int(nullable: false),
                        CreationDate = c.DateTime(),
                        AutoExportDirectory = c.String(unicode: false),
                    })
                .PrimaryKey(t => t.AutoExportStatusId);
            
            // The three limit values are stored as nullable non-Unicode strings, not as numbers.
            AddColumn("dbo.MeasurementInstrumentData", "UpperLimit", c => c.String(unicode: false));
            AddColumn("dbo.MeasurementInstrumentData", "LowerLimit", c => c.String(unicode: false));
            AddColumn("dbo.MeasurementInstrumentData", "ResultLimit", c => c.String(unicode: false));
            // These flags are non-nullable, so existing rows must get a value when each column is
            // added.
            AddColumn("dbo.MeasurementInstrumentData", "IsUpperLimitEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.MeasurementInstrumentData", "IsLowerLimitEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.MultiMethodMeasurementData", "IsUpperLimitEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.MultiMethodMeasurementData", "IsLowerLimitEnabled", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Undoes Up step by step in reverse order, so any data held in these columns and tables is
        /// lost on rollback.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "IsLowerLimitEnabled");
            DropColumn("dbo.MultiMethodMeasurementData", "IsUpperLimitEnabled");
            DropColumn("dbo.MeasurementInstrumentData", "IsLowerLimitEnabled");
            DropColumn("dbo.MeasurementInstrumentData", "IsUpperLimitEnabled");
            DropColumn("dbo.MeasurementInstrumentData", "ResultLimit");
            DropColumn("dbo.MeasurementInstrumentData", "LowerLimit");
            DropColumn("dbo.MeasurementInstrumentData", "UpperLimit");
            DropTable("dbo.AutoExportStatusDatas");
            DropTable("dbo.AutoExportConfigurations");
        }
    }
}

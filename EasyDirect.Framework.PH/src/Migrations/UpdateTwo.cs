/*
 * Entity Framework migration that adds a nullable string OffsetForRelmV column to both the
 * instrument and measurement tables.
 */
namespace EasyDirect.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class UpdateTwo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MeasurementInstrumentData", "OffsetForRelmV", c => c.String());
            AddColumn("dbo.MultiMethodMeasurementData", "OffsetForRelmV", c => c.String());
        }
        
        /// <summary>
        /// Drops both columns in reverse order of Up, losing any offsets stored there.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.MultiMethodMeasurementData", "OffsetForRelmV");
            DropColumn("dbo.MeasurementInstrumentData", "OffsetForRelmV");
        }
    }
}

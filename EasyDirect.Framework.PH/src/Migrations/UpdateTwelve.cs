/*
 * Schema migration that adds nullable VerificationCriteria and VerificationCriteriaUnit text
 * columns to the verification instrument-data table.
 */
namespace EasyDirect.Framework.PH.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Diagnostics.CodeAnalysis;
    
    [ExcludeFromCodeCoverage]
    public sealed partial class UpdateTwelve : DbMigration {
        public override void Up() {
            AddColumn("dbo.VerificationInstrumentData", "VerificationCriteria", c => c.String());
            AddColumn("dbo.VerificationInstrumentData", "VerificationCriteriaUnit", c => c.String());
        }
        
        public override void Down() {
            // Drops the unit column first, reversing the order in which Up added the two columns.
            DropColumn("dbo.VerificationInstrumentData", "VerificationCriteriaUnit");
            DropColumn("dbo.VerificationInstrumentData", "VerificationCriteria");
        }
    }
}

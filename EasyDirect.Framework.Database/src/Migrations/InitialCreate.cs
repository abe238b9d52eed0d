/*
 * Defines the first schema step of an Entity Framework 6 code-first database: Up creates three
 * tables keyed by an instrument Guid, and Down removes them. InstrumentConfigurations uses its
 * InstrumentId as both primary key and foreign key into ConnectionSettings and InstrumentDetails,
 * so a configuration row needs matching rows with the same Guid in both tables. The other part of
 * this partial class supplies the migration id and target model from resources.
 */
namespace EasyDirect.Framework.Database.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.InstrumentConfigurations",
                c => new
                    {
                        InstrumentId = c.Guid(nullable: false),
                        DateLastModified = c.DateTime(nullable: false),
                        MessageCounter = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.InstrumentId)
                .ForeignKey("dbo.ConnectionSettings", t => t.InstrumentId)
                .ForeignKey("dbo.InstrumentDetails", t => t.InstrumentId)
                .Index(t => t.InstrumentId);
            
            // ActualConnectionSettings_InstrumentId is a nullable self-reference to another
            // ConnectionSettings row, so null means no linked row; it gets an index, while most
            // text columns stay unbounded except BeginString at 15 characters and the required
            // RouterAddress at 128.
            CreateTable(
                "dbo.ConnectionSettings",
                c => new
                    {
                        InstrumentId = c.Guid(nullable: false),
                        ServerPort = c.Int(nullable: false),
                        ApplicationPort = c.Int(nullable: false),
                        HeartbeatInterval = c.Int(nullable: false),
                        ResendInterval = c.Int(nullable: false),
                        ResendTimeout = c.Int(nullable: false),
                        SenderCompID = c.String(),
                        BeginString = c.String(maxLength: 15),
                        TargetCompID = c.String(),
                        SenderSubID = c.String(),
                        TargetSubID = c.String(),
                        ConnectionTimeout = c.Int(),
                        LogonTimeout = c.Int(),
                        LogoutTimeout = c.Int(),
                        BusinessID = c.Int(),
                        SenderLocationID = c.Int(),
                        InstrumentType = c.Int(),
                        ProductType = c.Int(),
                        RouterAddress = c.String(nullable: false, maxLength: 128),
                        ActualConnectionSettings_InstrumentId = c.Guid(),
                    })
                .PrimaryKey(t => t.InstrumentId)
                .ForeignKey("dbo.ConnectionSettings", t => t.ActualConnectionSettings_InstrumentId)
                .Index(t => t.ActualConnectionSettings_InstrumentId);
            
            // InstrumentDetails has no foreign keys of its own; its Index field is an ordinary
            // non-null int column, not a database index.
            CreateTable(
                "dbo.InstrumentDetails",
                c => new
                    {
                        InstrumentId = c.Guid(nullable: false),
                        Index = c.Int(nullable: false),
                        Description = c.String(),
                        IsinCode = c.String(),
                        RicCode = c.String(),
                        BloombergCode = c.String(),
                        CfiCode = c.String(),
                    })
                .PrimaryKey(t => t.InstrumentId);
        }
        
        /// <summary>
        /// Reverses Up, so running it after Up leaves none of the three tables.
        /// </summary>
        public override void Down()
        {
            // Every foreign key is dropped before any table, because SQL Server refuses to drop a
            // table that a remaining constraint still references, including the self-reference on
            // ConnectionSettings.
            DropForeignKey("dbo.InstrumentConfigurations", "InstrumentId", "dbo.InstrumentDetails");
            DropForeignKey("dbo.InstrumentConfigurations", "InstrumentId", "dbo.ConnectionSettings");
            DropForeignKey("dbo.ConnectionSettings", "ActualConnectionSettings_InstrumentId", "dbo.ConnectionSettings");
            DropIndex("dbo.ConnectionSettings", new[] { "ActualConnectionSettings_InstrumentId" });
            DropIndex("dbo.InstrumentConfigurations", new[] { "InstrumentId" });
            DropTable("dbo.InstrumentDetails");
            DropTable("dbo.ConnectionSettings");
            DropTable("dbo.InstrumentConfigurations");
        }
    }
}

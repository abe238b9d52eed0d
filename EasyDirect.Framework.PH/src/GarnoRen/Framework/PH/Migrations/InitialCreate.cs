/*
 * Moves the database schema forward and back for one migration step, keyed by the id and target
 * model that the other part of this partial class supplies. Up creates three tables for capacity
 * limits, dialor groups and dialor history, adds twenty-four settings columns to the existing
 * Dialors table, and then creates two case process tables. Down undoes the same steps in reverse
 * order. No foreign keys or indexes are declared, so the database does not check that any of the
 * Guid id columns point at a row.
 */
namespace GarnoRen.Framework.PH.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Runs the schema steps in the order they are written. Dialors is only altered here, not
        /// created, so that table must already exist before Up runs or the first AddColumn fails.
        /// </summary>
        public override void Up()
        {
            // Each row is keyed by its own ID and holds a concurrent call limit for the span from
            // IntervalStart to IntervalEnd. DialorID is a required Guid with no constraint, so any
            // value is accepted. The ApplyBy audit columns are nullable varchar(255), and longer
            // text fails on insert.
            CreateTable(
                "dbo.CapacityLimits",
                c => new
                    {
                        ID = c.Guid(nullable: false),
                        IntervalStart = c.Int(nullable: false),
                        IntervalEnd = c.Int(nullable: false),
                        ConcurrentCallsLimit = c.Int(nullable: false),
                        DialorID = c.Guid(nullable: false),
                        ApplyDateTime = c.DateTime(nullable: false),
                        ApplyByAccountName = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountDisplayName = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountPhoneNumber = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountEmail = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountOrganization = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountLocation = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountLineManager = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountDepartment = c.String(maxLength: 255, unicode: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Only Name, the priority, the two limits, the redial count, DefaultPredictiveMode and
            // ApplyDateTime must be set. Every other default setting is nullable, so a group can
            // leave it empty. The columns mapped to the text store type have no length limit.
            // VoicemailMessage is capped at 500 characters and the audit fields at 255.
            CreateTable(
                "dbo.DialorGroups",
                c => new
                    {
                        ID = c.Guid(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255, unicode: false),
                        DialorGroupPriority = c.Int(nullable: false),
                        ConcurrentCallsLimit = c.Int(nullable: false),
                        ConcurrentRedialorsLimit = c.Int(nullable: false),
                        RedialAttempts = c.Int(nullable: false),
                        DefaultDNCList_ID = c.Guid(),
                        DefaultCleanseList_ID = c.Guid(),
                        DefaultDoNotMailList_ID = c.Guid(),
                        DefaultOverrideDNCList_ID = c.Guid(),
                        DefaultOverrideCleanseList_ID = c.Guid(),
                        DefaultOverrideDoNotMailList_ID = c.Guid(),
                        DefaultSkipDNC = c.Boolean(),
                        DefaultSkipDNCAttempts = c.Int(),
                        DefaultLiveConferenceMode = c.Boolean(),
                        DefaultAgentTransferMode = c.Boolean(),
                        DefaultPredictiveMode = c.Boolean(nullable: false),
                        DefaultScript_ID = c.Guid(),
                        DefaultDialMode = c.Int(),
                        OverflowStatus = c.Int(),
                        RecordStatus = c.String(maxLength: 255, unicode: false),
                        RedialStatus = c.String(maxLength: 255, unicode: false),
                        OverflowStatus_ID = c.Guid(),
                        AgentScreenStyle = c.Int(),
                        VoicemailMessage = c.String(maxLength: 500, unicode: false),
                        ValidResultCodes = c.String(unicode: false, storeType: "text"),
                        ConnectAgentResultCode = c.String(unicode: false, storeType: "text"),
                        ConnectAgentCallingNumberDisplayed = c.String(unicode: false, storeType: "text"),
                        ConnectAgentCallingNumberTimeout = c.Int(),
                        CallWaitMessageID = c.Guid(),
                        ApplyDateTime = c.DateTime(nullable: false),
                        ApplyByAccountName = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountDisplayName = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountPhoneNumber = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountEmail = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountOrganization = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountLocation = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountLineManager = c.String(maxLength: 255, unicode: false),
                        ApplyByAccountDepartment = c.String(maxLength: 255, unicode: false),
                        RedialInterval = c.Int(),
                        WrapUpSecondsCustomerDriven = c.Int(),
                        WrapUpSecondsAgentDriven = c.Int(),
                        WrapupMode = c.Int(),
                        MaximumCallDuration = c.Int(),
                        RetryCallOnTimeout = c.Boolean(),
                        RetryCallOnTimeoutResultCode = c.String(unicode: false, storeType: "text"),
                        RetryCallOnXfrReject = c.Boolean(),
                        RetryCallOnXfrRejectResultCode = c.String(unicode: false, storeType: "text"),
                    })
                .PrimaryKey(t => t.ID);
            
            // Carries a full set of dialor settings per row, keyed by ID. Guid_ID and GroupID are
            // also required. Unlike DialorGroups, OverflowStatus and RedialInterval are not
            // nullable here, so each insert must supply them. The ApplyBy audit fields use the
            // text type, so a value longer than 255 characters fits here but would not fit the
            // same field in DialorGroups or CapacityLimits.
            CreateTable(
                "dbo.DialorHistories",
                c => new
                    {
                        ID = c.Guid(nullable: false),
                        Guid_ID = c.Guid(nullable: false),
                        GroupID = c.Guid(nullable: false),
                        DependOn = c.String(unicode: false, storeType: "text"),
                        DefaultDialMode = c.Int(nullable: false),
                        ValidResultCodes = c.String(unicode: false, storeType: "text"),
                        Priority = c.Int(nullable: false),
                        TimeSlot = c.String(unicode: false, storeType: "text"),
                        Weight = c.Int(nullable: false),
                        ConcurrentCallsLimit = c.Int(nullable: false),
                        ConcurrentRedialorsLimit = c.Int(nullable: false),
                        RedialAttempts = c.Int(nullable: false),
                        RedialInterval = c.Int(nullable: false),
                        DefaultDNCList_ID = c.Guid(),
                        DefaultCleanseList_ID = c.Guid(),
                        DefaultDoNotMailList_ID = c.Guid(),
                        DefaultOverrideDNCList_ID = c.Guid(),
                        DefaultOverrideCleanseList_ID = c.Guid(),
                        DefaultOverrideDoNotMailList_ID = c.Guid(),
                        DefaultSkipDNC = c.Boolean(),
                        DefaultSkipDNCAttempts = c.Int(),
                        DefaultLiveConferenceMode = c.Boolean(),
                        DefaultTransferMode = c.Boolean(),
                        DefaultPredictiveMode = c.Boolean(nullable: false),
                        DefaultScript_ID = c.Guid(),
                        WrapUpSecondsCustomerDriven = c.Int(),
                        WrapUpSecondsAgentDriven = c.Int(),
                        WrapupMode = c.Int(),
                        OverflowStatus = c.Int(nullable: false),
                        OverflowStatus_ID = c.Guid(),
                        MaximumCallDuration = c.Int(),
                        RecordStatus = c.String(unicode: false, storeType: "text"),
                        RedialStatus = c.String(unicode: false, storeType: "text"),
                        AgentScreenStyle = c.Int(),
                        VoicemailMessage = c.String(unicode: false, storeType: "text"),
                        RetryCallOnTimeout = c.Boolean(),
                        RetryCallOnTimeoutResultCode = c.String(unicode: false, storeType: "text"),
                        RetryCallOnXfrReject = c.Boolean(),
                        RetryCallOnXfrRejectResultCode = c.String(unicode: false, storeType: "text"),
                        ConnectAgentResultCode = c.String(unicode: false, storeType: "text"),
                        ConnectAgentCallingNumberDisplayed = c.String(unicode: false, storeType: "text"),
                        ConnectAgentCallingNumberTimeout = c.Int(),
                        CallWaitMessageID = c.Guid(),
                        LastStatusCode = c.Int(),
                        LastStatusCodeName = c.String(unicode: false, storeType: "text"),
                        Description = c.String(unicode: false, storeType: "text"),
                        AdditionalData = c.String(unicode: false, storeType: "text"),
                        ApplyDateTime = c.DateTime(nullable: false),
                        ApplyByAccountName = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountDisplayName = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountPhoneNumber = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountEmail = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountOrganization = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountLocation = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountLineManager = c.String(unicode: false, storeType: "text"),
                        ApplyByAccountDepartment = c.String(unicode: false, storeType: "text"),
                    })
                .PrimaryKey(t => t.ID);
            
            // The Dialors columns below mirror the group default settings, and all of them are
            // nullable except DefaultPredictiveMode. Existing Dialors rows therefore read back
            // null for every new setting.
            AddColumn("dbo.Dialors", "DefaultDNCList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultCleanseList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultDoNotMailList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultOverrideDNCList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultOverrideCleanseList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultOverrideDoNotMailList_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultSkipDNC", c => c.Boolean());
            AddColumn("dbo.Dialors", "DefaultSkipDNCAttempts", c => c.Int());
            AddColumn("dbo.Dialors", "DefaultLiveConferenceMode", c => c.Boolean());
            AddColumn("dbo.Dialors", "DefaultAgentTransferMode", c => c.Boolean());
            // This is the only non-nullable column added to an existing table. Rows already in
            // Dialors need a value for it, so they get the boolean column default and start with
            // predictive mode off.
            AddColumn("dbo.Dialors", "DefaultPredictiveMode", c => c.Boolean(nullable: false));
            AddColumn("dbo.Dialors", "DefaultScript_ID", c => c.Guid());
            AddColumn("dbo.Dialors", "DefaultDialMode", c => c.Int());
            AddColumn("dbo.Dialors", "AgentScreenStyle", c => c.Int());
            // Result codes and displayed numbers use the unbounded non-Unicode text type rather
            // than a sized varchar, so their length is not limited by the schema.
            AddColumn("dbo.Dialors", "ConnectAgentResultCode", c => c.String(unicode: false, storeType: "text"));
            AddColumn("dbo.Dialors", "ConnectAgentCallingNumberDisplayed", c => c.String(unicode: false, storeType: "text"));
            AddColumn("dbo.Dialors", "ConnectAgentCallingNumberTimeout", c => c.Int());
            AddColumn("dbo.Dialors", "CallWaitMessageID", c => c.Guid());
            AddColumn("dbo.Dialors", "WrapupMode", c => c.Int());
            AddColumn("dbo.Dialors", "MaximumCallDuration", c => c.Int());
            AddColumn("dbo.Dialors", "RetryCallOnTimeout", c => c.Boolean());
            AddColumn("dbo.Dialors", "RetryCallOnTimeoutResultCode", c => c.String(unicode: false, storeType: "text"));
            AddColumn("dbo.Dialors", "RetryCallOnXfrReject", c => c.Boolean());
            AddColumn("dbo.Dialors", "RetryCallOnXfrRejectResultCode", c => c.String(unicode: false, storeType: "text"));

            // Keyed by a column named Guid rather than ID. Strings declared without options become
            // Unicode columns of unlimited length, unlike the varchar columns above. IsActive is
            // stored as an int, and CaseTypeGuid and CreatedByUserGuid are required but unchecked
            // Guids.
            CreateTable(
                "dbo.CaseProcessStep",
                c => new
                    {
                        Guid = c.Guid(nullable: false),
                        NoOfProcessingDays = c.Int(nullable: false),
                        IsActive = c.Int(nullable: false),
                        CaseTypeGuid = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        Deleted = c.String(),
                        IPAddress = c.String(),
                        Name = c.String(),
                        Code = c.String(),
                        CreatedByUserGuid = c.Guid(nullable: false),
                        AccountGuidString = c.String(),
                        UserGuidString = c.String(),
                        SimulationGuidString = c.String(),
                    })
                .PrimaryKey(t => t.Guid);
            
            // Has the same audit and status shape as CaseProcessStep, without the processing-day
            // count and the case type link.
            CreateTable(
                "dbo.CaseProcessType",
                c => new
                    {
                        Guid = c.Guid(nullable: false),
                        IsActive = c.Int(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        Deleted = c.String(),
                        IPAddress = c.String(),
                        Name = c.String(),
                        Code = c.String(),
                        CreatedByUserGuid = c.Guid(nullable: false),
                        AccountGuidString = c.String(),
                        UserGuidString = c.String(),
                        SimulationGuidString = c.String(),
                    })
                .PrimaryKey(t => t.Guid);
        }
        
        /// <summary>
        /// Reverses Up by running every step backwards, so the last table created is the first one
        /// dropped. Any data held in the dropped tables or columns is lost and is not restored by
        /// running Up again.
        /// </summary>
        public override void Down()
        {
            // The two case process tables were created last in Up, so they are dropped first.
            DropTable("dbo.CaseProcessType");
            DropTable("dbo.CaseProcessStep");
            // The Dialors columns are removed in the exact reverse of the order they were added.
            // Settings stored in them since Up ran are discarded, while the rest of each Dialors
            // row remains.
            DropColumn("dbo.Dialors", "RetryCallOnXfrRejectResultCode");
            DropColumn("dbo.Dialors", "RetryCallOnXfrReject");
            DropColumn("dbo.Dialors", "RetryCallOnTimeoutResultCode");
            DropColumn("dbo.Dialors", "RetryCallOnTimeout");
            DropColumn("dbo.Dialors", "MaximumCallDuration");
            DropColumn("dbo.Dialors", "WrapupMode");
            DropColumn("dbo.Dialors", "CallWaitMessageID");
            DropColumn("dbo.Dialors", "ConnectAgentCallingNumberTimeout");
            DropColumn("dbo.Dialors", "ConnectAgentCallingNumberDisplayed");
            DropColumn("dbo.Dialors", "ConnectAgentResultCode");
            DropColumn("dbo.Dialors", "AgentScreenStyle");
            DropColumn("dbo.Dialors", "DefaultDialMode");
            DropColumn("dbo.Dialors", "DefaultScript_ID");
            DropColumn("dbo.Dialors", "DefaultPredictiveMode");
            DropColumn("dbo.Dialors", "DefaultAgentTransferMode");
            DropColumn("dbo.Dialors", "DefaultLiveConferenceMode");
            DropColumn("dbo.Dialors", "DefaultSkipDNCAttempts");
            DropColumn("dbo.Dialors", "DefaultSkipDNC");
            DropColumn("dbo.Dialors", "DefaultOverrideDoNotMailList_ID");
            DropColumn("dbo.Dialors", "DefaultOverrideCleanseList_ID");
            DropColumn("dbo.Dialors", "DefaultOverrideDNCList_ID");
            DropColumn("dbo.Dialors", "DefaultDoNotMailList_ID");
            DropColumn("dbo.Dialors", "DefaultCleanseList_ID");
            DropColumn("dbo.Dialors", "DefaultDNCList_ID");
            // The three tables from the start of Up go last, with history dropped before groups
            // and groups before capacity limits. That is the reverse of their creation order.
            DropTable("dbo.DialorHistories");
            DropTable("dbo.DialorGroups");
            DropTable("dbo.CapacityLimits");
        }
    }
}

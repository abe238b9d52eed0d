namespace EasyDirect.Framework.PH.Database
{
    using System.Data.Entity;

    using EasyDirect.Framework.Common.Configuration;
    using EasyDirect.Framework.PH.Migrations;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// The database context used for segregating the instrument data
    /// </summary>
    [DbConfigurationType(typeof(SqlDatabaseConfiguration))]
    public class PhInstrumentDbContext : DbContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhInstrumentDbContext"/> class.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        public PhInstrumentDbContext(string databaseName = "EasyDirectpHDB")
            : base($"Data Source=.\\EASYDIRECT;Initial Catalog={databaseName};Integrated Security=true;MultipleActiveResultSets=True;Connection Timeout=15;")
        {
            // Related entities are not fetched on access, so queries must load whatever navigation
            // data they need explicitly.
            this.Configuration.LazyLoadingEnabled = false;

            // Entity Framework keeps one initializer per context type, so the migration
            // initializer set next replaces this one.
            Database.SetInitializer(new System.Data.Entity.CreateDatabaseIfNotExists<PhInstrumentDbContext>());

            // The true argument makes migrations run against the connection string of this
            // context, so a non-default database name is also upgraded.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<PhInstrumentDbContext, Migrations.Configuration>(true));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhInstrumentDbContext"/> class.
        /// </summary>
        public PhInstrumentDbContext()
            : this("EasyDirectpHDB")
        {
        }

        /// <summary>
        /// Gets or sets the instrument data.
        /// </summary>
        /// <value>
        /// The instrument data.
        /// </value>
        public virtual DbSet<PhBaseInstrumentData> PhInstrumentDatas { get; set; }

        /// <summary>
        /// Gets or sets the auto export configurations.
        /// </summary>
        /// <value>
        /// The auto export configurations.
        /// </value>
        public virtual DbSet<AutoExportConfiguration> AutoExportConfigurations { get; set; }

        /// <summary>
        /// Gets or sets the auto export status datas.
        /// </summary>
        /// <value>
        /// The auto export status datas.
        /// </value>
        public virtual DbSet<AutoExportStatusData> AutoExportStatusDatas { get; set; }

        /// <summary>
        /// Override this method to further configure the model that was discovered by convention from the entity types
        /// exposed in <see cref="T:System.Data.Entity.DbSet`1"/> properties on your derived context. The resulting model may be cached
        /// and re-used for subsequent instances of your derived context.
        /// </summary>
        /// <remarks>
        /// Typically, you will not have to override this method. If you do override it, then always call the base implementation.
        /// </remarks>
        /// <param name="modelBuilder">The builder that defines the model for the context being created.</param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Each concrete record type gets its own table holding the inherited columns too, so a
            // query over the base set unions these tables.
            modelBuilder.Entity<MeasurementInstrumentData>()
                .Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("MeasurementInstrumentData");
                });

            modelBuilder.Entity<CalibrationInstrumentData>()
                .Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("CalibrationInstrumentData");
                });

            modelBuilder.Entity<VerificationInstrumentData>()
                .Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("VerificationInstrumentData");
                });

            // The multi-method types follow the same one-table-per-concrete-type rule; a new
            // derived record type needs a mapping like these.
            modelBuilder.Entity<MultiMethodMeasurementData>()
                .Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("MultiMethodMeasurementData");
                });

            modelBuilder.Entity<MultiMethodCalibrationData>()
                .Map(m =>
                {
                    m.MapInheritedProperties();
                    m.ToTable("MultiMethodCalibrationData");
                });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Reflection;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Database
{
    /// <summary>
    /// Data access for automatic export settings and per-instrument export status records. Every
    /// public operation opens its own context, except when running under the injected context.
    /// </summary>
    public class AutoExportDao : IAutoExportDao, IDisposable
    {
        private readonly PhInstrumentDbContext databaseTestContext;

        private bool disposed;

        private static readonly object DBLockObject = new object();

        /// <summary>
        /// Gets the database context which holds the all data related entities
        /// </summary>
        public PhInstrumentDbContext DatabaseContext =>
            Assembly.GetEntryAssembly() == null
                ? databaseTestContext
                : new PhInstrumentDbContext();

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExportDao"/> class.
        /// </summary>
        public AutoExportDao()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExportDao"/> class
        /// with the given database context
        /// </summary>
        /// <param name="databaseContext">The database context</param>
        internal AutoExportDao(PhInstrumentDbContext databaseContext)
        {
            // These checks run only on the injected path. The default constructor leaves the field
            // null and relies on DatabaseContext creating a fresh context.
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext != null, "databaseContext is null");
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext.AutoExportConfigurations != null, "databaseContext.AutoExportConfigurations is null");
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext.Database != null, "databaseContext.Database is null");
            this.databaseTestContext = databaseContext;
        }

        /// <summary>
        /// This method will find the Auto Export Configuration based on instrument Id.
        /// </summary>
        /// <param name="instrumentId">Id of the instrument</param>
        /// <returns>The AutoExportConfiguration configuration.</returns>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public AutoExportConfiguration GetAutoExportConfiguration(Guid instrumentId)
        {
            // The exception is built inside a catch and thrown after the try. This way a single
            // place logs it before rethrowing, wrapped with the original as its inner exception.
            EasyDirectException exception = null;
            AutoExportConfiguration autoExportConfiguration = null;

            try
            {
                lock (DBLockObject)
                {
                    var context = this.DatabaseContext;
                    using (context != databaseTestContext ? context : null)
                    {
                        // The rows are read without change tracking. An object returned from here
                        // is detached, so edits to it are only stored by passing it back to
                        // SaveAutoExportConfiguration.
                        var queries = context.AutoExportConfigurations.AsNoTracking();
                        autoExportConfiguration =
                            queries.FirstOrDefault(config => config.InstrumentId == instrumentId);
                        if (autoExportConfiguration == null)
                        {
                            // Fallback: when the instrument has no row of its own, the row keyed
                            // by Guid.Empty serves as the default setting. The result is null only
                            // when neither row exists.
                            autoExportConfiguration =
                                queries.FirstOrDefault(config => config.InstrumentId == Guid.Empty);
                        }
                    }
                }
            }

            catch (ObjectDisposedException disposexception)
            {
                exception =
                    new EasyDirectException(
                        "The context or connection have been disposed.",
                        disposexception);
            }
            catch (InvalidOperationException invalidexception)
            {
                exception =
                    new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        invalidexception);
            }

            // Only ObjectDisposedException and InvalidOperationException are wrapped and logged
            // here. Other exceptions pass through unlogged and unwrapped.
            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return autoExportConfiguration;
        }

        /// <summary>
        /// This methods adds or updates the Auto Export Configuration.
        /// </summary>
        /// <param name="autoExportConfiguration">Auto Export Configuration details.</param>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.Data.Entity.Infrastructure.DbUpdateException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.Data.Entity.Validation.DbEntityValidationException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.NotSupportedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public void SaveAutoExportConfiguration(AutoExportConfiguration autoExportConfiguration)
        {
            EasyDirectException exception = null;
            // Each operation holds the one static lock for the whole read or write. This
            // serialises database access across every instance of this class in the process.
            lock (DBLockObject)
            {
                var context = this.DatabaseContext;
                using (context != databaseTestContext ? context : null)
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        try
                        {
                            // AddOrUpdate matches on the entity key. It inserts when no row with
                            // that key exists and overwrites the stored row when one does, so
                            // saving the same object twice leaves one row.
                            context.AutoExportConfigurations.AddOrUpdate(autoExportConfiguration);
                            context.SaveChanges();
                            // The commit comes only after SaveChanges succeeds. If SaveChanges
                            // throws, nothing is committed and the catch blocks below decide the
                            // outcome.
                            transaction.Commit();
                        }
                        catch (DbUpdateException updateexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "A database command did not affect the expected number of rows.",
                                    updateexception);
                        }
                        catch (global::System.Data.Entity.Validation.DbEntityValidationException validationexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "The save was aborted because validation of entity property values failed.",
                                    validationexception);
                        }
                        catch (NotSupportedException notSupportException)
                        {
                            exception =
                                new EasyDirectException(
                                    "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                    notSupportException);
                        }
                        catch (ObjectDisposedException disposexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "The context or connection have been disposed.",
                                    disposexception);
                        }
                        catch (InvalidOperationException invalidexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                    invalidexception);
                        }

                        // The error is logged before the rollback so it is recorded even if the
                        // rollback fails. Only the five caught exception types are rolled back
                        // here. Any other exception leaves the block, and the transaction is
                        // disposed uncommitted.
                        if (exception != null)
                        {
                            Logger.LogError(exception);
                            transaction.Rollback();
                            throw exception;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method will find the Auto Export status data based on status Id.
        /// </summary>
        /// <param name="statusId">Id of the auto export status data</param>
        /// <returns>The AutoExportStatusData configuration.</returns>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public AutoExportStatusData GetAutoExportStatusData(int statusId)
        {
            EasyDirectException exception = null;
            AutoExportStatusData autoExportStatusData = null;

            try
            {
                lock (DBLockObject)
                {
                    var context = this.DatabaseContext;
                    using (context != databaseTestContext ? context : null)
                    {
                        var queries = context.AutoExportStatusDatas.AsNoTracking();
                        // The status id is looked up directly, with no default-row fallback. The
                        // result is null when no row matches.
                        autoExportStatusData =
                            queries.FirstOrDefault(config => config.AutoExportStatusId == statusId);
                    }
                }
            }

            catch (ObjectDisposedException disposexception)
            {
                exception =
                    new EasyDirectException(
                        "The context or connection have been disposed.",
                        disposexception);
            }
            catch (InvalidOperationException invalidexception)
            {
                exception =
                    new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        invalidexception);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return autoExportStatusData;
        }

        /// <summary>
        /// This method will find the Auto Export status data based on instrument Id.
        /// </summary>
        /// <param name="instrumentId">Id of the auto export status data</param>
        /// <returns>The AutoExportStatusData configuration.</returns>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public AutoExportStatusData GetAutoExportStatusData(Guid instrumentId)
        {
            EasyDirectException exception = null;
            AutoExportStatusData autoExportStatusData = null;

            try
            {
                lock (DBLockObject)
                {
                    var context = this.DatabaseContext;
                    using (context != databaseTestContext ? context : null)
                    {
                        var queries = context.AutoExportStatusDatas.AsNoTracking();
                        // With several status rows for one instrument, FirstOrDefault returns one
                        // of them with no defined order. The result is null when none exists.
                        autoExportStatusData =
                            queries.FirstOrDefault(config => config.InstrumentId == instrumentId);
                    }
                }
            }

            catch (ObjectDisposedException disposexception)
            {
                exception =
                    new EasyDirectException(
                        "The context or connection have been disposed.",
                        disposexception);
            }
            catch (InvalidOperationException invalidexception)
            {
                exception =
                    new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        invalidexception);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return autoExportStatusData;
        }

        /// <summary>
        /// This method will get all auto export status.
        /// </summary>
        /// <returns>The collection of AutoExportStatus configuration.</returns>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public IEnumerable<AutoExportStatusData> GetAllAutoExportStatus()
        {
            EasyDirectException exception = null;
            IEnumerable<AutoExportStatusData> autoExportStatusDatas = null;

            try
            {
                lock (DBLockObject)
                {
                    var context = this.DatabaseContext;
                    using (context != databaseTestContext ? context : null)
                    {
                        // ToList runs the query while the context is still open. Returning the
                        // bare query would fail once the using block disposes the context. The
                        // result is an empty list, not null, when the table has no rows.
                        autoExportStatusDatas = context.AutoExportStatusDatas.AsNoTracking().ToList();
                    }
                }
            }

            catch (ObjectDisposedException disposexception)
            {
                exception =
                    new EasyDirectException(
                        "The context or connection have been disposed.",
                        disposexception);
            }
            catch (InvalidOperationException invalidexception)
            {
                exception =
                    new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        invalidexception);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return autoExportStatusDatas;
        }

        /// <summary>
        /// This methods adds or updates the Auto Export Status Data.
        /// </summary>
        /// <param name="autoExportStatusData">AutoExport status data details.</param>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.Data.Entity.Infrastructure.DbUpdateException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.Data.Entity.Validation.DbEntityValidationException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.NotSupportedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public void SaveAutoExportStatusData(AutoExportStatusData autoExportStatusData)
        {
            EasyDirectException exception = null;

            lock (DBLockObject)
            {
                var context = this.DatabaseContext;
                using (context != databaseTestContext ? context : null)
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        try
                        {
                            // The same upsert rules as for configurations apply: the entity key
                            // decides between insert and overwrite.
                            context.AutoExportStatusDatas.AddOrUpdate(autoExportStatusData);
                            context.SaveChanges();
                            transaction.Commit();
                        }
                        catch (DbUpdateException updateexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "A database command did not affect the expected number of rows.",
                                    updateexception);
                        }
                        catch (global::System.Data.Entity.Validation.DbEntityValidationException validationexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "The save was aborted because validation of entity property values failed.",
                                    validationexception);
                        }
                        catch (NotSupportedException notSupportException)
                        {
                            exception =
                                new EasyDirectException(
                                    "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                    notSupportException);
                        }
                        catch (ObjectDisposedException disposexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "The context or connection have been disposed.",
                                    disposexception);
                        }
                        catch (InvalidOperationException invalidexception)
                        {
                            exception =
                                new EasyDirectException(
                                    "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                    invalidexception);
                        }

                        // The error is logged, then the transaction is rolled back, then the
                        // wrapped exception is rethrown, so the caller always sees the failure.
                        if (exception != null)
                        {
                            Logger.LogError(exception);
                            transaction.Rollback();
                            throw exception;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This methods removes the Auto Export Status Data.
        /// </summary>
        /// <param name="instrumentId">Instrument Id.</param>
        /// <exception cref="EasyDirectException">
        /// An EasyDirectException wrapping the System.Data.Entity.Infrastructure.DbUpdateException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.Data.Entity.Validation.DbEntityValidationException thrown on calling add or update method.
        /// An EasyDirectException wrapping the System.ObjectDisposedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.NotSupportedException thrown while accessing the DbSet.
        /// An EasyDirectException wrapping the System.InvalidOperationException thrown while accessing the DbSet.
        /// </exception>
        public void RemoveAutoExportStatusData(Guid instrumentId)
        {
            // The record is found and removed through the same context. Removal needs an entity
            // tracked by that context, so the lookup here is not AsNoTracking.
            var context = this.DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                // Only the first matching record is removed. Any further records for the same
                // instrument stay in place.
                var config = context.AutoExportStatusDatas.FirstOrDefault(x => x.InstrumentId == instrumentId);
                // When the instrument has no status record, the method returns without opening a
                // transaction or reporting anything. Removing a record that is already gone is
                // therefore a no-op.
                if (config != null)
                {
                    lock (DBLockObject)
                    {
                        using (var transaction = context.Database.BeginTransaction())
                        {
                            EasyDirectException exception = null;
                            try
                            {
                                context.AutoExportStatusDatas.Remove(config);
                                context.SaveChanges();
                                transaction.Commit();
                            }
                            catch (DbUpdateException updateexception)
                            {
                                exception =
                                    new EasyDirectException(
                                        "A database command did not affect the expected number of rows.",
                                        updateexception);
                            }
                            catch (global::System.Data.Entity.Validation.DbEntityValidationException validationexception)
                            {
                                exception =
                                    new EasyDirectException(
                                        "The save was aborted because validation of entity property values failed.",
                                        validationexception);
                            }
                            catch (NotSupportedException notSupportException)
                            {
                                exception =
                                    new EasyDirectException(
                                        "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                        notSupportException);
                            }
                            catch (ObjectDisposedException disposexception)
                            {
                                exception =
                                    new EasyDirectException(
                                        "The context or connection have been disposed.",
                                        disposexception);
                            }
                            catch (InvalidOperationException invalidexception)
                            {
                                exception =
                                    new EasyDirectException(
                                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                        invalidexception);
                            }

                            // On failure the removal is rolled back, so the status record stays
                            // stored, and the error is logged and rethrown.
                            if (exception != null)
                            {
                                Logger.LogError(exception);
                                transaction.Rollback();
                                throw exception;
                            }
                        }

                    }
                }
            }
        }



        /// <summary>
        /// Method used to check if Periodic export is enabled in any instrument configuration .
        /// </summary>
        /// <returns> true, if Periodic export is enabled in any instrument configuration.</returns>
        public bool CheckIfPeriodicAutoExportIsOn()
        {
            lock (DBLockObject)
            {
                // All configuration rows, including the Guid.Empty default, are loaded into memory
                // before the filter runs. A true result means at least one row has export enabled
                // and the Periodic schedule mode. For example, three rows where only one is
                // enabled but Manual give false.
                return DatabaseContext.AutoExportConfigurations.ToList().Any(config =>
                    config.IsAutoExportEnabled && config.AutoExportScheduleMode.Equals(AutoScheduleModes.Hourly));
            }
        }

        /// <summary>
        /// Releases the resources of this instance.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether this is disposing.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag only makes repeated Dispose calls harmless. No resources are released here,
            // because each operation disposes its own context.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        /// <summary>
        /// Releases the resources of this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // This suppresses finalisation for derived types that might add a finaliser. The class
            // itself declares none.
            GC.SuppressFinalize(this);
        }
    }
}

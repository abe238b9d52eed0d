/*
 * Reads, inserts, updates and deletes instrument data rows through an Entity Framework context.
 * Each data method takes its context from DatabaseContext, which is a new context per read in
 * normal runs and the injected one under a test host, and disposes only new ones. Reads use no
 * tracking and run with ToList before the context closes. Writes run in an explicit transaction,
 * and five known Entity Framework exception types are wrapped in EasyDirectException, logged,
 * rolled back and rethrown. Add and update return data-annotation validation results instead of
 * writing when data is invalid, and an empty list means the save succeeded.
 */
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Database
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Linq;
    using System.Reflection;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;
    using Filters;

    #endregion

    /// <summary>
    ///     interacting with PHMonitoring instrument data objects within a data store
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class PhInstrumentDataDao : IPhInstrumentDataDao, IDisposable
    {
        #region Members

        /// <summary>
        ///     Almost all Dao methods needs the following manipulation with the
        ///     context object. It starts a database transaction, modifies the
        ///     database, commits the transaction if successful and rolls back the
        ///     transaction and throws an exception otherwise. Because of our unit
        ///     test we have to use our own defined context, otherwise we can use
        ///     the provided context
        /// </summary>
        public PhInstrumentDbContext DatabaseContext {
            // Entry assembly is null when the code runs under a unit test host, so the injected
            // test context is returned and stays with its owner; otherwise every read of this
            // property creates a new context, and each caller disposes the one it gets.
            get { return Assembly.GetEntryAssembly() == null ? databaseTestContext : new PhInstrumentDbContext(); }
        }

        /// <summary>
        ///     The filter expression builder instance
        /// </summary>
        private readonly FilterExpressionBuilder filterExpressionBuilder;

        /// <summary>
        ///     The testDatabaseContext for unit tests only
        /// </summary>
        private readonly PhInstrumentDbContext databaseTestContext;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PhInstrumentDataDao" /> class.
        /// </summary>
        public PhInstrumentDataDao()
        {
            // The test context field stays null with this constructor, so in normal runs every
            // context from DatabaseContext differs from it and each method's using block disposes
            // the context it created.
            filterExpressionBuilder = new FilterExpressionBuilder();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PhInstrumentDataDao" /> class.
        /// </summary>
        /// <param name="databaseContext">The database context.</param>
        internal PhInstrumentDataDao(PhInstrumentDbContext databaseContext)
        {
            // The injected context must be complete up front, because every method later
            // dereferences its PhInstrumentDatas set and, for writes, its Database to open a
            // transaction; failing here throws EasyDirectFatalException instead of a null
            // reference deep inside a call.
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext != null, "databaseContext is null");
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext.PhInstrumentDatas != null,
                "databaseContext.PhInstrumentDatas is null");
            ContractChecks.Requires<EasyDirectFatalException>(databaseContext.Database != null,
                "databaseContext.Database is null");

            // Held for the life of this object and never disposed by it; the methods compare each
            // context against this field to decide whether their using block owns the context.
            databaseTestContext = databaseContext;
            filterExpressionBuilder = new FilterExpressionBuilder();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets the instrument data for the specified instrument
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <returns>
        ///     IEnumerable containing instrument data objects
        /// </returns>
        public IEnumerable<PhBaseInstrumentData> FetchInstrumentData(Guid instrumentId,
            MeasurementTypes measurementType,
            MeasurementModes measurementMode)
        {
            // Guid.Empty is rejected here, whereas the overload with filter parameters treats it
            // as meaning every instrument.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is Empty");

            // The property is read once into a local: each read can create a new context, so
            // reading it again would query and dispose a different instance. A using on null is
            // allowed and does nothing, which leaves the injected test context open.
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                // No tracking keeps the results detached from the context, and ToList runs the
                // query now; returning the deferred query would execute it only after the context
                // is disposed. An instrument with no matching rows yields an empty list.
                return context.PhInstrumentDatas
                    .AsNoTracking()
                    .AsQueryable()
                    .Where(data => data.InstrumentId == instrumentId &&
                                   data.MeasurementType == measurementType &&
                                   data.MeasurementMode == measurementMode)
                    .ToList();
            }
        }

        /// <summary>
        ///     Gets the instrument data for the specified instrument
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <param name="filterParameters">The filter parameters.</param>
        /// <returns>
        ///     IEnumerable containing instrument data objects
        /// </returns>
        public IEnumerable<PhBaseInstrumentData> FetchInstrumentData(Guid instrumentId,
            MeasurementTypes measurementType,
            MeasurementModes measurementMode, IEnumerable<BaseFilterParameter> filterParameters)
        {
            // Only the parameter collection is checked; an empty instrumentId is allowed and
            // selects rows of all instruments.
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters != null,
                "filterParameters is null");

            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                // Four query shapes follow from two choices: whether the builder produced a filter
                // (null means no extra predicate) and whether instrumentId is Guid.Empty (no
                // instrument restriction).
                var filterExpression = filterExpressionBuilder.BuildFilterExpression(filterParameters);
                if (filterExpression != null)
                {
                    if (instrumentId.Equals(Guid.Empty))
                    {
                        // Compiling the expression turns it into a delegate, so this Where is the
                        // in-memory LINQ overload: the database returns every row of the given
                        // type and mode, and the filter then runs on the loaded objects. For
                        // example, 10,000 stored rows of that type and mode are all read even if
                        // the filter keeps 5.
                        return context.PhInstrumentDatas
                            .AsNoTracking()
                            .AsQueryable()
                            .Where(datas => datas.MeasurementType == measurementType &&
                                            datas.MeasurementMode == measurementMode)
                            .Where(filterExpression.Compile())
                            .ToList();
                    }
                    // Same as above, but the instrument restriction is part of the SQL query, so
                    // only that instrument's rows are loaded before the compiled filter is applied
                    // in memory.
                    return context.PhInstrumentDatas
                        .AsNoTracking()
                        .AsQueryable()
                        .Where(datas => datas.InstrumentId == instrumentId &&
                                        datas.MeasurementType == measurementType &&
                                        datas.MeasurementMode == measurementMode)
                        .Where(filterExpression.Compile())
                        .ToList();
                }
                // No filter expression: the whole selection is translated to SQL, and Guid.Empty
                // again drops the instrument condition.
                if (instrumentId.Equals(Guid.Empty))
                {
                    return context.PhInstrumentDatas
                        .AsNoTracking()
                        .AsQueryable()
                        .Where(datas => datas.MeasurementType == measurementType &&
                                        datas.MeasurementMode == measurementMode)
                        .ToList();
                }
                return context.PhInstrumentDatas
                    .AsNoTracking()
                    .AsQueryable()
                    .Where(datas => datas.InstrumentId == instrumentId &&
                                    datas.MeasurementType == measurementType &&
                                    datas.MeasurementMode == measurementMode)
                    .ToList();
            }
        }

        /// <summary>
        ///     Does the data sample exist?
        /// </summary>
        /// <param name="instrumentData">The instrument data.</param>
        /// <returns>
        ///     true when the data exist otherwise false
        /// </returns>
        public bool DoesDataExist(PhBaseInstrumentData instrumentData)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentData != null, "instrumentData is null");
            ContractChecks.Requires<EasyDirectFatalException>(DatabaseContext.Database != null,
                "DatabaseContext.Database is null");
            // A transaction is opened even for this read; returning from the try block leaves it
            // uncommitted, which has no effect because the query writes nothing.
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            using (var transaction = context.Database.BeginTransaction())
            {
                EasyDirectException dbException = null;
                try
                {
                    // Rows count as the same sample when instrument, measurement time and mode all
                    // match; measurement type is not compared, so two samples differing only in
                    // type are treated as one. Any lets the database answer without loading rows.
                    return context.PhInstrumentDatas
                        .AsNoTracking()
                        .AsQueryable()
                        .Any(it => it.InstrumentId == instrumentData.InstrumentId &&
                                   it.MeasurementDateTime == instrumentData.MeasurementDateTime &&
                                   it.MeasurementMode == instrumentData.MeasurementMode);
                }
                catch (ObjectDisposedException e)
                {
                    // Only ObjectDisposedException is wrapped here; any other exception from the
                    // query propagates as thrown, without the log and explicit rollback below.
                    dbException = new EasyDirectException("The context or connection have been disposed.", e);
                }
                if (dbException != null)
                {
                    // The error is logged and the transaction rolled back before the wrapped
                    // exception is thrown, so callers receive EasyDirectException with the
                    // original as its inner exception.
                    Logger.LogError(dbException);
                    transaction.Rollback();
                    throw dbException;
                }
            }
            return false;
        }

        /// <summary>
        ///     Adds the instrument data.
        /// </summary>
        /// <param name="instrumentDatas">The instrument data.</param>
        /// <returns>
        ///     IEnumerable of ValidationResult when the data is not valid
        /// </returns>
        public IEnumerable<ValidationResult> AddInstrumentData(IEnumerable<PhBaseInstrumentData> instrumentDatas)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDatas != null, "instrumentData is null");
            // Each item is validated against all of its property attributes, and the collection
            // itself is validated as one object.
            var instrumentDataAggregateContext =
                new ValidationContext(instrumentDatas, null, null);
            // One list collects results from every item and from the collection, so a caller sees
            // all problems at once instead of only the first invalid item.
            var instrumentDataValidationResults =
                new List<ValidationResult>();
            foreach (var instrumentData in instrumentDatas)
            {
                // Passing true validates all property attributes, not only Required; the return
                // value is ignored because the shared list is checked afterwards. A null item
                // would make the ValidationContext constructor throw.
                Validator.TryValidateObject(instrumentData, new ValidationContext(instrumentData, null, null),
                    instrumentDataValidationResults, true);
            }
            // Either failure returns the collected results without opening a context. For example,
            // with three items where the second has two invalid properties, the list holds two
            // results and nothing is written. An empty collection passes and goes on to an empty
            // save.
            if (!Validator.TryValidateObject(instrumentDatas, instrumentDataAggregateContext,
                instrumentDataValidationResults) || instrumentDataValidationResults.Any())
            {
                return instrumentDataValidationResults;
            }
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            using (var transaction = context.Database.BeginTransaction())
            {
                EasyDirectException dbException = null;
                try
                {
                    // AddRange and SaveChanges run inside the explicit transaction, so all items
                    // are inserted together: if any insert fails, none of them remain after the
                    // rollback.
                    context.PhInstrumentDatas.AddRange(instrumentDatas);
                    context.SaveChanges();
                    transaction.Commit();
                }
                catch (DbUpdateException e)
                {
                    // Each known failure is only recorded here and handled once after the catches,
                    // keeping the log, rollback and rethrow in one place.
                    dbException = new EasyDirectException("A database command did not affect the expected number of rows.",
                        e);
                }
                catch (DbEntityValidationException e)
                {
                    dbException =
                        new EasyDirectException("The save was aborted because validation of entity property values failed.",
                            e);
                }
                catch (NotSupportedException e)
                {
                    dbException = new EasyDirectException(
                        "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                        e);
                }
                catch (ObjectDisposedException e)
                {
                    // The catch order matters: ObjectDisposedException derives from
                    // InvalidOperationException, so it must be caught before the
                    // InvalidOperationException clause to get its own message.
                    dbException = new EasyDirectException("The context or connection have been disposed.", e);
                }
                catch (InvalidOperationException e)
                {
                    dbException = new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        e);
                }
                if (dbException != null)
                {
                    Logger.LogError(dbException);
                    transaction.Rollback();
                    throw dbException;
                }
            }
            // An empty result list tells the caller the data was valid and saved.
            return new List<ValidationResult>();
        }

        /// <summary>
        ///     Updates the instrument data.
        /// </summary>
        /// <param name="instrumentData">The instrument data.</param>
        /// <returns>
        ///     IEnumerable of ValidationResult when the data is not valid
        /// </returns>
        public IEnumerable<ValidationResult> UpdateInstrumentData(PhBaseInstrumentData instrumentData)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentData != null, "instrumentData is null");
            var instrumentDataAggregateContext =
                new ValidationContext(instrumentData, null, null);
            var instrumentDataValidationResults =
                new List<ValidationResult>();
            // Without the validateAllProperties argument the validator checks only Required
            // attributes and object-level rules, unlike AddInstrumentData, which checks all
            // property attributes of each item.
            if (!Validator.TryValidateObject(instrumentData, instrumentDataAggregateContext,
                instrumentDataValidationResults))
            {
                return instrumentDataValidationResults;
            }
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            using (var transaction = context.Database.BeginTransaction())
            {
                EasyDirectException dbException = null;
                try
                {
                    // Attach plus Modified marks every column as changed, so the whole row is
                    // overwritten from the object without loading it first; this suits the
                    // detached objects returned by the no-tracking fetches. If no row has the same
                    // key, SaveChanges affects zero rows and throws a DbUpdateException subtype,
                    // reported through the first catch below.
                    context.PhInstrumentDatas.Attach(instrumentData);
                    context.Entry(instrumentData).State = EntityState.Modified;
                    context.SaveChanges();
                    transaction.Commit();
                }
                catch (DbUpdateException e)
                {
                    dbException = new EasyDirectException("A database command did not affect the expected number of rows.",
                        e);
                }
                catch (DbEntityValidationException e)
                {
                    dbException =
                        new EasyDirectException("The save was aborted because validation of entity property values failed.",
                            e);
                }
                catch (NotSupportedException e)
                {
                    dbException = new EasyDirectException(
                        "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                        e);
                }
                catch (ObjectDisposedException e)
                {
                    dbException = new EasyDirectException("The context or connection have been disposed.", e);
                }
                catch (InvalidOperationException e)
                {
                    dbException = new EasyDirectException(
                        "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                        e);
                }
                if (dbException != null)
                {
                    Logger.LogError(dbException);
                    transaction.Rollback();
                    throw dbException;
                }
            }
            return new List<ValidationResult>();
        }

        /// <summary>
        ///     Deletes the instrument data.
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        public void DeleteInstrumentData(Guid instrumentId)
        {
            // There is no check on instrumentId: Guid.Empty simply removes rows whose instrument
            // id is empty.
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                // The query is tracked, not no-tracking, because RemoveRange can only remove
                // entities the context is tracking; ToList loads every row of the instrument into
                // memory first.
                var instrumentDatas = context.PhInstrumentDatas.Where(x => x.InstrumentId == instrumentId).ToList();
                // When nothing matches, no transaction is opened and the method returns without
                // touching the database.
                if (instrumentDatas.Any())
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        EasyDirectException dbException = null;
                        try
                        {
                            // All rows of the instrument are deleted in a single transaction, so a
                            // failure removes none of them.
                            context.PhInstrumentDatas.RemoveRange(instrumentDatas);
                            context.SaveChanges();
                            transaction.Commit();
                        }
                        catch (DbUpdateException e)
                        {
                            dbException =
                                new EasyDirectException("A database command did not affect the expected number of rows.",
                                    e);
                        }
                        catch (DbEntityValidationException e)
                        {
                            dbException =
                                new EasyDirectException(
                                    "The save was aborted because validation of entity property values failed.", e);
                        }
                        catch (NotSupportedException e)
                        {
                            dbException = new EasyDirectException(
                                "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                e);
                        }
                        catch (ObjectDisposedException e)
                        {
                            dbException = new EasyDirectException("The context or connection have been disposed.", e);
                        }
                        catch (InvalidOperationException e)
                        {
                            dbException = new EasyDirectException(
                                "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                e);
                        }
                        if (dbException != null)
                        {
                            Logger.LogError(dbException);
                            transaction.Rollback();
                            throw dbException;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Deletes the instrument data.
        /// </summary>
        /// <param name="instrumentDataIds">The instrument data ids.</param>
        public void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds)
        {
            // The ids are enumerated once into an array so the count and the paging use the same
            // snapshot; an array passed in is used as is. A null argument makes ToArray throw
            // ArgumentNullException, and an empty one skips the loop.
            var instrumentDataIdArray = instrumentDataIds as Guid[] ?? instrumentDataIds.ToArray();
            var totalCount = instrumentDataIdArray.Length;
            // Each page's ids become one Contains filter, which Entity Framework turns into an SQL
            // IN list; pages of 1000 keep that list bounded. For 2500 ids the loop runs with
            // skipCount 0, 1000 and 2000, taking 1000, 1000 and 500 ids.
            var pageSize = 1000;
            var skipCount = 0;
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                while (skipCount < totalCount)
                {
                    var pagedInstrumentDataIds = instrumentDataIdArray.Skip(skipCount).Take(pageSize).ToArray();
                    // Tracked query so the loaded rows can be removed; ids with no row are
                    // skipped, and a page with no rows at all opens no transaction.
                    var instrumentDatas = context.PhInstrumentDatas
                        .Where(x => pagedInstrumentDataIds.Contains(x.InstrumentDataId))
                        .ToList();
                    if (instrumentDatas.Any())
                    {
                        // Each page commits in its own transaction: if the third page fails, the
                        // first two pages stay deleted and only the third is rolled back before
                        // the exception is thrown.
                        using (var transaction = context.Database.BeginTransaction())
                        {
                            EasyDirectException dbException = null;
                            try
                            {
                                context.PhInstrumentDatas.RemoveRange(instrumentDatas);
                                context.SaveChanges();
                                transaction.Commit();
                            }
                            catch (DbUpdateException e)
                            {
                                dbException =
                                    new EasyDirectException("A database command did not affect the expected number of rows.",
                                        e);
                            }
                            catch (DbEntityValidationException e)
                            {
                                dbException =
                                    new EasyDirectException(
                                        "The save was aborted because validation of entity property values failed.", e);
                            }
                            catch (NotSupportedException e)
                            {
                                dbException = new EasyDirectException(
                                    "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                    e);
                            }
                            catch (ObjectDisposedException e)
                            {
                                dbException = new EasyDirectException("The context or connection have been disposed.", e);
                            }
                            catch (InvalidOperationException e)
                            {
                                dbException = new EasyDirectException(
                                    "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                    e);
                            }
                            if (dbException != null)
                            {
                                Logger.LogError(dbException);
                                transaction.Rollback();
                                throw dbException;
                            }
                        }
                    }
                    // skipCount rises by the full page size even after a short last page, which
                    // ends the loop because it then reaches or passes totalCount.
                    skipCount += pageSize;
                }
            }
        }

        /// <summary>
        ///     Deletes the instrument data.
        /// </summary>
        /// <param name="instrumentDataId">The instrument data id.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        public void DeleteInstrumentData(Guid instrumentDataId, MeasurementTypes measurementType)
        {
            var context = DatabaseContext;
            using (context != databaseTestContext ? context : null)
            {
                // At most one row is removed: FirstOrDefault takes the first row with that data id
                // and measurement type, and a row whose type differs is left in place.
                var instrumentData = context.PhInstrumentDatas.FirstOrDefault(
                    x => x.InstrumentDataId == instrumentDataId && x.MeasurementType.Equals(measurementType));
                // A missing row is not an error; the method returns quietly without opening a
                // transaction.
                if (instrumentData != null)
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        EasyDirectException dbException = null;
                        try
                        {
                            context.PhInstrumentDatas.Remove(instrumentData);
                            context.SaveChanges();
                            transaction.Commit();
                        }
                        catch (DbUpdateException e)
                        {
                            dbException =
                                new EasyDirectException("A database command did not affect the expected number of rows.",
                                    e);
                        }
                        catch (DbEntityValidationException e)
                        {
                            dbException =
                                new EasyDirectException(
                                    "The save was aborted because validation of entity property values failed.", e);
                        }
                        catch (NotSupportedException e)
                        {
                            dbException = new EasyDirectException(
                                "An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.",
                                e);
                        }
                        catch (ObjectDisposedException e)
                        {
                            dbException = new EasyDirectException("The context or connection have been disposed.", e);
                        }
                        catch (InvalidOperationException e)
                        {
                            dbException = new EasyDirectException(
                                "Some error occurred attempting to process entities in the context either before or after sending commands to the database.",
                                e);
                        }
                        if (dbException != null)
                        {
                            Logger.LogError(dbException);
                            transaction.Rollback();
                            throw dbException;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is released here beyond marking the flag; contexts are created and disposed
        /// within each method, and the injected test context belongs to whoever passed it in.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">Flag for disposing resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless; the disposing argument does not change what
            // happens.
            if (!disposed)
            {
                disposed = true;
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        ///     Flag: Has Dispose already been called?
        /// </summary>
        private bool disposed;

        #endregion
    }
}

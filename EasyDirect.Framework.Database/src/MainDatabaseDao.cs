/*
 * Adds, updates, reads and deletes instrument configurations, together with their connection
 * settings and details, through Entity Framework. Each method takes a context from DatabaseContext
 * and disposes it only when it differs from the injected one. Add and update first run
 * data-annotation checks on the connection settings and the details, and return any failures
 * without touching the database. Otherwise the writes run inside one transaction. On the caught
 * Entity Framework errors they log, roll back and throw an EasyDirectException that wraps the
 * error. On success they return an empty list. The injected context lives until Dispose.
 */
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
using PHBusinessObject = EasyDirect.PH.BusinessObjects;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.Framework.Database
{
    public sealed class MainDatabaseDao : IDisposable
    {
        /// <summary>
        /// Owned by this dao and disposed only in Dispose. Methods use it directly only when
        /// DatabaseContext hands it back.
        /// </summary>
        private readonly MainDatabaseContext mainDatabaseContext;
        /// <summary>
        /// Makes Dispose run its cleanup once, so a second call does nothing.
        /// </summary>
        private bool disposed;

        public MainDatabaseDao(MainDatabaseContext context)
        {
            // The context, its InstrumentConfigurations set and its Database must all be non-null
            // before the dao keeps the context.
            ContractChecks.Requires<EasyDirectFatalException>(context != null, "context is null");
            ContractChecks.Requires<EasyDirectFatalException>(context.InstrumentConfigurations != null, "context.InstrumentConfigurations is null");
            ContractChecks.Requires<EasyDirectFatalException>(context.Database != null, "context.Database is null");

            mainDatabaseContext = context;
        }

        /// <summary>
        /// Callers compare the result with the injected field by reference to decide whether they
        /// must dispose it.
        /// </summary>
        public MainDatabaseContext DatabaseContext
        {
            get
            {
                // When an entry assembly exists, every call builds a fresh context on the default
                // database and the caller owns and disposes it; otherwise, as under some test
                // hosts, the injected context is returned and stays owned by this dao, which
                // disposes it.
                return (Assembly.GetEntryAssembly() != null) ? new MainDatabaseContext("EasyDirectpHDB") : mainDatabaseContext;
            }
        }

        /// <summary>
        /// Returns the validation failures if the connection settings or details are invalid.
        /// Otherwise it inserts the configuration and returns an empty list; database errors
        /// surface as thrown exceptions, not as results.
        /// </summary>
        public IEnumerable<ValidationResult> AddInstrumentConfiguration(PHBusinessObject.InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");

            // Connection settings are checked first. If they fail, the details are not checked, so
            // the returned list holds only connection failures.
            ValidationContext validationContext = new ValidationContext(instrumentConfiguration.ConnectionSettings, null, null);
            List<ValidationResult> validationResults = new List<ValidationResult>();
            // This overload leaves validateAllProperties false, so property attributes other than
            // Required are not evaluated.
            if (!Validator.TryValidateObject(instrumentConfiguration.ConnectionSettings, validationContext, validationResults))
            {
                return validationResults;
            }

            validationContext = new ValidationContext(instrumentConfiguration.Details, null, null);
            // The same list is reused. It is still empty here because the first check passed, so
            // any entries come only from the details.
            if (!Validator.TryValidateObject(instrumentConfiguration.Details, validationContext, validationResults))
            {
                return validationResults;
            }

            MainDatabaseContext dbContext = DatabaseContext;
            // A using on null disposes nothing. This disposes a freshly built context and leaves
            // the injected one open.
            using (dbContext != mainDatabaseContext ? dbContext : null)
            {
                using (DbContextTransaction transaction = dbContext.Database.BeginTransaction())
                {
                    EasyDirectException exception = null;
                    try
                    {
                        // Add marks the whole untracked graph as Added, so the connection settings
                        // and details are inserted along with the configuration.
                        dbContext.InstrumentConfigurations.Add(instrumentConfiguration);
                        dbContext.SaveChanges();
                        transaction.Commit();
                    }
                    catch (DbUpdateException dbUpdateException)
                    {
                        exception = new EasyDirectException("A database command did not affect the expected number of rows.", dbUpdateException);
                    }
                    catch (DbEntityValidationException dbEntityValidationException)
                    {
                        exception = new EasyDirectException("The save was aborted because validation of entity property values failed.", dbEntityValidationException);
                    }
                    catch (NotSupportedException notSupportedException)
                    {
                        exception = new EasyDirectException("An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.", notSupportedException);
                    }
                    catch (ObjectDisposedException objectDisposedException)
                    {
                        // ObjectDisposedException derives from InvalidOperationException, so this
                        // catch must stay above that one or the code will not compile.
                        exception = new EasyDirectException("The context or connection have been disposed.", objectDisposedException);
                    }
                    catch (InvalidOperationException invalidOperationException)
                    {
                        exception = new EasyDirectException("Some error occurred attempting to process entities in the context either before or after sending commands to the database.", invalidOperationException);
                    }

                    // The original error travels as the inner exception. Exceptions outside the
                    // five caught types skip this block and leave through the using statements
                    // instead.
                    if (exception != null)
                    {
                        Logger.LogError(exception);
                        transaction.Rollback();
                        throw exception;
                    }
                }
            }

            // An empty list tells the caller the insert succeeded.
            return new List<ValidationResult>();
        }

        /// <summary>
        /// Overwrites the stored configuration, connection settings and details with the given
        /// objects. Each must already exist under its key; if a row is missing, SaveChanges affects
        /// no rows and the resulting DbUpdateException is caught below.
        /// </summary>
        public IEnumerable<ValidationResult> UpdateInstrumentConfiguration(PHBusinessObject.InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");

            // Same validation as in AddInstrumentConfiguration: connection settings first, then
            // details, and stop at the first set that fails.
            ValidationContext validationContext = new ValidationContext(instrumentConfiguration.ConnectionSettings, null, null);
            List<ValidationResult> validationResults = new List<ValidationResult>();
            if (!Validator.TryValidateObject(instrumentConfiguration.ConnectionSettings, validationContext, validationResults))
            {
                return validationResults;
            }

            validationContext = new ValidationContext(instrumentConfiguration.Details, null, null);
            if (!Validator.TryValidateObject(instrumentConfiguration.Details, validationContext, validationResults))
            {
                return validationResults;
            }

            MainDatabaseContext dbContext = DatabaseContext;
            using (dbContext != mainDatabaseContext ? dbContext : null)
            {
                using (DbContextTransaction transaction = dbContext.Database.BeginTransaction())
                {
                    EasyDirectException exception = null;
                    try
                    {
                        PHBusinessObject.InstrumentDetails newInstrumentDetails = instrumentConfiguration.Details;
                        PHBusinessObject.ConnectionSettings newConnectionSettings = instrumentConfiguration.ConnectionSettings;

                        // Attaching and then setting Modified makes Entity Framework write every
                        // mapped column of the row, not only the changed ones, so the given object
                        // must carry all values.
                        dbContext.Set<PHBusinessObject.ConnectionSettings>().Attach(newConnectionSettings);
                        dbContext.Entry(newConnectionSettings).State = EntityState.Modified;

                        dbContext.Set<PHBusinessObject.InstrumentDetails>().Attach(newInstrumentDetails);
                        dbContext.Entry(newInstrumentDetails).State = EntityState.Modified;


                        // Attached last, after both related objects are already tracked.
                        dbContext.InstrumentConfigurations.Attach(instrumentConfiguration);
                        dbContext.Entry(instrumentConfiguration).State = EntityState.Modified;

                        dbContext.SaveChanges();


                        // As of EntityFrameWork 6.0.1 it is not possible to update objects which end up to redudant column data.
                        // Issue has been resolved in version EF6 Nightly but manual change of discriminator settinsg is need since the ConnectionSettings is used by many instrument configuration.
                        // It for example attemped to delete a InstrumentConfiguration with type 'ZOrbi', then update a New InstrumentConfiguration with type 'Zsync' will end up in a weird state.
                        // Issue filed: https://entityframework.codeplex.com/workitem/2138

                        String clrType = newConnectionSettings.GetType().Name;
                        // The placeholders are sent as command parameters. The Discriminator is
                        // set to the runtime class name of the settings object, so a subclass
                        // named Foo would store 'Foo' for this instrument's row.
                        dbContext.Database.ExecuteSqlCommand("UPDATE ConnectionSettings SET Discriminator = {0} WHERE InstrumentId = {1};", clrType, instrumentConfiguration.InstrumentId.ToString());

                        // Committed only after both SaveChanges and the discriminator update have
                        // returned.
                        transaction.Commit();
                    }
                    catch (DbUpdateException dbUpdateException)
                    {
                        exception = new EasyDirectException("A database command did not affect the expected number of rows.", dbUpdateException);
                    }
                    catch (DbEntityValidationException dbEntityValidationException)
                    {
                        exception = new EasyDirectException("The save was aborted because validation of entity property values failed.", dbEntityValidationException);
                    }
                    catch (NotSupportedException notSupportedException)
                    {
                        exception = new EasyDirectException("An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.", notSupportedException);
                    }
                    catch (ObjectDisposedException objectDisposedException)
                    {
                        exception = new EasyDirectException("The context or connection have been disposed.", objectDisposedException);
                    }
                    catch (InvalidOperationException invalidOperationException)
                    {
                        exception = new EasyDirectException("Some error occurred attempting to process entities in the context either before or after sending commands to the database.", invalidOperationException);
                    }

                    if (exception != null)
                    {
                        Logger.LogError(exception);
                        transaction.Rollback();
                        throw exception;
                    }
                }
            }

            return new List<ValidationResult>();
        }

        /// <summary>
        /// Returns every configuration except those of type UV, oldest CreatedDateTime first.
        /// </summary>
        public IEnumerable<PHBusinessObject.InstrumentConfiguration> GetAllInstrumentConfigurations()
        {
            MainDatabaseContext dbContext = DatabaseContext;
            using (dbContext != mainDatabaseContext ? dbContext : null)
            {
                // Include loads the connection settings and details eagerly, and ToList runs the
                // query before the using can dispose a fresh context, so the returned objects need
                // no open context. AsNoTracking leaves them detached.
                return dbContext.InstrumentConfigurations.AsNoTracking().Where(configuration => configuration.TypeOfInstrument != InstrumentType.UV).Include(configuration => configuration.ConnectionSettings).Include(configuration => configuration.Details).OrderBy(configuration => configuration.CreatedDateTime).ToList();
            }
        }

        /// <summary>
        /// Returns only configurations of the given type, UV included, oldest CreatedDateTime
        /// first.
        /// </summary>
        public IEnumerable<PHBusinessObject.InstrumentConfiguration> GetAllInstrumentConfigurations(InstrumentType instrumentType)
        {
            MainDatabaseContext dbContext = DatabaseContext;
            using (dbContext != mainDatabaseContext ? dbContext : null)
            {
                return dbContext.InstrumentConfigurations.AsNoTracking().Where(configuration => configuration.TypeOfInstrument == instrumentType).Include(configuration => configuration.ConnectionSettings).Include(configuration => configuration.Details).OrderBy(configuration => configuration.CreatedDateTime).ToList();
            }
        }

        /// <summary>
        /// Deletes the configuration with this id together with its details and connection
        /// settings. An unknown id does nothing and raises no error.
        /// </summary>
        public void DeleteInstrumentConfiguration(Guid instrumentId)
        {
            MainDatabaseContext dbContext = DatabaseContext;
            using (dbContext != mainDatabaseContext ? dbContext : null)
            {
                // This query is tracked, unlike the reads above, because Remove needs tracked
                // entities. Include brings the children into the context so they can be removed
                // too. The lookup runs before the transaction starts.
                PHBusinessObject.InstrumentConfiguration instrumentConfigurationToDelete = dbContext.InstrumentConfigurations.Where(x => x.InstrumentId == instrumentId).Include(x => x.ConnectionSettings).Include(x => x.Details).FirstOrDefault();
                if (instrumentConfigurationToDelete != null)
                {
                    using (DbContextTransaction transaction = dbContext.Database.BeginTransaction())
                    {
                        EasyDirectException exception = null;
                        try
                        {
                            PHBusinessObject.InstrumentDetails instrumentDetails = instrumentConfigurationToDelete.Details;
                            PHBusinessObject.ConnectionSettings instrumentConnectionSettings = instrumentConfigurationToDelete.ConnectionSettings;

                            // All three entities are marked Deleted before a single SaveChanges,
                            // so they are removed together within the transaction.
                            dbContext.Set<PHBusinessObject.InstrumentDetails>().Remove(instrumentDetails);
                            dbContext.Set<PHBusinessObject.ConnectionSettings>().Remove(instrumentConnectionSettings);

                            dbContext.InstrumentConfigurations.Remove(instrumentConfigurationToDelete);

                            dbContext.SaveChanges();

                            transaction.Commit();
                        }
                        catch (DbUpdateException dbUpdateException)
                        {
                            exception = new EasyDirectException("A database command did not affect the expected number of rows.", dbUpdateException);
                        }
                        catch (DbEntityValidationException dbEntityValidationException)
                        {
                            exception = new EasyDirectException("The save was aborted because validation of entity property values failed.", dbEntityValidationException);
                        }
                        catch (NotSupportedException notSupportedException)
                        {
                            exception = new EasyDirectException("An attempt was made to use unsupported behavior such as executing multiple asynchronous commands concurrently on the same context instance.", notSupportedException);
                        }
                        catch (ObjectDisposedException objectDisposedException)
                        {
                            exception = new EasyDirectException("The context or connection have been disposed.", objectDisposedException);
                        }
                        catch (InvalidOperationException invalidOperationException)
                        {
                            exception = new EasyDirectException("Some error occurred attempting to process entities in the context either before or after sending commands to the database.", invalidOperationException);
                        }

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
		/// Disposes only the injected context. Contexts built by DatabaseContext are disposed by
		/// the methods that create them.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Always called with true, so the flag is set on the first call.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Disposing it ends the dao's use of it; methods that fall back to the
					// injected context would then fail with ObjectDisposedException.
					mainDatabaseContext.Dispose();

					disposed = true;
				}
			}
		}
    }
}

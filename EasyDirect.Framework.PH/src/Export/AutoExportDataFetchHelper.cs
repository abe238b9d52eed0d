/*
 * Fetches one instrument's readings for one measurement mode and type pair, from the last export
 * time up to now, and converts them to DTOs for export. GetFilteredDataForMeasurementCombination
 * builds a date-range filter and passes it to FetchInstrumentData. FetchInstrumentData checks its
 * preconditions, runs ValidateFilterParameters on the filter objects and then queries the
 * instrument data DAO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Utility;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Framework.PH.DtoMapper;
using EasyDirect.Framework.PH.Filters;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.PH.Export
{
    public class AutoExportDataFetchHelper
    {
        private readonly IPhInstrumentDataDao instrumentDataDao;

        public AutoExportDataFetchHelper(IPhInstrumentDataDao instrumentDataDao)
        {
            this.instrumentDataDao = instrumentDataDao;
        }

        internal List<PhBaseInstrumentDataDto> GetFilteredDataForMeasurementCombination(
        InstrumentConfiguration instrumentConfigurationData,
        DateTime? lastExportedTime,
        AutoExportConfiguration autoExportConfig,
        (MeasurementModes, MeasurementTypes) measurementCombination)
        {
            // The window starts at the last export or, if there is none, at the configured
            // StartTime. It ends at the moment of the call, so successive calls cover back-to-back
            // windows only if the caller advances lastExportedTime.
            BetweenDateTimeFilterParameter dateTimeFilter = new BetweenDateTimeFilterParameter
            {
                FieldName = ReflectionHelper.GetMemberName<PhBaseInstrumentData>(x => x.MeasurementDateTime),
                FromDateTime = lastExportedTime ?? autoExportConfig.StartTime,
                ToDateTime = DateTime.Now,
                AllowTime = true
            };

            var filterParams = new FilterParameters
            {
                FilterParmeters = new List<BaseFilterParameter> { dateTimeFilter }.ToArray(),
                MeasurementType = measurementCombination.Item2,
                MeasurementMode = measurementCombination.Item1
            };

            return FetchInstrumentData(
                instrumentConfigurationData.InstrumentId,
                filterParams)
                .ToList();
        }

        private IEnumerable<PhBaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, FilterParameters filterParameters)
        {
            // Each of these checks throws EasyDirectFatalException before any filter validation or
            // query runs: an empty instrument id, null parameters, mode None, or type
            // IntervalMeasurement.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is empty");
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters != null, "filterParameters is null");
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters.MeasurementMode != MeasurementModes.None, "MeasurementMode cannot be None");
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters.MeasurementType != MeasurementTypes.IntervalMeasurement, "MeasurementType cannot be IntervalMeasurement");

            // Reuses the collection if it is already an array and copies it otherwise. The caller
            // above always passes an array.
            BaseFilterParameter[] filterParameterArray = filterParameters.FilterParmeters as BaseFilterParameter[] ?? filterParameters.FilterParmeters.ToArray();
            ValidateFilterParameters(filterParameterArray);

            try
            {
                // PLINQ converts the rows in parallel, and without AsOrdered the result order may
                // differ from the DAO's order. ToList forces the whole query and conversion inside
                // the try, so failures are caught here and not later during enumeration.
                return instrumentDataDao.FetchInstrumentData(instrumentId, filterParameters.MeasurementType, filterParameters.MeasurementMode, filterParameterArray).AsParallel().Select(PhInstrumentDataConverter.ConvertToPhInstrumentDataDto).ToList().Cast<PhBaseInstrumentDataDto>();

            }
            catch (EasyDirectException exception)
            {
                // Only EasyDirectException is logged before being rethrown. Other exception types
                // pass through unlogged.
                Logger.LogError(exception);
                throw;
            }
        }

        /// <summary>
        /// An empty array passes. The first parameter that fails throws FailureException with
        /// FilterValidationFailed and an empty message. The shared results list is never read.
        /// </summary>
        private void ValidateFilterParameters(BaseFilterParameter[] baseFilterParameters)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            foreach (BaseFilterParameter t in baseFilterParameters)
            {
                ValidationContext context = new ValidationContext(t, null, null);
                // This overload leaves validateAllProperties false, so of the property attributes
                // only [Required] is checked.
                if (!Validator.TryValidateObject(t, context, results))
                {
                    throw new FailureException(new ValidationFailure(ValidationFailureType.FilterValidationFailed, string.Empty));
                }
            }
        }
    }
}

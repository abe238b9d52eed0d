/*
 * Serves stored instrument data to clients as XML streams. Each fetch method checks its arguments,
 * asks the core engine for the matching records, and passes them to SerializeToStream. That method
 * writes them to a temporary file and returns a read stream over it, which removes the file when
 * the caller closes it. One service instance handles all calls concurrently and shares a single
 * cached serializer.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.PH.BussinessLogic;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.Service.PH.Contracts;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace EasyDirect.Service.PH.Implementation
{
    /// <summary>
    /// One instance serves every client and calls may overlap, so the static serializer cache is
    /// shared by concurrent requests.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    public class EasyDirectpHStreamService : IEasyDirectpHStreamService
    {
        /// <summary>
        /// Created on first use and reused by later calls, because building an XmlSerializer with
        /// extra types is costly.
        /// </summary>
        private static XmlSerializer cachedSerializer;

        private readonly IPhCoreEngine coreEngine;

        public EasyDirectpHStreamService(IPhCoreEngine coreEngineInstance)
        {
            // Rejects a missing engine up front, so later calls can use coreEngine without null
            // checks.
            ContractChecks.Requires<Common.Exceptions.EasyDirectFatalException>(coreEngineInstance != null, $"{nameof(coreEngineInstance)} is null");
            this.coreEngine = coreEngineInstance;
        }

        public Stream FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode)
        {
            // Only the id is checked here; the measurement type and mode go to the engine as
            // given.
            ContractChecks.Requires<Common.Exceptions.EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), $"{nameof(instrumentId)} is empty");
            var phDtOs = coreEngine.FetchInstrumentData(instrumentId, measurementType, measurementMode);

            return SerializeToStream(new ObservableCollection<BaseInstrumentDataDto>(phDtOs));
        }

        public Stream FetchInstrumentDataUsingFilters(Guid instrumentId, Framework.PH.Filters.FilterParameters filterParmeters)
        {
            ContractChecks.Requires<Common.Exceptions.EasyDirectFatalException>(filterParmeters != null, $"{nameof(filterParmeters)} is null");
            // The filtered fetch rejects a mode of None and an IntervalMeasurement type. Unlike
            // the other fetch, it does not check instrumentId.
            ContractChecks.Requires<Common.Exceptions.EasyDirectFatalException>(filterParmeters.MeasurementMode != MeasurementModes.None, $"{nameof(Common.Enums.MeasurementModes)} cannot be None");
            ContractChecks.Requires<Common.Exceptions.EasyDirectFatalException>(filterParmeters.MeasurementType != MeasurementTypes.IntervalMeasurement, $"MeasurementType cannot be {nameof(Common.Enums.MeasurementTypes.IntervalMeasurement)}");

            var phDtOs = coreEngine.FetchInstrumentData(instrumentId, filterParmeters);

            return SerializeToStream(new ObservableCollection<BaseInstrumentDataDto>(phDtOs));
        }

        private Stream SerializeToStream(ObservableCollection<BaseInstrumentDataDto> value)
        {
            // GetTempFileName creates an empty file with a unique name, which the writer below
            // overwrites.
            var path = Path.GetTempFileName();

            // These derived types let the serializer write items declared as BaseInstrumentDataDto
            // that are really one of these subclasses.
            var knownTypes = new Type[]
            {
                typeof(PhBaseInstrumentDataDto),
                typeof(MeasurementInstrumentDataDto),
                typeof(CalibrationInstrumentDataDto),
                typeof(MultiMethodMeasurementDataDto),
                typeof(MultiMethodCalibrationDataDto),
                typeof(VerificationInstrumentDataDto)
            };

            // The knownTypes list only takes effect when the cache is empty.
            var serializer = cachedSerializer ?? (cachedSerializer = new XmlSerializer(typeof(ObservableCollection<BaseInstrumentDataDto>), knownTypes));

            // Disposing the writer flushes and closes the file before it is reopened for reading
            // below.
            using (var writer = new System.Xml.XmlTextWriter(path, null) { Formatting = System.Xml.Formatting.Indented })
            {
                serializer.Serialize(writer, value);
            }

            // The file is opened read-only and streamed to the client rather than loaded into
            // memory. It is deleted when the stream is closed.
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose);
        }
    }
}

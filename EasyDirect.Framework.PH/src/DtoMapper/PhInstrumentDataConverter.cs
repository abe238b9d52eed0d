/*
 * Converts instrument data objects to their service DTOs and back through one AutoMapper mapper
 * that the static constructor builds. The base-type maps name five derived pairs with Include.
 * Mapping through a base type therefore produces the derived type that matches the source's
 * runtime type. Auto-export configuration and status have maps in both directions. Each public
 * method rejects a null argument with a fatal exception and then calls Map.
 */
using System;
using AutoMapper;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.PH.DtoMapper
{
    public static class PhInstrumentDataConverter
    {
        /// <summary>
        /// Built once, on first use of the class. An error in the configuration then surfaces as a
        /// TypeInitializationException.
        /// </summary>
        private static readonly IMapper Mapper;

        static PhInstrumentDataConverter()
        {
            var config = new MapperConfiguration(cfg =>
            {
                // A MeasurementInstrumentData passed as BaseInstrumentData comes back as a
                // MeasurementInstrumentDataDto. A new derived type needs an Include and its own
                // CreateMap, in this direction and in the reverse one.
                cfg.CreateMap<BaseInstrumentData, BaseInstrumentDataDto>()
                    .Include<MeasurementInstrumentData, MeasurementInstrumentDataDto>()
                    .Include<CalibrationInstrumentData, CalibrationInstrumentDataDto>()
                    .Include<MultiMethodMeasurementData, MultiMethodMeasurementDataDto>()
                    .Include<MultiMethodCalibrationData, MultiMethodCalibrationDataDto>()
                    .Include<VerificationInstrumentData, VerificationInstrumentDataDto>();
                cfg.CreateMap<MeasurementInstrumentData, MeasurementInstrumentDataDto>();
                cfg.CreateMap<CalibrationInstrumentData, CalibrationInstrumentDataDto>();
                cfg.CreateMap<MultiMethodMeasurementData, MultiMethodMeasurementDataDto>();
                cfg.CreateMap<MultiMethodCalibrationData, MultiMethodCalibrationDataDto>();
                cfg.CreateMap<VerificationInstrumentData, VerificationInstrumentDataDto>();
                cfg.CreateMap<AutoExportConfiguration, AutoExportConfigurationDto>();
                cfg.CreateMap<AutoExportStatusData, AutoExportStatusDataDto > ();

                cfg.CreateMap<BaseInstrumentDataDto, BaseInstrumentData>()
                .Include<MeasurementInstrumentDataDto, MeasurementInstrumentData>()
                    .Include<CalibrationInstrumentDataDto, CalibrationInstrumentData>()
                    .Include<MultiMethodMeasurementDataDto, MultiMethodMeasurementData>()
                    .Include<MultiMethodCalibrationDataDto, MultiMethodCalibrationData>()
                    .Include<VerificationInstrumentDataDto, VerificationInstrumentData>();
                cfg.CreateMap<MeasurementInstrumentDataDto, MeasurementInstrumentData>();
                cfg.CreateMap<CalibrationInstrumentDataDto, CalibrationInstrumentData>();
                cfg.CreateMap<MultiMethodMeasurementDataDto, MultiMethodMeasurementData>();
                cfg.CreateMap<MultiMethodCalibrationDataDto, MultiMethodCalibrationData>();
                cfg.CreateMap<VerificationInstrumentDataDto, VerificationInstrumentData>();
                cfg.CreateMap<AutoExportConfigurationDto, AutoExportConfiguration>();
                cfg.CreateMap<AutoExportStatusDataDto, AutoExportStatusData>();
            });
            Mapper = config.CreateMapper();
        }

        /// <summary>
        /// The result is typed as the base DTO, but its runtime type follows the source through the
        /// Include list.
        /// </summary>
        public static BaseInstrumentDataDto ConvertToPhInstrumentDataDto(BaseInstrumentData phinstrumentData)
        {

            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(phinstrumentData != null, "PhBaseInstrumentData is null");
            return Mapper.Map<BaseInstrumentDataDto>(phinstrumentData);
        }
        
        /// <summary>
        /// The reverse of the method above. A derived DTO becomes the matching derived business
        /// object.
        /// </summary>
        public static BaseInstrumentData ConvertToPhInstrumentData(BaseInstrumentDataDto phinstrumentDataDto)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(phinstrumentDataDto != null, "phinstrumentDataDto is null");
            return Mapper.Map<BaseInstrumentData>(phinstrumentDataDto);
        }

        /// <summary>
        /// Works for any source and destination pair configured above. A pair without a map makes
        /// AutoMapper throw when Map is called.
        /// </summary>
        public static T Convert<T>(object source)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(source != null, "source is null");
            return Mapper.Map<T>(source);
        }
    }
}

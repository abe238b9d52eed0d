/*
 * Converts instrument configurations between business objects and data-contract DTOs, in both
 * directions, through one AutoMapper instance built in the static constructor. Before mapping,
 * both public methods check the root object, its ConnectionSettings and its Details for null, and
 * raise EasyDirectFatalException on failure. Only the DTO-to-business direction then copies the
 * root InstrumentId onto the mapped connection settings and details.
 */
using AutoMapper;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;


namespace EasyDirect.Framework.Core.DtoMappers
{
    public static class InstrumentConfigurationConvertor
    {
		private static readonly IMapper Mapper;

		static InstrumentConfigurationConvertor()
        {
            var config = new MapperConfiguration(cfg =>
            {
                // The Include calls tie the base ConnectionSettings map to its three derived
                // kinds, so a SerialPortSettings held in a ConnectionSettings property maps to a
                // SerialPortSettingsDto rather than the base DTO. Each derived pair still needs
                // its own CreateMap below.
                cfg.CreateMap<ConnectionSettings, ConnectionSettingsDto>()
                   .Include<SerialPortSettings, SerialPortSettingsDto>()
                   .Include<EthernetSettings, EthernetSettingsDto>()
                   .Include<UsbSettings, UsbSettingsDto>();

                cfg.CreateMap<SerialPortSettings, SerialPortSettingsDto>();
                cfg.CreateMap<EthernetSettings, EthernetSettingsDto>();
                cfg.CreateMap<UsbSettings, UsbSettingsDto>();

                cfg.CreateMap<InstrumentDetails, InstrumentDetailsDto>();

                cfg.CreateMap<InstrumentConfiguration, InstrumentConfigurationDto>();



				// Mirror of the forward maps, so DTOs map back to the matching derived settings
				// type.
				cfg.CreateMap<ConnectionSettingsDto, ConnectionSettings>()
					.Include<SerialPortSettingsDto, SerialPortSettings>()
					.Include<EthernetSettingsDto, EthernetSettings>()
					.Include<UsbSettingsDto, UsbSettings>();

				cfg.CreateMap<SerialPortSettingsDto, SerialPortSettings>();
				cfg.CreateMap<EthernetSettingsDto, EthernetSettings>();
				cfg.CreateMap<UsbSettingsDto, UsbSettings>();

				cfg.CreateMap<InstrumentDetailsDto, InstrumentDetails>();

				cfg.CreateMap<InstrumentConfigurationDto, InstrumentConfiguration>();
			});

			// Built once and shared by both conversion methods.
			Mapper = config.CreateMapper();
		}

        /// <summary>
        /// Mapping business objects InstrumentConfiguration to dto InstrumentConfigurationDto
        /// </summary>
        /// <param name="instrumentConfiguration">instrumentConfiguration</param>
        /// <returns>InstrumentConfigurationDto</returns>
		public static InstrumentConfigurationDto ConvertToInstrumentConfigurationDto(InstrumentConfiguration instrumentConfiguration)
		{
			// The root check comes first because the next two checks dereference
			// instrumentConfiguration.
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.Details != null, "instrumentConfiguration.Details is null");

			return Mapper.Map<InstrumentConfigurationDto>(instrumentConfiguration);
		}

        /// <summary>
        /// Mapping dto InstrumentConfigurationDto to business objects InstrumentConfiguration
        /// </summary>
        /// <param name="instrumentConfigurationDto">instrumentConfigurationDto</param>
        /// <returns>InstrumentConfiguration</returns>
        public static InstrumentConfiguration ConvertToInstrumentConfiguration(InstrumentConfigurationDto instrumentConfigurationDto)
		{
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.ConnectionSettings != null, "instrumentConfigurationDto.ConnectionSettings is null");
			ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.Details != null, "instrumentConfigurationDto.Details is null");

			// Because of the Include maps, the returned ConnectionSettings has the derived type
			// that matches the DTO's runtime settings type.
			var instrumentConfiguration = Mapper.Map<InstrumentConfiguration>(instrumentConfigurationDto);

			// These lines set the children's InstrumentId to the root's, whatever the DTO's
			// children held, so all three agree.
			instrumentConfiguration.ConnectionSettings.InstrumentId = instrumentConfiguration.InstrumentId;
			instrumentConfiguration.Details.InstrumentId = instrumentConfiguration.InstrumentId;

			return instrumentConfiguration;
		}
	}
}

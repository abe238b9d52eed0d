/*
 * Maps an instrument type name to a PhInstrumentType and that value to a concrete pH instrument
 * object. A caller passes the name to GetInstrumentType and the result, with the configuration, to
 * CreateInstrument. The factory holds one hardware link factory and one data DAO and hands the
 * same pair to every model instrument it builds.
 */
using System;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.PH.Database;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    /// <summary>
    /// PhInstrumentFactory class,for create pH Instruments
    /// </summary>
    public class PhInstrumentFactory : IInstrumentFactory
    {
        #region private members
        /// <summary>
        /// Passed unchanged to every instrument created.
        /// </summary>
        private readonly IHardwareLinkFactory hardwareLinkFactory;
        /// <summary>
        /// Shared by all model instruments, so they all save into and delete from the same DAO,
        /// each by its own instrument id.
        /// </summary>
        private readonly PhInstrumentDataDao instrumentDataDao;

        #endregion

        #region constructor

        public PhInstrumentFactory(IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
        {
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, $"{nameof(hardwareLinkFactory)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, $"{nameof(phinstrumentDataDao)} is null");
            this.hardwareLinkFactory = hardwareLinkFactory;
            instrumentDataDao = phinstrumentDataDao;
        }

        #endregion

        #region methods
        /// <summary>
        /// Checks that the configuration, its settings and its details are present before building,
        /// then casts instrumentType to PhInstrumentType to choose the class.
        /// </summary>
        public InstrumentBase CreateInstrument(Enum instrumentType, InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, $"{nameof(instrumentConfiguration)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.Details != null, "instrumentConfiguration.Details is null");

            // Each listed case builds a model-specific instrument that also stores results through
            // the DAO; any other value, including UnKnown, falls back to the base InstrumentpH,
            // which stores no data.
            switch ((PhInstrumentType)instrumentType)
            {
                // SevenExcellence and SevenDirect force the connection into Xml mode before
                // the instrument is built, so the new instrument starts with that mode already
                // set.
                case PhInstrumentType.SevenExcellence:
                    // The change is made on the caller's configuration object itself, so the
                    // settings stay in Xml mode after this call returns.
                    instrumentConfiguration.ConnectionSettings.DataMode = DataMode.Xml;
                    return new InstrumentpHSevenExcellence(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);
                case PhInstrumentType.FiveEasy:
                    return new InstrumentpHFiveEasyPlus(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);
                case PhInstrumentType.Seven2GoPro:
                    return new InstrumentpHSeven2GoPro(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);
                case PhInstrumentType.SevenCompact:
                    return new InstrumentpHSevenCompact(instrumentConfiguration, hardwareLinkFactory ,instrumentDataDao);
                case PhInstrumentType.SevenCompactDuo:
                    return new InstrumentpHSevenCompactDuo(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);
                case PhInstrumentType.Pro2Go:
                    return new InstrumentpHPro2Go(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);

                case PhInstrumentType.SevenDirect:
                    instrumentConfiguration.ConnectionSettings.DataMode = DataMode.Xml;
                    return new InstrumentpHSevenDirect(instrumentConfiguration, hardwareLinkFactory, instrumentDataDao);

                default:
                    // Only the connection settings are handed over here, and no DAO is passed.
                    return new InstrumentpH(instrumentConfiguration.ConnectionSettings, hardwareLinkFactory);
            }

        }

        /// <summary>
        /// Requires a non-empty name; matching is by prefix and ignores case, so "SevenExcellence
        /// X" and "sevenexcellence" both give SevenExcellence.
        /// </summary>
        public Enum GetInstrumentType(string instrumentType)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!string.IsNullOrEmpty(instrumentType), $"{nameof(instrumentType)} is null or empty");

            if (instrumentType.StartsWith("sevenexcellence", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.SevenExcellence;
            }

            if (instrumentType.StartsWith("fiveeasy plus", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.FiveEasy;
            }

            if (instrumentType.StartsWith("seven2go pro", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.Seven2GoPro;
            }

            // The Duo check must come before the plain sevencompact check, since "SevenCompactDuo"
            // also starts with "sevencompact"; with the order reversed, it would come back as
            // SevenCompact.
            if (instrumentType.StartsWith("sevencompactduo", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.SevenCompactDuo;
            }

            if (instrumentType.StartsWith("sevencompact", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.SevenCompact;
            }

            if (instrumentType.StartsWith("pro2go", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.Pro2Go;
            }

            if (instrumentType.StartsWith("SevenDirect", StringComparison.OrdinalIgnoreCase))
            {
                return PhInstrumentType.SevenDirect;
            }

            // Any name matching no prefix yields UnKnown, which CreateInstrument turns into the
            // base InstrumentpH.
            return PhInstrumentType.UnKnown;
        }

        #endregion
    }
}

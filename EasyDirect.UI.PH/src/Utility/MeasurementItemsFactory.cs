/*
 * Builds the set of measurement, calibration and verification tab view models that match a
 * connected instrument, as read from its configuration record. GetMeasurmentTabs checks its
 * inputs, upper-cases the instrument type and instrument data strings, and switches on the exact
 * type to one helper per instrument family. Each helper appends tabs to the one collection created
 * by the entry method, in a fixed order, and some helpers pick a sub-variant by a substring test
 * on the instrument data. Every tab gets a tab id cast from a per-mode tab enum, a measurement
 * mode, an instrument type tag, and the same WCF consumer and configuration object. No state is
 * kept between calls, so each call returns a fresh collection.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Enums;
using EasyDirect.UI.PH.ViewModel;
using System.Collections.ObjectModel;

namespace EasyDirect.UI.PH.Utility
{
    /// <summary>
    /// Factory to creating measurement objects
    /// </summary>
    public static class MeasurementItemsFactory
    {
        /// <summary>
        /// Returns a new collection for each call and leaves it empty when the instrument type is
        /// an empty string or when a helper finds no matching sub-variant. Failing input checks
        /// raise EasyDirectException with the given message before any field is read.
        /// </summary>
        public static ObservableCollection<BaseTabViewModal> GetMeasurmentTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectException>(instrumentConfigDTO != null, "instrumentConfigDTO is null");
            // This check has to come after the null check on the configuration itself, because it
            // reads Details from that object.
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectException>(instrumentConfigDTO.Details != null, "instrumentConfigDTO.Details is null");
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectException>(wcfConsumer != null, "wcfConsumer is null");

            //Find the instrument type
            string InstrumentType = instrumentConfigDTO.Details.InstrumentType.ToUpperInvariant();
            // The instrument data is upper-cased once here so the helpers can compare it against
            // upper-case literals only. For example, "SevenDirect SD23" becomes "SEVENDIRECT SD23"
            // and matches the SD23 branch whatever case the configuration used.
            string strInstrumentData = instrumentConfigDTO.Details.InstrumentData.ToUpperInvariant();

            // Every helper below appends to this single collection, so the order of the Add calls
            // inside a helper is the order of the returned tabs.
            ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs = new ObservableCollection<BaseTabViewModal>();

            if(!string.IsNullOrEmpty(InstrumentType))
            {
                 
                // The match is exact on the upper-cased type. "SevenCompact" becomes
                // "SEVENCOMPACT" and selects the SevenCompact branch, while a value with an extra
                // space, such as "SevenCompact Duo", matches no case and falls to the default
                // branch. Only the four helpers that split into sub-variants receive the
                // instrument data string.
                switch(InstrumentType)
                {
                    case "SEVEN2GO PRO":
                        GetSeven2GoProTabs(instrumentConfigDTO, wcfConsumer, strInstrumentData, measurementOrcalibrationTabs);
                        break;
                    case "FIVEEASY PLUS":
                        GetFiveEasyPlusTabs(instrumentConfigDTO, wcfConsumer, strInstrumentData, measurementOrcalibrationTabs);
                        break;
                    case "SEVENCOMPACT":
                        GetSevenCompactTabs(instrumentConfigDTO, wcfConsumer, strInstrumentData, measurementOrcalibrationTabs);
                        break;
                    case "SEVENCOMPACTDUO":
                        GetSevenCompactDuoTabs(instrumentConfigDTO, wcfConsumer, measurementOrcalibrationTabs);
                        break;
                    case "SEVENEXCELLENCE":
                        GetSevenExcellenceTabs(instrumentConfigDTO, wcfConsumer, measurementOrcalibrationTabs);
                        break;
                    case "PRO2GO PH":
                        GetPro2GoTabs(instrumentConfigDTO, wcfConsumer, measurementOrcalibrationTabs);
                        break;
                    case "SEVENDIRECT":
                        GetSevenDirectTabs(instrumentConfigDTO, wcfConsumer, strInstrumentData, measurementOrcalibrationTabs);
                        break;
                    case "ALL":
                        GetAllInstrumentViewTabs(instrumentConfigDTO, wcfConsumer, strInstrumentData, measurementOrcalibrationTabs);
                        break;
                    // Any non-empty type not listed above still gets a tab pair from the default
                    // helper, so an unknown instrument never returns an empty collection.
                    default:
                        GetDefaultTabs(instrumentConfigDTO, wcfConsumer, measurementOrcalibrationTabs);
                        break;
                }
               
            }                

            // The caller must handle an empty collection, which can come back either from an empty
            // type or from a data string that matched none of a helper's substrings.
            return measurementOrcalibrationTabs;
        }

        /// <summary>
        /// Gets the default tabs.
        /// </summary>
        /// <param name="instrumentConfigDTO">The instrument configuration dto.</param>
        /// <param name="wcfConsumer">The WCF consumer.</param>
        /// <param name="measurementOrcalibrationTabs">The measurement orcalibration tabs.</param>
        private static void GetDefaultTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            // The fallback pair uses ISETabs ids with MeasurementModes.PhIon and the FiveEasy tag.
            // It adds the measurement tab first and then the calibration tab, the same order every
            // helper keeps.
            measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ISETabs.Measurement, MeasurementModes.PhIon, PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ISETabs.Calibration, MeasurementModes.PhIon, PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
        }

        /// <summary>
        /// Adds tabs only when the instrument data contains "ALL". Otherwise the collection stays
        /// empty. The ids come from the MultiMethod* members of each tab enum, and the branch gives
        /// seven tabs in all.
        /// </summary>
        private static void GetAllInstrumentViewTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, string strInstrumentData, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            if (strInstrumentData.Contains("ALL"))
            {
                // Every mode is shown through the multi-method view models here, one measurement
                // and calibration pair per mode, tagged with PhInstrumentType.ALL.
                measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)PH_Tabs.MultiMethodMeasurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)PH_Tabs.MultiMethodCalibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));

                measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)ConductivityTabs.MultiMethodMeasurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)ConductivityTabs.MultiMethodCalibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));

                measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)OxygenTabs.MultiMethodMeasurement, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)OxygenTabs.MultiMethodCalibration, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));

                // The batch mode gets only a measurement tab here and has no calibration tab to go
                // with it.
                measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)BatchTabs.MultiMethodMeasurement, MeasurementModes.Batch, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));

                // A single verification tab closes the list. It is a plain
                // VerificationTabViewModel, not a multi-method one, and is keyed to PH_Tabs with
                // MeasurementModes.Ph.
                measurementOrcalibrationTabs.Add(new VerificationTabViewModel((int)PH_Tabs.MultiMethodVerification, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.ALL, wcfConsumer, instrumentConfigDTO));
            }
        }

        /// <summary>
        /// The else-if chain means the first substring found wins, and data that contains none of
        /// the four model strings adds no tabs. Every branch ends with the same pH verification
        /// tab. SD23 gets pH and conductivity pairs, five tabs in all, while SD20, SD30 and SD50
        /// get one pair each, three tabs in all.
        /// </summary>
        private static void GetSevenDirectTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, string strInstrumentData, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            if (strInstrumentData.Contains("SEVENDIRECT SD23"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));

                // Only the SD23 branch adds this conductivity pair on top of the pH pair, so it is
                // the only SevenDirect variant with both modes.
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));


                measurementOrcalibrationTabs.Add(new VerificationTabViewModel((int)PH_Tabs.Verification, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVENDIRECT SD20"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));

                measurementOrcalibrationTabs.Add(new VerificationTabViewModel((int)PH_Tabs.Verification, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVENDIRECT SD30"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));

                // The verification tab uses PH_Tabs.Verification and MeasurementModes.Ph here as
                // well, even though this variant's other tabs are conductivity tabs.
                measurementOrcalibrationTabs.Add(new VerificationTabViewModel((int)PH_Tabs.Verification, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVENDIRECT SD50"))
            {
                // This variant takes its tab ids from ISETabs but passes MeasurementModes.Ph,
                // unlike the other ISETabs users, which pass PhIon.
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ISETabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ISETabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));

                measurementOrcalibrationTabs.Add(new VerificationTabViewModel((int)PH_Tabs.Verification, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenDirect, wcfConsumer, instrumentConfigDTO));
            }

        }

        /// <summary>
        /// Always adds one pH measurement and calibration pair tagged Pro2Go. The instrument data
        /// is not consulted.
        /// </summary>
        private static void GetPro2GoTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.Pro2Go, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.Pro2Go, wcfConsumer, instrumentConfigDTO));
        }

        /// <summary>
        /// Uses the multi-method view models for every mode, but takes the plain Measurement and
        /// Calibration members of each tab enum rather than the MultiMethod* members used in the
        /// "ALL" view. The branch gives seven tabs, and the batch mode has only a measurement tab.
        /// There is no verification tab.
        /// </summary>
        private static void GetSevenExcellenceTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)ISETabs.Measurement, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)ISETabs.Calibration, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));

            measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));

            measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)OxygenTabs.Measurement, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new MultiMethodCalibrationTabViewModel((int)OxygenTabs.Calibration, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));

            measurementOrcalibrationTabs.Add(new MultiMethodMeasurementTabViewModel((int)BatchTabs.Measurement, MeasurementModes.Batch, EasyDirect.Common.Enums.PhInstrumentType.SevenExcellence, wcfConsumer, instrumentConfigDTO));
        }

        /// <summary>
        /// Always adds four tabs, a pH pair followed by a conductivity pair, both tagged
        /// SevenCompactDuo. No substring test is made.
        /// </summary>
        private static void GetSevenCompactDuoTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenCompactDuo, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenCompactDuo, wcfConsumer, instrumentConfigDTO));

            measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenCompactDuo, wcfConsumer, instrumentConfigDTO));
            measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenCompactDuo, wcfConsumer, instrumentConfigDTO));
        }

        /// <summary>
        /// Picks one variant by the first substring found in the chain, and each variant yields
        /// exactly one measurement and calibration pair. Data matching none of the three strings
        /// leaves the collection empty.
        /// </summary>
        private static void GetSevenCompactTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, string strInstrumentData, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            if (strInstrumentData.Contains("SEVENCOMPACT PH S210"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVENCOMPACT PH/ION S220"))
            {
                // The pH/ion variant switches to ISETabs ids and MeasurementModes.PhIon, whereas
                // the S210 variant above uses PH_Tabs with plain Ph.
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ISETabs.Measurement, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ISETabs.Calibration, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVENCOMPACT CONDUCTIVITY"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.SevenCompact, wcfConsumer, instrumentConfigDTO));
            }
        }

        /// <summary>
        /// Chooses the pH pair or the conductivity pair, both tagged FiveEasy, by which model
        /// string the data contains. The pH test runs first. If neither string is found, nothing is
        /// added.
        /// </summary>
        private static void GetFiveEasyPlusTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, string strInstrumentData, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            if (strInstrumentData.Contains("FIVEEASY PLUS PH"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)PH_Tabs.Measurement, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)PH_Tabs.Calibration, MeasurementModes.Ph, EasyDirect.Common.Enums.PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("FIVEEASY PLUS CONDUCTIVITY"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.FiveEasy, wcfConsumer, instrumentConfigDTO));
            }
        }

        /// <summary>
        /// Tests for the pH, conductivity and dissolved oxygen variants in that order, and the
        /// first match decides. The pH variant uses ISETabs ids with MeasurementModes.PhIon, the
        /// oxygen variant uses OxygenTabs ids with MeasurementModes.Do, and data matching none of
        /// the strings adds no tabs.
        /// </summary>
        private static void GetSeven2GoProTabs(InstrumentConfigurationDto instrumentConfigDTO, IWCFConsumer wcfConsumer, string strInstrumentData, ObservableCollection<BaseTabViewModal> measurementOrcalibrationTabs)
        {
            if (strInstrumentData.Contains("SEVEN2GO PRO PH"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ISETabs.Measurement, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ISETabs.Calibration, MeasurementModes.PhIon, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVEN2GO PRO CONDUCTIVITY"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)ConductivityTabs.Measurement, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)ConductivityTabs.Calibration, MeasurementModes.Conductivity, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
            }
            else if (strInstrumentData.Contains("SEVEN2GO PRO DISSOLVED OXYGEN"))
            {
                measurementOrcalibrationTabs.Add(new MeasurementTabViewModel((int)OxygenTabs.Measurement, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
                measurementOrcalibrationTabs.Add(new CalibrationTabViewModel((int)OxygenTabs.Calibration, MeasurementModes.Do, EasyDirect.Common.Enums.PhInstrumentType.Seven2GoPro, wcfConsumer, instrumentConfigDTO));
            }
        }
    }
}

/*
 * Turns enum values from the ClassFromXsd types into the display strings used for export: units,
 * ion names and charges, temperature correction and capture, endpoint format and criteria, result
 * status, reference temperature and calibration mode. Units, ion names and fixed ion charges come
 * from read-only dictionaries, and the other values go through switch statements. Every getter
 * falls back to string.Empty for a value it does not handle, so callers get an empty field rather
 * than an exception. The class holds no state beyond those read-only tables, so its methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect
{
    // A static class to map enumeration values to their corresponding string values.
    internal static class EnumStringValueMapper
    {
        /// <summary>
        /// Display text for each measurement unit, keyed by enum value. eCommonUnit_None maps to an
        /// empty string. GetUnitString also returns string.Empty for a unit missing from this
        /// table, so callers cannot tell an unmapped unit from eCommonUnit_None.
        /// </summary>
        private static readonly Dictionary<ECommonUnit, string> CommonUnitStringMap = new Dictionary<ECommonUnit, string>
        {
            [ECommonUnit.eCommonUnit_None] = string.Empty,
            [ECommonUnit.eCommonUnit_pH] = "pH",
            [ECommonUnit.eCommonUnit_mV] = "mV",
            [ECommonUnit.eCommonUnit_Rel_mV] = "Rel.mV",
            [ECommonUnit.eCommonUnit_mg_L] = "mg/L",
            [ECommonUnit.eCommonUnit_ppm] = "ppm",
            [ECommonUnit.eCommonUnit_mol_L] = "mol/L",
            [ECommonUnit.eCommonUnit_mmol_L] = "mmol/L",
            [ECommonUnit.eCommonUnit_pX] = "pX",
            [ECommonUnit.eCommonUnit_Percent] = "%",
            [ECommonUnit.eCommonUnit_uS_cm] = "µS/cm",
            [ECommonUnit.eCommonUnit_mS_cm] = "mS/cm",
            [ECommonUnit.eCommonUnit_S_m] = "S/m",
            [ECommonUnit.eCommonUnit_uS_m] = "µS/m",
            [ECommonUnit.eCommonUnit_mS_m] = "mS/m",
            [ECommonUnit.eCommonUnit_g_L] = "g/L",
            [ECommonUnit.eCommonUnit_ppt_permillage] = "ppt (‰)",
            [ECommonUnit.eCommonUnit_ppt] = "ppt (‰)",
            [ECommonUnit.eCommonUnit_psu] = "psu",
            [ECommonUnit.eCommonUnit_MOhm_cm] = "MΩ.cm",
            [ECommonUnit.eCommonUnit_kOhm_cm] = "KΩ.cm",
            [ECommonUnit.eCommonUnit_Ohm_cm] = "Ω.cm",
            [ECommonUnit.eCommonUnit_Centigrade] = "°C",
            [ECommonUnit.eCommonUnit_degree_fahrenheit] = "°F",
            [ECommonUnit.eCommonUnit_MOhm] = "M.Ω",
            [ECommonUnit.eCommonUnit_kOhm] = "K.Ω",
            [ECommonUnit.eCommonUnit_Ohm] = "Ω",
            [ECommonUnit.eCommonUnit_Second] = "s"
        };

        private static readonly Dictionary<EIonType, string> IonTypeStringMap = new Dictionary<EIonType, string>
        {
            [EIonType.eIonType_Ag_Plus] = "Ag\u207A",
            [EIonType.eIonType_Ba_2Plus] = "Ba\u00B2\u207A",
            [EIonType.eIonType_BF4_Minus] = "BF\u2084\u207B",
            [EIonType.eIonType_Br_Minus] = "Br\u207B",
            [EIonType.eIonType_Ca_2Plus] = "Ca\u00B2\u207A",
            [EIonType.eIonType_Cd_2Plus] = "Cd\u00B2\u207A",
            [EIonType.eIonType_Ci_Minus] = "Cl\u207B",
            [EIonType.eIonType_CN_Minus] = "CN\u207B",
            [EIonType.eIonType_Cu_2Plus] = "Cu\u00B2\u207A",
            [EIonType.eIonType_F_Minus] = "F\u207B",
            [EIonType.eIonType_I_Minus] = "I\u207B",
            [EIonType.eIonType_K_Plus] = "K\u207A",
            [EIonType.eIonType_Li_Plus] = "Li\u207A",
            [EIonType.eIonType_Na_Plus] = "Na\u207A",
            [EIonType.eIonType_NH4_Plus] = "NH\u2084\u207A",
            [EIonType.eIonType_NO3_Minus] = "NO\u2083\u207B",
            [EIonType.eIonType_Pb_2Plus] = "Pb\u00B2\u207A",
            [EIonType.eIonType_S_2Minus] = "S\u00B2\u207B",
            [EIonType.eIonType_SCN_Minus] = "SCN\u207B",
            [EIonType.eIonType_other] = "Other",
            [EIonType.eIonType_Max] = string.Empty
        };

        /// <summary>
        /// Signed charge text for each ion type, read only by GetIonChargeFromType. The entry for
        /// eIonType_other is never returned, because that method replaces it with the charge taken
        /// from its EIonCharge argument. eIonType_Max maps to an empty string.
        /// </summary>
        private static readonly Dictionary<EIonType, string> IonTypeChargeMap = new Dictionary<EIonType, string>
        {
            [EIonType.eIonType_Ag_Plus] = "+1",
            [EIonType.eIonType_Ba_2Plus] = "+2",
            [EIonType.eIonType_BF4_Minus] = "-1",
            [EIonType.eIonType_Br_Minus] = "-1",
            [EIonType.eIonType_Ca_2Plus] = "+2",
            [EIonType.eIonType_Cd_2Plus] = "+2",
            [EIonType.eIonType_Ci_Minus] = "-1",
            [EIonType.eIonType_CN_Minus] = "-1",
            [EIonType.eIonType_Cu_2Plus] = "+2",
            [EIonType.eIonType_F_Minus] = "-1",
            [EIonType.eIonType_I_Minus] = "-1",
            [EIonType.eIonType_K_Plus] = "+1",
            [EIonType.eIonType_Li_Plus] = "+1",
            [EIonType.eIonType_Na_Plus] = "+1",
            [EIonType.eIonType_NH4_Plus] = "+1",
            [EIonType.eIonType_NO3_Minus] = "-1",
            [EIonType.eIonType_Pb_2Plus] = "+2",
            [EIonType.eIonType_S_2Minus] = "-2",
            [EIonType.eIonType_SCN_Minus] = "-1",
            [EIonType.eIonType_other] = "-1",
            [EIonType.eIonType_Max] = string.Empty
        };

        /// <summary>
        /// Maps the temperature correction mode to its label, and any value without a case gives
        /// string.Empty.
        /// </summary>
        internal static string GetTemperatureCorrection(ETemperatureCorrection temperatureCorrection)
        {
            var temperatureCorrectionString = string.Empty;

            switch (temperatureCorrection)
            {
                case ETemperatureCorrection.eTemperatureCorrection_Linear:
                    temperatureCorrectionString = "Linear";
                    break;
                case ETemperatureCorrection.eTemperatureCorrection_NonLinear:
                    temperatureCorrectionString = "Non-linear";
                    break;
                case ETemperatureCorrection.eTemperatureCorrection_Off:
                    temperatureCorrectionString = "Off";
                    break;
                case ETemperatureCorrection.eTemperatureCorrection_PureWater:
                    temperatureCorrectionString = "Pure water";
                    break;
                default:
                    temperatureCorrectionString = string.Empty;
                    break;
            }
            return temperatureCorrectionString;
        }

        /// <summary>
        /// Looks the unit up in CommonUnitStringMap. The ContainsKey check guards the indexer, so a
        /// unit missing from the table returns string.Empty instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        internal static string GetUnitString(ECommonUnit commonUnit)
        {
            var unitString = string.Empty;
            if (CommonUnitStringMap.ContainsKey(commonUnit))
            {
                unitString = CommonUnitStringMap[commonUnit];
            }
            return unitString;
        }

        /// <summary>
        /// Returns Automatic, Manual or Timed, and any other endpoint type gives string.Empty.
        /// </summary>
        internal static string GetEndPointFormat(EEndpointType endPointType)
        {
            var endPointFormat = string.Empty;

            switch (endPointType)
            {
                case EEndpointType.eEndpointType_Auto:
                    endPointFormat = "Automatic";
                    break;
                case EEndpointType.eEndpointType_Manual:
                    endPointFormat = "Manual";
                    break;
                case EEndpointType.eEndpointType_Timed:
                    endPointFormat = "Timed";
                    break;
                default:
                    endPointFormat = string.Empty;
                    break;
            }
            return endPointFormat;
        }

        /// <summary>
        /// Takes the ion name from IonTypeStringMap with the same ContainsKey guard as
        /// GetUnitString, so an unmapped ion type returns string.Empty.
        /// </summary>
        internal static string GetIonType(EIonType ionType)
        {
            var ionTypeString = string.Empty;

            if (IonTypeStringMap.ContainsKey(ionType))
            {
                ionTypeString = IonTypeStringMap[ionType];
            }
            return ionTypeString;
        }

        /// <summary>
        /// Builds the charge text for an ion. For listed ions the fixed table decides and ioncharge
        /// is ignored, while for eIonType_other the separate charge decides. Example:
        /// (eIonType_Ca_2Plus, any charge) gives +2, (eIonType_other, eIonChargeid_Plus3) gives +3
        /// and (eIonType_other, eIonChargeid_Max) gives an empty string.
        /// </summary>
        internal static string GetIonChargeFromType(EIonType ionType, EIonCharge ioncharge)
        {
            var chargeFromType = string.Empty;

            if (IonTypeChargeMap.ContainsKey(ionType))
            {
                chargeFromType = IonTypeChargeMap[ionType];
            }

            // Runs after the table lookup, so it overwrites the -1 stored for eIonType_other.
            if (ionType.Equals(EIonType.eIonType_other))
            {
                chargeFromType = GetIonCharge(ioncharge);
            }

            return chargeFromType;
        }
        /// <summary>
        /// Turns an EIonCharge into signed text from -3 to +3, while eIonChargeid_Max and any
        /// unlisted value give string.Empty. It is private and is reached only through
        /// GetIonChargeFromType.
        /// </summary>
        private static string GetIonCharge(EIonCharge ioncharge)
        {
            var ionCharge = string.Empty;

            switch (ioncharge)
            {
                case EIonCharge.eIonChargeid_Minus3:
                    ionCharge = "-3";
                    break;
                case EIonCharge.eIonChargeid_Minus2:
                    ionCharge = "-2";
                    break;
                case EIonCharge.eIonChargeid_Minus1:
                    ionCharge = "-1";
                    break;
                case EIonCharge.eIonChargeid_Plus1:
                    ionCharge = "+1";
                    break;
                case EIonCharge.eIonChargeid_Plus2:
                    ionCharge = "+2";
                    break;
                case EIonCharge.eIonChargeid_Plus3:
                    ionCharge = "+3";
                    break;
                case EIonCharge.eIonChargeid_Max:
                    ionCharge = string.Empty;
                    break;
                default:
                    ionCharge = string.Empty;
                    break;
            }
            return ionCharge;
        }

        /// <summary>
        /// Label for the endpoint stability criteria: Strict, Standard or Fast, otherwise
        /// string.Empty.
        /// </summary>
        internal static string GetEndPointCriteria(EStabilityCriteria stabilityCriteria)
        {
            var endPointCriteria = string.Empty;

            switch (stabilityCriteria)
            {
                case EStabilityCriteria.eStabilityCriteria_Strict:
                    endPointCriteria = "Strict";
                    break;
                case EStabilityCriteria.eStabilityCriteria_Standard:
                    endPointCriteria = "Standard";
                    break;
                case EStabilityCriteria.eStabilityCriteria_Fast:
                    endPointCriteria = "Fast";
                    break;
                default:
                    endPointCriteria = string.Empty;
                    break;
            }
            return endPointCriteria;
        }

        /// <summary>
        /// Result status label. Two labels differ from their enum names: eResultStatus_OK_Partial
        /// shows as OK* and eResultStatus_User_Abort shows as Terminated. Any other value gives
        /// string.Empty.
        /// </summary>
        internal static string GetStatus(EResultStatus resultStatus)
        {
            var status = string.Empty;

            switch (resultStatus)
            {
                case EResultStatus.eResultStatus_Error:
                    status = "Error";
                    break;
                case EResultStatus.eResultStatus_Failed:
                    status = "Failed";
                    break;
                case EResultStatus.eResultStatus_OK:
                    status = "OK";
                    break;
                case EResultStatus.eResultStatus_OK_Partial:
                    status = "OK*";
                    break;
                case EResultStatus.eResultStatus_User_Abort:
                    status = "Terminated";
                    break;
                default:
                    status = string.Empty;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Temperature capture label. eTemperatureCapture_ATC becomes ATC (int) while
        /// eTemperatureCapture_Auto becomes plain ATC, so the two stay apart in the output. MTC
        /// keeps its name and anything else is empty.
        /// </summary>
        internal static string GetTemperatureCapture(ETemperatureCapture temperatureCapture)
        {
            var temperatureCaptureString = string.Empty;

            switch (temperatureCapture)
            {
                case ETemperatureCapture.eTemperatureCapture_ATC:
                    temperatureCaptureString = "ATC (int)";
                    break;
                case ETemperatureCapture.eTemperatureCapture_MTC:
                    temperatureCaptureString = "MTC";
                    break;
                case ETemperatureCapture.eTemperatureCapture_Auto:
                    temperatureCaptureString = "ATC";
                    break;
                default:
                    temperatureCaptureString = string.Empty;
                    break;
            }
            return temperatureCaptureString;
        }

        /// <summary>
        /// Returns the reference temperature as a number in the caller's display unit. Only the
        /// exact string °C, which GetUnitString gives for eCommonUnit_Centigrade, keeps the Celsius
        /// figure. Any other string, including empty or null, gives the Fahrenheit equivalent.
        /// Example: eRefTemperatureC_25 gives 25 with °C and 77 with °F (25 × 9/5 + 32).
        /// </summary>
        internal static string GetReferenceTemperature(ERefTemperatureC referenecTemperature, string temperatureUnit)
        {
            var referenceTemperature = string.Empty;

            switch (referenecTemperature)
            {
                case ERefTemperatureC.eRefTemperatureC_20:
                    referenceTemperature = temperatureUnit == "°C" ? "20" : "68";
                    break;
                case ERefTemperatureC.eRefTemperatureC_25:
                    referenceTemperature = temperatureUnit == "°C" ? "25" : "77";
                    break;
                default:
                    referenceTemperature = string.Empty;
                    break;
            }

            return referenceTemperature;
        }

        /// <summary>
        /// Calibration mode label: Linear, or Segmented for eCalibrationMode_Segment, and
        /// string.Empty for other values.
        /// </summary>
        internal static string GetCalibrationMode(ECalibrationMode calMode)
        {
            var calibrationMode = string.Empty;

            switch (calMode)
            {
                case ECalibrationMode.eCalibrationMode_Linear:
                    calibrationMode = "Linear";
                    break;
                case ECalibrationMode.eCalibrationMode_Segment:
                    calibrationMode = "Segmented";
                    break;
                default:
                    calibrationMode = string.Empty;
                    break;
            }

            return calibrationMode;
        }
    }
}

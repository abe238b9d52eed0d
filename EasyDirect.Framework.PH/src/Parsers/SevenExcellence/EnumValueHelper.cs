/*
 * Static lookups that turn coded instrument values into the display text used by the
 * SevenExcellence parsers. Most methods take the code as a string, parse it to an int and switch
 * on the matching enum member. Others take the enum, or a short, directly. The methods are
 * independent and keep no state apart from the read-only unit map. Unknown codes mostly give an
 * empty string. The exceptions are GetSampleType, which returns its input, and the string overload
 * of GetEndPointFormat, which throws on null or non-numeric text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    static class EnumValueHelper
    {
        /// <summary>
        /// Unit text for each ECommonUnit member listed, read by GetUnit and GetUnitString. The
        /// strings are the same as those in the switch in GetUnit.CommonUnit, so a unit added to
        /// one has to be added to the other for both to agree. Two pairs share text: PPT and TDSPPT
        /// both give "ppt (‰)", and Percent and PercentPerCenti both give "%". Because of that, the
        /// text cannot be mapped back to a single unit.
        /// </summary>
        private static readonly Dictionary<ECommonUnit, string> CommonUnitStringMap = new Dictionary<ECommonUnit, string>
        {
            {ECommonUnit.eCommonUnitid_CommonUnit_None, string.Empty},
            {ECommonUnit.eCommonUnitid_CommonUnit_PSU, "psu"},
            {ECommonUnit.eCommonUnitid_CommonUnit_PPT, "ppt (‰)"},
            {ECommonUnit.eCommonUnitid_CommonUnit_TDSPPT, "ppt (‰)"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MMOLL, "mmol/L"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MOLL, "mol/L"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MgL, "mg/L"},
            {ECommonUnit.eCommonUnitid_CommonUnit_PPM, "ppm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Percent, "%"},
            {ECommonUnit.eCommonUnitid_CommonUnit_PX, "pX"},
            {ECommonUnit.eCommonUnitid_CommonUnit_PH, "pH"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MV, "mV"},
            {ECommonUnit.eCommonUnitid_CommonUnit_RelMV, "Rel.mV"},
            {ECommonUnit.eCommonUnitid_CommonUnit_USCM, "µS/cm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MSCM, "mS/cm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_SPerM, "S/m"},
            {ECommonUnit.eCommonUnitid_CommonUnit_USPerM, "µS/m"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MSPerM, "mS/m"},
            {ECommonUnit.eCommonUnitid_CommonUnit_GPerL, "g/L"},
            {ECommonUnit.eCommonUnitid_CommonUnit_mBar, "mbar"},
            {ECommonUnit.eCommonUnitid_CommonUnit_hPa, "hPa"},
            {ECommonUnit.eCommonUnitid_CommonUnit_mmHg, "mmHg"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Atm, "atm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_KOCM, "KΩ.cm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MOCM, "MΩ.cm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_OCM, "Ω.cm"},
            {ECommonUnit.eCommonUnitid_CommonUnit_GPerMOL, "g/Mol"},
            {ECommonUnit.eCommonUnitid_CommonUnit_CellConstant, "CC"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MVPerPH, "mV/pH"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MVPerPX, "mV/pX"},
            {ECommonUnit.eCommonUnitid_CommonUnit_ML, "mL"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Celsius, "°C"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Fahrenheit, "°F"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Ohm, "Ω"},
            {ECommonUnit.eCommonUnitid_CommonUnit_Seconds, "s"},
            {ECommonUnit.eCommonUnitid_CommonUnit_V, "V"},
            {ECommonUnit.eCommonUnitid_CommonUnit_PercentPerCenti, "%"},
            {ECommonUnit.eCommonUnitid_CommonUnit_KOhm, "K.Ω"},
            {ECommonUnit.eCommonUnitid_CommonUnit_MOhm, "M.Ω"}
        };

        /// <summary>
        /// Maps a numeric temperature-correction code to its label. Text that does not parse as an
        /// int returns an empty string, and so does any code outside the four listed methods.
        /// </summary>
        internal static string GetTemperatureCorrection(string temperatureCorrection)
        {
            string tempCorr = string.Empty;
            int tempCorrIndex;
            if (int.TryParse(temperatureCorrection, out tempCorrIndex))
            {
                switch (tempCorrIndex)
                {
                    case (int)ETemperatureCorrMethod.eTemperatureCorrMethod_Linear:
                        tempCorr = "Linear";
                        break;
                    case (int)ETemperatureCorrMethod.eTemperatureCorrMethod_NonLinear:
                        tempCorr = "Non-linear";
                        break;
                    case (int)ETemperatureCorrMethod.eTemperatureCorrMethod_Off:
                        tempCorr = "Off";
                        break;
                    case (int)ETemperatureCorrMethod.eTemperatureCorrMethod_PureWater:
                        tempCorr = "Pure water";
                        break;
                    default:
                        tempCorr = string.Empty;
                        break;
                }
            }
            return tempCorr;
        }

        /// <summary>
        /// Maps a charge index from 0 to 5 onto charge text: 0 gives "-3", 5 gives "3+", and 3
        /// gives "+" with no digit. The TryParse result is not checked, so empty, null or
        /// non-numeric text leaves the value at 0 and returns "-3". Numbers outside 0 to 5 return
        /// an empty string.
        /// </summary>
        internal static string GetIonCharge(string ionCharge)
        {
            int.TryParse(ionCharge, out int ionChargeEnumValue);
            string strIonCharge;
            switch (ionChargeEnumValue)
            {
                case 0:
                    strIonCharge = "-3";
                    break;
                case 1:
                    strIonCharge = "-2";
                    break;
                case 2:
                    strIonCharge = "-1";
                    break;
                case 3:
                    strIonCharge = "+";
                    break;
                case 4:
                    strIonCharge = "2+";
                    break;
                case 5:
                    strIonCharge = "3+";
                    break;
                default:
                    strIonCharge = string.Empty;
                    break;
            }

            return strIonCharge;
        }

        /// <summary>
        /// Returns "Automatic" or "Manual" for the two barometric capture codes. Unparsable text or
        /// any other code gives an empty string.
        /// </summary>
        internal static string GetBarometricCapture(string barometricCapture)
        {
            string barCapture = string.Empty;
            int barCaptureIndex;
            if (int.TryParse(barometricCapture, out barCaptureIndex))
            {
                switch (barCaptureIndex)
                {
                    case (int)EBarometricCapture.eBarmetricCapture_Automatic:
                        barCapture = "Automatic";
                        break;
                    case (int)EBarometricCapture.eBarmetricCapture_Manual:
                        barCapture = "Manual";
                        break;
                    default:
                        barCapture = string.Empty;
                        break;
                }
            }
            return barCapture;
        }

        /// <summary>
        /// Names the incremental method variant: sample or standard, addition or subtraction.
        /// Unparsable text or an unlisted code gives an empty string.
        /// </summary>
        internal static string GetIncrementType(string increamentalType)
        {
            string increType = string.Empty;
            int increTypeIndex;
            if (int.TryParse(increamentalType, out increTypeIndex))
            {
                switch (increTypeIndex)
                {
                    case (int)EIncrementalType.eIncrementalType_SampleAdd:
                        increType = "Sample addition";
                        break;
                    case (int)EIncrementalType.eIncrementalType_SampleSub:
                        increType = "Sample subtraction";
                        break;
                    case (int)EIncrementalType.eIncrementalType_StandardAdd:
                        increType = "Standard addition";
                        break;
                    case (int)EIncrementalType.eIncrementalType_StandardSub:
                        increType = "Standard subtraction";
                        break;
                    default:
                        increType = string.Empty;
                        break;
                }
            }
            return increType;
        }

        /// <summary>
        /// Parses a unit code and looks it up in CommonUnitStringMap through GetUnit.
        /// Enum.IsDefined rejects numbers that have no ECommonUnit member, so they return an empty
        /// string instead of being cast. Text that fails to parse leaves the value 0, which is then
        /// looked up like any other code if ECommonUnit defines 0.
        /// </summary>
        internal static string GetUnitString(string unit)
        {
            int.TryParse(unit, out int unitEnumValue);
            return !Enum.IsDefined(typeof(ECommonUnit), unitEnumValue) ? string.Empty : GetUnit((ECommonUnit)unitEnumValue);
        }

        /// <summary>
        /// Looks the unit up in CommonUnitStringMap. A member missing from the map returns an empty
        /// string, so the indexer never throws KeyNotFoundException here.
        /// </summary>
        internal static string GetUnit(ECommonUnit commonUnit)
        {
            string unit = string.Empty;
            if (CommonUnitStringMap.ContainsKey(commonUnit))
            {
                unit = CommonUnitStringMap[commonUnit];
            }
            return unit;
        }

        /// <summary>
        /// Matches the code as exact text, not as a parsed number, so " 1" or "01" fall to the
        /// default. Unlike the other lookups, an unknown value is returned unchanged, and null
        /// stays null, rather than being emptied.
        /// </summary>
        internal static string GetSampleType(string sampleId)
        {
            string sampType;
            switch (sampleId)
            {
                case "0":
                    sampType = "Blank";
                    break;
                case "1":
                    sampType = "Seeded blank";
                    break;
                case "2":
                    sampType = "Standard";
                    break;
                case "3":
                    sampType = "Sample";
                    break;
                default:
                    sampType = sampleId;
                    break;
            }

            return sampType;
        }

        /// <summary>
        /// Reduces a result quality to its endpoint kind. All four automatic-endpoint variants give
        /// "Automatic", and the manual, timed and set-value qualities give their own labels. Draft
        /// values and unlisted qualities give an empty string. GetEndPointCriteria supplies the
        /// detail for the automatic cases.
        /// </summary>
        internal static string GetEndPointFormat(EResultQuality enumResultQuality)
        {
            string endfformat;
            switch (enumResultQuality)
            {
                case EResultQuality.eAutoEndpoint_Fast:
                    endfformat = "Automatic";
                    break;
                case EResultQuality.eAutoEndpoint_Normal:
                    endfformat = "Automatic";
                    break;
                case EResultQuality.eAutoEndpoint_Strict:
                    endfformat = "Automatic";
                    break;
                case EResultQuality.eAutoEndpoint_UserDef:
                    endfformat = "Automatic";
                    break;
                case EResultQuality.eDraftValue:
                    endfformat = string.Empty;
                    break;
                case EResultQuality.eDraftValue_Stable:
                    endfformat = string.Empty;
                    break;
                case EResultQuality.eManualEndpoint:
                    endfformat = "Manual";
                    break;
                case EResultQuality.eTimedEndpoint:
                    endfformat = "Timed";
                    break;
                case EResultQuality.eSetValue:
                    endfformat = "Set Value";
                    break;
                default:
                    endfformat = string.Empty;
                    break;
            }

            return endfformat;
        }

        /// <summary>
        /// Gives the same labels for an endpoint-format code passed as text. It uses int.Parse with
        /// the invariant culture, so the caller must pass a valid integer string: null throws
        /// ArgumentNullException, non-numeric text throws FormatException and too-large numbers
        /// throw OverflowException. Numbers outside the three listed codes return an empty string.
        /// </summary>
        internal static string GetEndPointFormat(string endPointFormat)
        {
            string endfformat;
            switch (int.Parse(endPointFormat, CultureInfo.InvariantCulture))
            {
                case (int)EEndPointFormat.eEndPointFormat_Automatic:
                    endfformat = "Automatic";
                    break;
                case (int)EEndPointFormat.eEndPointFormat_Manual:
                    endfformat = "Manual";
                    break;
                case (int)EEndPointFormat.eEndPointFormat_Timed:
                    endfformat = "Timed";
                    break;
                default:
                    endfformat = string.Empty;
                    break;
            }

            return endfformat;
        }

        /// <summary>
        /// Gives the strictness of an automatic endpoint: Fast, Standard, Strict or User Defined.
        /// Every other quality gives an empty string, including eSetValue, which reaches the
        /// default case. It pairs with the EResultQuality overload of GetEndPointFormat, which
        /// returns "Automatic" for exactly these four qualities.
        /// </summary>
        internal static string GetEndPointCriteria(EResultQuality enumResultQuality)
        {
            string endPointCriteria = string.Empty;

            switch (enumResultQuality)
            {
                case EResultQuality.eAutoEndpoint_Fast:
                    endPointCriteria = "Fast";
                    break;
                case EResultQuality.eAutoEndpoint_Normal:
                    endPointCriteria = "Standard";
                    break;
                case EResultQuality.eAutoEndpoint_Strict:
                    endPointCriteria = "Strict";
                    break;
                case EResultQuality.eAutoEndpoint_UserDef:
                    endPointCriteria = "User Defined";
                    break;
                case EResultQuality.eDraftValue:
                    endPointCriteria = string.Empty;
                    break;
                case EResultQuality.eDraftValue_Stable:
                    endPointCriteria = string.Empty;
                    break;
                case EResultQuality.eManualEndpoint:
                    endPointCriteria = string.Empty;
                    break;
                case EResultQuality.eTimedEndpoint:
                    endPointCriteria = string.Empty;
                    break;
                default:
                    endPointCriteria = string.Empty;
                    break;
            }

            return endPointCriteria;
        }

        /// <summary>
        /// Turns the outcome of a limit check into its label. There is no default case, so a value
        /// outside the six listed keeps the initial empty string.
        /// </summary>
        internal static string GetResultLimitState(EResultLimitState enumResultLimitState)
        {
            string resultLimitState = string.Empty;
            switch (enumResultLimitState)
            {
                case EResultLimitState.eResultLimit_InRange:
                    resultLimitState = "In Range";
                    break;
                case EResultLimitState.eResultLimit_max:
                    resultLimitState = "Maximum";
                    break;
                case EResultLimitState.eResultLimit_min:
                    resultLimitState = "Minimum";
                    break;
                case EResultLimitState.eResultLimit_NotChecked:
                    resultLimitState = "Not Checked";
                    break;
                case EResultLimitState.eResultLimit_OutLower:
                    resultLimitState = "Error (below low limit)";
                    break;
                case EResultLimitState.eResultLimit_OutUpper:
                    resultLimitState = "Error (above high limit)";
                    break;
            }
            return resultLimitState;
        }

        /// <summary>
        /// Maps a method type code to its name for the twelve listed method types. The TryParse
        /// result is ignored, so unparsable text is treated as 0 and named by whichever listed
        /// member has that value, if any. Other numbers give an empty string.
        /// </summary>
        internal static string GetMethodTypeId(string methodIdstring)
        {
            int.TryParse(methodIdstring, out int methodId);
            string methodType;
            switch (methodId)
            {
                case (int)EMethodTypeId.eMethodTypeId_BOD:
                    methodType = "BOD";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_Calibration:
                    methodType = "Calibration";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_DirectCalibration:
                    methodType = "Direct Calibration";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_DirectMeasurement:
                    methodType = "Direct Measurement";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_Incremental:
                    methodType = "Incremental";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_Interval:
                    methodType = "Interval";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_Measurement:
                    methodType = "Measurement";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_OUR:
                    methodType = "OUR";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_SensorTest:
                    methodType = "Sensor Test";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_Service:
                    methodType = "Service";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_SOUR:
                    methodType = "SOUR";
                    break;
                case (int)EMethodTypeId.eMethodTypeId_BCV:
                    methodType = "BCV";
                    break;
                default:
                    methodType = string.Empty;
                    break;
            }
            return methodType;
        }

        /// <summary>
        /// Returns the ion symbol, or "Other", for an ion type code. As in GetMethodTypeId, a
        /// failed parse leaves 0 and runs through the same switch, and a number that matches no
        /// case gives an empty string.
        /// </summary>
        internal static string GetIonType(string ionType)
        {
            int ionTypeValue;
            int.TryParse(ionType, out ionTypeValue);
            string sIonType;
            switch (ionTypeValue)
            {
                case (int)EIonType.eIonType_Ag:
                    sIonType = "Ag";
                    break;
                case (int)EIonType.eIonType_Ca:
                    sIonType = "Ca";
                    break;
                case (int)EIonType.eIonType_Cl:
                    sIonType = "Cl";
                    break;
                case (int)EIonType.eIonType_CN:
                    sIonType = "CN";
                    break;
                case (int)EIonType.eIonType_Cu:
                    sIonType = "Cu";
                    break;
                case (int)EIonType.eIonType_F:
                    sIonType = "F";
                    break;
                case (int)EIonType.eIonType_I:
                    sIonType = "I";
                    break;
                case (int)EIonType.eIonType_K:
                    sIonType = "K";
                    break;
                case (int)EIonType.eIonType_Na:
                    sIonType = "Na";
                    break;
                case (int)EIonType.eIonType_NO3:
                    sIonType = "NO3";
                    break;
                case (int)EIonType.eIonType_Other:
                    sIonType = "Other";
                    break;
                case (int)EIonType.eIonType_Pb:
                    sIonType = "Pb";
                    break;
                case (int)EIonType.eIonType_S:
                    sIonType = "S";
                    break;
                default:
                    sIonType = string.Empty;
                    break;
            }
            return sIonType;
        }

        /// <summary>
        /// Takes the mode as a short and compares it with the enum members cast to short. Only
        /// Linear and Segmented have labels; every other value gives an empty string.
        /// </summary>
        internal static string GetCalibrationMode(short calMode)
        {
            string calibrationMode = string.Empty;
            switch (calMode)
            {
                case (short)ECalibrationMode.eCalibrationMode_Linear:
                    calibrationMode = "Linear";
                    break;
                case (short)ECalibrationMode.eCalibrationMode_Segmented:
                    calibrationMode = "Segmented";
                    break;
                default:
                    calibrationMode = string.Empty;
                    break;
            }
            return calibrationMode;
        }

        /// <summary>
        /// Labels an analysis status. OKStar becomes "OK*", and statuses outside the six listed
        /// give an empty string.
        /// </summary>
        internal static string GetStatus(EAnalysisStatus enumAnalysisStatus)
        {
            string statusDescription;
            switch (enumAnalysisStatus)
            {
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_CriticalError:
                    statusDescription = "Critical Error";
                    break;
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_Error:
                    statusDescription = "Error";
                    break;
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_Failed:
                    statusDescription = "Failed";
                    break;
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_OK:
                    statusDescription = "OK";
                    break;
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_OKStar:
                    statusDescription = "OK*";
                    break;
                case EAnalysisStatus.eAnalysisStatusid_AnalysisStatus_Terminate:
                    statusDescription = "Terminate";
                    break;
                default:
                    statusDescription = string.Empty;
                    break;
            }
            return statusDescription;
        }

        /// <summary>
        /// Describes how the temperature was obtained: internal or external ATC sensor, or "MTC"
        /// for manual temperature. A failed parse leaves 0, which runs through the switch like a
        /// parsed code.
        /// </summary>
        internal static string GetTemperatureCapture(string temperatureCapture)
        {
            string tempCapture;
            int.TryParse(temperatureCapture, out int temperatureCaptureEnumTypeVal);
            switch (temperatureCaptureEnumTypeVal)
            {
                case (int)ETemperatureCapture.eTemperatureCapture_IntATCSensor:
                    tempCapture = "ATC (int)";
                    break;
                case (int)ETemperatureCapture.eTemperatureCapture_ManualTemperature:
                    tempCapture = "MTC";
                    break;
                case (int)ETemperatureCapture.eTemperatureCapture_ExtATCSensor:
                    tempCapture = "ATC (ext)";
                    break;
                default:
                    tempCapture = string.Empty;
                    break;
            }
            return tempCapture;
        }

        /// <summary>
        /// Returns the reference temperature as a number in the requested unit. Only the exact text
        /// "°C" gives Celsius. Any other unit text, including "°F", null or an empty string, gives
        /// Fahrenheit: 25 °C becomes 1.8 × 25 + 32 = 77, and 20 °C becomes 68. Codes other than the
        /// two listed return an empty string without looking at the unit.
        /// </summary>
        internal static string GetReferenceTemperature(string referenecTemperature, string temperatureUnit)
        {
            string refTemp = string.Empty;
            int.TryParse(referenecTemperature, out int referenceTemperatureType);
            switch (referenceTemperatureType)
            {
                case (int)EReferenceTemperature.eReferenceTemperature_25DegreeC:
                    if (temperatureUnit == "°C")
                    {
                        refTemp = "25";
                    }
                    else
                    {
                        refTemp = "77";
                    }
                    break;
                case (int)EReferenceTemperature.eReferenceTemperature_20DegreeC:
                    if (temperatureUnit == "°C")
                    {
                        refTemp = "20";
                    }
                    else
                    {
                        refTemp = "68";
                    }
                    break;
            }
            return refTemp;
        }

        /// <summary>
        /// Names the measurement module. The Invalid code and any unlisted code both give an empty
        /// string. A failed parse leaves 0, which goes through the switch like a parsed code.
        /// </summary>
        internal static string GetModuleType(string moduleType)
        {
            string type;
            int.TryParse(moduleType, out int moduleTypeEnumValue);
            switch (moduleTypeEnumValue)
            {
                case (int)EModuleType.eModuletype_Invalid:
                    type = string.Empty;
                    break;
                case (int)EModuleType.eModuletpye_phmV:
                    type = "pH/mV";
                    break;
                case (int)EModuleType.eModuletype_phIon:
                    type = "pH/Ion";
                    break;
                case (int)EModuleType.eModuletype_Conductiviy:
                    type = "Conductivity";
                    break;
                case (int)EModuleType.eModuleType_DO:
                    type = "DO";
                    break;
                default:
                    type = string.Empty;
                    break;
            }

            return type;
        }
    }
}

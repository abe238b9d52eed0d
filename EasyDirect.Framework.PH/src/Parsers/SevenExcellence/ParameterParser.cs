/*
 * Applies named method parameters, each holding a list of text values, to a shared
 * MultiMethodParsedData record. The constructor fills a table that maps an upper-case parameter
 * name to a handler. Parse strips any trailing digits from a parameter's name, upper-cases it,
 * finds the handler and runs it. Most handlers take the first text value and write it to the
 * measurement data, the calibration data or both. Many handlers also read flags and modes that
 * other handlers set, such as IsOtc, ThresholdFlag, IsLimitsActive, CurrentMeasurementMode and
 * IsMeasurementData, so the result depends on the order in which Parse is called for the
 * parameters.
 */
using EasyDirect.Common.Enums;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    internal class ParameterParser
    {
        /// <summary>
        /// Keys are looked up after Parse strips trailing digits and upper-cases the name, using
        /// the dictionary's default case-sensitive comparer. A key with lower-case letters or a
        /// trailing digit could therefore never match. Dictionary.Add throws on a duplicate key, so
        /// each name may be registered only once here.
        /// </summary>
        private readonly Dictionary<string, Action<param, MultiMethodParsedData>> parameterParserMapping;
        internal ParameterParser()
        {
            parameterParserMapping = new Dictionary<string, Action<param, MultiMethodParsedData>>();

            parameterParserMapping.Add("M_METHODID", (param param, MultiMethodParsedData parsedData) =>
            {
                // The method id is written to both the measurement and the calibration record, so
                // both carry the same value.
                parsedData.MultiMethodMeasurementData.MethodId = parsedData.MultiMethodCalibrationData.MethodId = GetValue(param);
            });

            parameterParserMapping.Add("M_METHODTYPEID", ParseMethodTypeIdParam);

            parameterParserMapping.Add("M_SAMPLEID", (param param, MultiMethodParsedData parsedData) =>
            {
                // The sample id is skipped for BCV results, and also when an id was already taken
                // from the result, so that id is not overwritten.
                if (!parsedData.IsBcvResult && !parsedData.IsSampleIdSetInResult)
                {
                    parsedData.MultiMethodMeasurementData.SampleId = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_COMMENT", (param param, MultiMethodParsedData parsedData) =>
            {
                if (!parsedData.IsBcvResult)
                {
                    parsedData.MultiMethodMeasurementData.SampleComment = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_SENSORNAME", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.SensorId = parsedData.MultiMethodCalibrationData.SensorId = GetValue(param);
            });

            parameterParserMapping.Add("M_TEMPSENSOR", ParseTempSensorParam);

            parameterParserMapping.Add("M_TEMPERATURECAPTURE", ParseTemperatureCaptureParam);

            parameterParserMapping.Add("M_ETEMPERATURECAPTURE", ParseEtemperatureCaptureParam);

            parameterParserMapping.Add("M_TEMPERATURECORRECTION", ParseTemperatureCorrectionParam);

            parameterParserMapping.Add("M_TEMPCORRECTION", ParseTempCorrectionParam);

            parameterParserMapping.Add("M_ALPHACOEFFICIENT", ParseAlphaCoefficientParam);

            parameterParserMapping.Add("M_OVERLAPTEMPCAPTUREFLAG", ParseOverlapTempCaptureFlagParam);

            parameterParserMapping.Add("M_BAROMETRICCAPTURE", ParseBarometricCaptureParam);

            parameterParserMapping.Add("M_BLIMITS", ParseBlimitsParam);

            parameterParserMapping.Add("M_RESULTLIMITS", ParseResultLimitsParam);

            parameterParserMapping.Add("M_UPPERLIMIT", ParseUpperLimitParam);

            parameterParserMapping.Add("M_LOWERLIMIT", ParseLowerLimitParam);

            parameterParserMapping.Add("M_UPPERTHRESHOLD", (param param, MultiMethodParsedData parsedData) =>
            {
                // Threshold limits reuse the plain UpperLimit slot and are stored only when an
                // M_THRESHOLDFLAG handled earlier set ThresholdFlag.
                if (parsedData.MultiMethodMeasurementData.ThresholdFlag)
                {
                    parsedData.MultiMethodMeasurementData.UpperLimit = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_LOWERTHRESHOLD", (param param, MultiMethodParsedData parsedData) =>
            {
                if (parsedData.MultiMethodMeasurementData.ThresholdFlag)
                {
                    parsedData.MultiMethodMeasurementData.LowerLimit = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_THRESHOLDFLAG", (param param, MultiMethodParsedData parsedData) =>
            {
                // Any value other than a case-insensitive "true", including an empty value, clears
                // the flag, and the two threshold handlers then ignore later values.
                parsedData.MultiMethodMeasurementData.ThresholdFlag = GetFlagValue(param);
            });

            parameterParserMapping.Add("M_ENDPOINTTIME", (param param, MultiMethodParsedData parsedData) =>
            {
                // The interval is kept only when an M_ENDPOINTTYPE handled earlier mapped to
                // "Timed" on either record. If the endpoint type comes later, the interval is
                // dropped.
                if (parsedData.MultiMethodMeasurementData.EndpointFormat == "Timed" ||
                    parsedData.MultiMethodCalibrationData.EndpointFormat == "Timed")
                {
                    parsedData.MultiMethodMeasurementData.EndpointInterval = parsedData.MultiMethodCalibrationData.EndpointInterval = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_ENDPOINTTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.EndpointFormat = parsedData.MultiMethodCalibrationData.EndpointFormat = EnumValueHelper.GetEndPointFormat(GetValue(param));
            });

            parameterParserMapping.Add("M_SENSORSERIALNUMBER", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.SensorSerialNumber = parsedData.MultiMethodCalibrationData.SensorSerialNumber = GetValue(param);
            });

            parameterParserMapping.Add("M_MODULESN", (param param, MultiMethodParsedData parsedData) =>
             {
                 parsedData.MultiMethodMeasurementData.ModuleSerialNumber = parsedData.MultiMethodCalibrationData.ModuleSerialNumber = GetValue(param);
             });

            parameterParserMapping.Add("M_MODULETYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.ModuleType = parsedData.MultiMethodCalibrationData.ModuleType = EnumValueHelper.GetModuleType(GetValue(param));
            });

            parameterParserMapping.Add("M_RELMVOFFSET", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.OffsetForRelmV = GetValue(param);
            });

            parameterParserMapping.Add("M_INCREMENTALTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.IncrementType = EnumValueHelper.GetIncrementType(GetValue(param));
            });

            parameterParserMapping.Add("M_SAMPLEVOLUME", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.SampleVolume = GetValue(param);
            });

            parameterParserMapping.Add("M_STANDARDVOLUME", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.StandardVolume = GetValue(param);
            });

            parameterParserMapping.Add("M_STDCONCENTRATION", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.StandardConcentration = GetValue(param);
            });

            parameterParserMapping.Add("M_ISINTERVALMODE", (param param, MultiMethodParsedData parsedData) =>
            {
                // bool.TryParse ignores case and yields false when the value does not parse, so an
                // empty or unknown value turns interval mode off.
                bool.TryParse(GetValue(param), out bool res);
                parsedData.IsIntervalModeActive = res;
            });

            parameterParserMapping.Add("M_INTERVALTIME", (param param, MultiMethodParsedData parsedData) =>
             {
                 // The interval time is read only when M_ISINTERVALMODE came earlier and was true.
                 if (parsedData.IsIntervalModeActive)
                 {
                     parsedData.MultiMethodMeasurementData.IntervalTime = GetValue(param);
                 }
             });

            parameterParserMapping.Add("M_ADDEDVOLUMEPERADD", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.VolumePerAddition = GetValue(param);
            });

            parameterParserMapping.Add("M_EIONTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodCalibrationData.IonType = parsedData.MultiMethodMeasurementData.IonType = EnumValueHelper.GetIonType(GetValue(param));
                // A non-empty ion type switches the current mode to PhIon. Later handlers that
                // test CurrentMeasurementMode, such as those for TDS factor, reference temperature
                // and salinity, then treat the data as not conductivity or DO.
                if (!string.IsNullOrEmpty(parsedData.MultiMethodMeasurementData.IonType))
                {
                    parsedData.CurrentMeasurementMode = MeasurementModes.PhIon;
                }
            });

            parameterParserMapping.Add("M_EIONCHARGE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodCalibrationData.IonCharge = parsedData.MultiMethodMeasurementData.IonCharge = EnumValueHelper.GetIonCharge(GetValue(param));
            });

            parameterParserMapping.Add("M_REFTEMPERATURE", ParseRefTemperatureParam);

            parameterParserMapping.Add("M_REFTEMP", ParseRefTempParam);

            parameterParserMapping.Add("M_CONDSTANDARD", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodCalibrationData.Standard = GetValue(param);
            });

            parameterParserMapping.Add("M_TDSFACTOR", (param param, MultiMethodParsedData parsedData) =>
            {

                // Both conditions depend on earlier parameters: the mode must already be
                // Conductivity, and M_CONDMODE must already have set the TDS conductivity mode.
                if (parsedData.CurrentMeasurementMode.Equals(MeasurementModes.Conductivity) &&
                    parsedData.ConductivityMode.Equals(ECondMode.eCondModeid_CondMode_TDS))
                {
                    parsedData.MultiMethodMeasurementData.TdsFactor = GetValue(param);
                }
            });

            parameterParserMapping.Add("M_CALDATE", (param param, MultiMethodParsedData parsedData) =>
            {
                // Parsing it to a datetime format and from there converting it to the required format
                string calDate = DateTime.Parse(GetValue(param), CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy HH:mm", CultureInfo.InvariantCulture);
                parsedData.MultiMethodMeasurementData.LastCalibration = calDate;
            });

            parameterParserMapping.Add("M_BUFSTDUNIT", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.BufferStandardUnit = EnumValueHelper.GetUnitString(GetValue(param));
                // MethodId is the numeric method type stored by ParseMethodTypeIdParam, so
                // M_METHODTYPEID must be handled before this for the unit copy to happen.
                // BufferStandardUnit is kept in every case.
                if (parsedData.MethodId == 4)
                {
                    parsedData.MultiMethodMeasurementData.StandardConcentrationUnit = parsedData.BufferStandardUnit;
                }
            });

            parameterParserMapping.Add("M_BUFSTDDUNIT", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.BufferStandardUnit = EnumValueHelper.GetUnitString(GetValue(param));
                // Same behaviour as M_BUFSTDUNIT: the unit is always stored, and it is copied to
                // the standard concentration unit only when MethodId equals 4.
                if (parsedData.MethodId == 4)
                {
                    parsedData.MultiMethodMeasurementData.StandardConcentrationUnit = parsedData.BufferStandardUnit;
                }
            });

            parameterParserMapping.Add("M_SENSORTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                string sensorType = GetValue(param);
                // This is an exact string comparison, so any other value, including an empty one,
                // sets IsIonSensor to false.
                parsedData.IsIonSensor = (sensorType == "4");
            });

            parameterParserMapping.Add("M_MEASTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                int.TryParse(GetValue(param), out int measurementType);
                // The index comes from the last character of the untrimmed name. For example,
                // "M_MEASTYPE2" with value "3" stores 3 in slot 1. The name must end in a digit of
                // 1 or more, because a missing digit parses as 0 and gives index -1.
                int.TryParse(param.name.Substring(param.name.Length - 1), out int typeNumber);
                parsedData.MeasurementTypes[typeNumber - 1] = measurementType;
            });

            parameterParserMapping.Add("M_MEASUREMENTTYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                int.TryParse(GetValue(param), out int typeNumber);
                // A value that does not parse yields 0.
                parsedData.CurrentMeasurementType = typeNumber;
            });

            parameterParserMapping.Add("M_CHECKVALUEID", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.CheckValueId = GetValue(param);
            });

            parameterParserMapping.Add("M_BOTTLEID", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.BottleId = GetValue(param);
            });

            parameterParserMapping.Add("M_SAMPLETYPE", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.SampleType = EnumValueHelper.GetSampleType(GetValue(param));
            });

            parameterParserMapping.Add("M_SEEDVOLUME", (param param, MultiMethodParsedData parsedData) =>
            {
                parsedData.MultiMethodMeasurementData.SeedVolume = GetValue(param);
                parsedData.MultiMethodMeasurementData.UnitVolume = "mL";
            });

            parameterParserMapping.Add("M_BOTTLENUMBASE", (param param, MultiMethodParsedData parsedData) =>
            {
                // When Text is null, "0" is used, and a non-numeric first value also gives 0
                // through TryParse.
                int.TryParse(param.Text != null ? param.Text[0] : "0", out int bottleNumberBase);
                parsedData.NumberofBaseBottles = bottleNumberBase;
            });

            parameterParserMapping.Add("M_BOTTLENUMFOLLOW", (param param, MultiMethodParsedData parsedData) =>
            {
                int.TryParse(param.Text != null ? param.Text[0] : "0", out int bottleNumberFollow);
                parsedData.NumberofFollowBottles = bottleNumberFollow;
            });

            parameterParserMapping.Add("ELAPSEDDAYS", (param param, MultiMethodParsedData parsedData) =>
            {
                // The parameter's value is ignored, and elapsed days is always reported as "0".
                parsedData.MultiMethodMeasurementData.ElapsedDays = "0";
            });

            parameterParserMapping.Add("M_SALCORRECTIONFACTOR", (param param, MultiMethodParsedData parsedData) =>
            {
                if (parsedData.CurrentMeasurementMode.Equals(MeasurementModes.Do) && !parsedData.IsBodResult && !parsedData.IsBcvResult)
                {
                    // The unit text is appended to the raw value, so "35" becomes "35 ppt (‰)". It
                    // is kept only in DO mode and not for BOD or BCV results.
                    parsedData.MultiMethodMeasurementData.Salinity = GetValue(param) + " " + "ppt (‰)";
                }
            });

            parameterParserMapping.Add("M_CONDMODE", (param param, MultiMethodParsedData parsedData) =>
            {
                // int.Parse throws on a non-numeric value. The resulting number is cast to
                // ECondMode without checking that the enum defines it. ParseRefTempParam,
                // ParseRefTemperatureParam and the TDS handler depend on this mode.
                var mode = param.Text != null ? param.Text[0] : "0";
                parsedData.ConductivityMode = (ECondMode)(int.Parse(mode, CultureInfo.InvariantCulture));
            });

            parameterParserMapping.Add("M_KNOWNSLOPE", (param param, MultiMethodParsedData parsedData) =>
            {
            });
        }

        /// <summary>
        /// Handling either M_RESULTLIMITS or M_BLIMITS first clears both limit flags, so whichever
        /// of the two comes last decides whether the limit handlers store anything. ResultLimit is
        /// always set, to "YES" when the value parses as true and "NO" otherwise.
        /// </summary>
        private void ParseResultLimitsParam(param param, MultiMethodParsedData parsedData)
        {
            parsedData.IsLimitsActive = parsedData.IsResultLimitsActive = false;
            var resultLimits = GetValue(param);
            bool.TryParse(resultLimits, out bool isResultLimitsActive);
            parsedData.IsResultLimitsActive = isResultLimitsActive;
            parsedData.MultiMethodMeasurementData.ResultLimit = isResultLimitsActive ? "YES" : "NO";
        }

        /// <summary>
        /// This mirrors ParseResultLimitsParam but sets only IsLimitsActive and does not write
        /// ResultLimit. It also clears IsResultLimitsActive, so a later M_RESULTLIMITS is needed to
        /// turn that flag back on.
        /// </summary>
        private void ParseBlimitsParam(param param, MultiMethodParsedData parsedData)
        {
            parsedData.IsLimitsActive = parsedData.IsResultLimitsActive = false;
            var blimits = GetValue(param);
            bool.TryParse(blimits, out bool isLimitsActive);
            parsedData.IsLimitsActive = isLimitsActive;
        }

        private void ParseEtemperatureCaptureParam(param param, MultiMethodParsedData parsedData)
        {
            // When the overlap flag is already set, the capture value is ignored and "OTC" is
            // written instead. If the flag comes later, ParseOverlapTempCaptureFlagParam writes
            // "OTC" itself, so the result is "OTC" in either order.
            if (parsedData.IsOtc)
            {
                parsedData.MultiMethodMeasurementData.TemperatureCaptureMode = parsedData.MultiMethodCalibrationData.TemperatureCaptureMode = "OTC";
            }
            else
            {
                parsedData.MultiMethodMeasurementData.TemperatureCaptureMode = parsedData.MultiMethodCalibrationData.TemperatureCaptureMode = EnumValueHelper.GetTemperatureCapture(GetValue(param));
            }
        }


        private void ParseTemperatureCaptureParam(param param, MultiMethodParsedData parsedData)
        {
            // This behaves the same as ParseEtemperatureCaptureParam: the OTC flag wins over the
            // mapped capture mode on both records.
            if (parsedData.IsOtc)
            {
                parsedData.MultiMethodMeasurementData.TemperatureCaptureMode = parsedData.MultiMethodCalibrationData.TemperatureCaptureMode = "OTC";
            }
            else
            {
                parsedData.MultiMethodMeasurementData.TemperatureCaptureMode = parsedData.MultiMethodCalibrationData.TemperatureCaptureMode = EnumValueHelper.GetTemperatureCapture(GetValue(param));
            }
        }

        private void ParseRefTempParam(param param, MultiMethodParsedData parsedData)
        {
            // The reference temperature is handled only in Conductivity mode, and outside that
            // mode any earlier value is left as it was. It is cleared when temperature correction
            // was set to off or salinity mode is active, so the temperature correction parameter
            // must come first.
            if (parsedData.CurrentMeasurementMode.Equals(MeasurementModes.Conductivity))
            {
                if (!parsedData.IsTemperatureCorrectionOff && !parsedData.IsSalinityMode)
                {
                    parsedData.MultiMethodMeasurementData.ReferenceTemperature =
                       EnumValueHelper.GetReferenceTemperature(GetValue(param), parsedData.MultiMethodMeasurementData.TemperatureUnit);
                }
                else
                {
                    parsedData.MultiMethodMeasurementData.ReferenceTemperature = string.Empty;
                }
            }

        }

        private void ParseRefTemperatureParam(param param, MultiMethodParsedData parsedData)
        {
            // This applies the same rules as ParseRefTempParam. It is kept under the longer name
            // so that either name works the same way.
            if (parsedData.CurrentMeasurementMode.Equals(MeasurementModes.Conductivity))
            {
                if (!parsedData.IsTemperatureCorrectionOff && !parsedData.IsSalinityMode)
                {
                    parsedData.MultiMethodMeasurementData.ReferenceTemperature =
                       EnumValueHelper.GetReferenceTemperature(GetValue(param), parsedData.MultiMethodMeasurementData.TemperatureUnit);
                }
                else
                {
                    parsedData.MultiMethodMeasurementData.ReferenceTemperature = string.Empty;
                }
            }
        }

        private void ParseLowerLimitParam(param param, MultiMethodParsedData parsedData)
        {
            // Limits are stored only when an earlier M_BLIMITS or M_RESULTLIMITS turned a limit
            // flag on.
            if (parsedData.IsLimitsActive || parsedData.IsResultLimitsActive)
            {
                // NumberOfLimits picks the slot: 0 selects the unnumbered LowerLimit, and 1 to 10
                // select LowerLimit1 to LowerLimit10. Any other count drops the value.
                switch (parsedData.NumberOfLimits)
                {
                    case 0:
                        parsedData.MultiMethodMeasurementData.LowerLimit = GetValue(param);
                        break;
                    case 1:
                        parsedData.MultiMethodMeasurementData.LowerLimit1 = GetValue(param);
                        break;
                    case 2:
                        parsedData.MultiMethodMeasurementData.LowerLimit2 = GetValue(param);
                        break;
                    case 3:
                        parsedData.MultiMethodMeasurementData.LowerLimit3 = GetValue(param);
                        break;
                    case 4:
                        parsedData.MultiMethodMeasurementData.LowerLimit4 = GetValue(param);
                        break;
                    case 5:
                        parsedData.MultiMethodMeasurementData.LowerLimit5 = GetValue(param);
                        break;
                    case 6:
                        parsedData.MultiMethodMeasurementData.LowerLimit6 = GetValue(param);
                        break;
                    case 7:
                        parsedData.MultiMethodMeasurementData.LowerLimit7 = GetValue(param);
                        break;
                    case 8:
                        parsedData.MultiMethodMeasurementData.LowerLimit8 = GetValue(param);
                        break;
                    case 9:
                        parsedData.MultiMethodMeasurementData.LowerLimit9 = GetValue(param);
                        break;
                    case 10:
                        parsedData.MultiMethodMeasurementData.LowerLimit10 = GetValue(param);
                        break;
                    default:
                        break;
                }
            }
        }

        private void ParseUpperLimitParam(param param, MultiMethodParsedData parsedData)
        {
            if (parsedData.IsLimitsActive || parsedData.IsResultLimitsActive)
            {
                // Slot selection matches ParseLowerLimitParam: 0 selects UpperLimit, 1 to 10
                // select the numbered slots, and any other count is ignored.
                switch (parsedData.NumberOfLimits)
                {
                    case 0:
                        parsedData.MultiMethodMeasurementData.UpperLimit = GetValue(param);
                        break;
                    case 1:
                        parsedData.MultiMethodMeasurementData.UpperLimit1 = GetValue(param);
                        break;
                    case 2:
                        parsedData.MultiMethodMeasurementData.UpperLimit2 = GetValue(param);
                        break;
                    case 3:
                        parsedData.MultiMethodMeasurementData.UpperLimit3 = GetValue(param);
                        break;
                    case 4:
                        parsedData.MultiMethodMeasurementData.UpperLimit4 = GetValue(param);
                        break;
                    case 5:
                        parsedData.MultiMethodMeasurementData.UpperLimit5 = GetValue(param);
                        break;
                    case 6:
                        parsedData.MultiMethodMeasurementData.UpperLimit6 = GetValue(param);
                        break;
                    case 7:
                        parsedData.MultiMethodMeasurementData.UpperLimit7 = GetValue(param);
                        break;
                    case 8:
                        parsedData.MultiMethodMeasurementData.UpperLimit8 = GetValue(param);
                        break;
                    case 9:
                        parsedData.MultiMethodMeasurementData.UpperLimit9 = GetValue(param);
                        break;
                    case 10:
                        parsedData.MultiMethodMeasurementData.UpperLimit10 = GetValue(param);
                        break;
                    default:
                        break;
                }
            }
        }

        private void ParseBarometricCaptureParam(param param, MultiMethodParsedData parsedData)
        {
            if (parsedData.CurrentMeasurementMode.Equals(MeasurementModes.Do) || parsedData.IsBcvResult || parsedData.IsBodResult)
            {
                // A suffix of 0 or no digit, 1, or the current type number is accepted. Only
                // DO mode, BCV results and BOD results take barometric compensation.
                int.TryParse(param.name.Substring(param.name.Length - 1), out int typeNumber);
                // For example, with MeasurementTypeNumber 2, "M_BAROMETRICCAPTURE2" and
                // "M_BAROMETRICCAPTURE1" are applied, while "M_BAROMETRICCAPTURE3" is skipped. A
                // name with no digit ends in a letter, which fails to parse and gives 0, so it is
                // applied.
                if (typeNumber == 0 || typeNumber == parsedData.MeasurementTypeNumber || typeNumber == 1)
                {
                    parsedData.MultiMethodMeasurementData.BarometricCompensation =
                    EnumValueHelper.GetBarometricCapture(GetValue(param));
                }
            }
        }

        private void ParseOverlapTempCaptureFlagParam(param param, MultiMethodParsedData parsedData)
        {
            // A missing or empty Text, or a value that does not parse, is read as false. IsOtc
            // then stays false for the temperature capture handlers that come later.
            bool.TryParse(param.Text != null && param.Text.Length > 0 ? param.Text[0] : "false", out var isOtc);
            parsedData.IsOtc = isOtc;

            if (parsedData.IsOtc)
            {
                // This sets "OTC" on both records at once, which covers capture parameters that
                // were handled before this flag.
                parsedData.MultiMethodMeasurementData.TemperatureCaptureMode = parsedData.MultiMethodCalibrationData.TemperatureCaptureMode = "OTC";
            }
        }

        private void ParseAlphaCoefficientParam(param param, MultiMethodParsedData parsedData)
        {
            // The alpha coefficient is applied only when the correction stored earlier is exactly
            // "Linear", so the temperature correction parameter must come first. After one
            // application the text no longer equals "Linear", so a second alpha parameter changes
            // nothing.
            if (!string.IsNullOrEmpty(parsedData.MultiMethodMeasurementData.TemperatureCorrection)
                && parsedData.MultiMethodMeasurementData.TemperatureCorrection.Equals("Linear", StringComparison.Ordinal))
            {
                var alphaCoefficient = GetValue(param);
                // For example, alpha "2.0" turns "Linear" into "2.0%/°C Linear" and sets the
                // factor to "2.0%/°C".
                var temperatureCorrectionAlphaCoefficent = string.Format(CultureInfo.InvariantCulture, "{0}%/°C {1}", alphaCoefficient, parsedData.MultiMethodMeasurementData.TemperatureCorrection);
                parsedData.MultiMethodMeasurementData.TemperatureCorrection = temperatureCorrectionAlphaCoefficent;
                parsedData.MultiMethodMeasurementData.TemperatureCorrectionFactor = string.Format(CultureInfo.InvariantCulture, "{0}%/°C", alphaCoefficient);
            }
        }

        private void ParseTempCorrectionParam(param param, MultiMethodParsedData parsedData)
        {
            // The off flag is reset on every call, so only the latest correction parameter decides
            // how the reference temperature handlers behave.
            parsedData.IsTemperatureCorrectionOff = false;
            // The correction is kept only for measurement data in Conductivity mode outside
            // salinity mode. ParseMethodTypeIdParam sets IsMeasurementData, so M_METHODTYPEID must
            // come earlier. In every other case the correction text is cleared.
            if (parsedData.IsMeasurementData &&
                parsedData.CurrentMeasurementMode == MeasurementModes.Conductivity &&
                 !parsedData.IsSalinityMode)
            {
                var tempCorrection = EnumValueHelper.GetTemperatureCorrection(GetValue(param));
                if (tempCorrection == "Off")
                { parsedData.IsTemperatureCorrectionOff = true;
                    parsedData.MultiMethodMeasurementData.TemperatureCorrection = string.Empty;
                }
                // The mapped text is stored in all cases, "Off" included, and
                // IsTemperatureCorrectionOff is what the reference temperature handlers check.
                parsedData.MultiMethodMeasurementData.TemperatureCorrection = tempCorrection;
            }
            else
            {
                parsedData.MultiMethodMeasurementData.TemperatureCorrection = string.Empty;
            }
        }

        private void ParseTemperatureCorrectionParam(param param, MultiMethodParsedData parsedData)
        {
            // This behaves like ParseTempCorrectionParam: it resets the off flag, keeps the mapped
            // correction only for conductivity measurement data outside salinity mode, and
            // otherwise clears it.
            parsedData.IsTemperatureCorrectionOff = false;
            if (parsedData.IsMeasurementData &&
                parsedData.CurrentMeasurementMode == MeasurementModes.Conductivity
                && !parsedData.IsSalinityMode)
            {
                var tempCorrection = EnumValueHelper.GetTemperatureCorrection(GetValue(param));
                if (tempCorrection == "Off")
                {
                    parsedData.IsTemperatureCorrectionOff = true;
                    parsedData.MultiMethodMeasurementData.TemperatureCorrection = string.Empty;
                }
                parsedData.MultiMethodMeasurementData.TemperatureCorrection = tempCorrection;
            }
            else
            {
                parsedData.MultiMethodMeasurementData.TemperatureCorrection = string.Empty;
            }
        }

        private void ParseTempSensorParam(param param, MultiMethodParsedData parsedData)
        {
            // Only the sensor whose trailing digit equals MeasurementTypeNumber is kept. A name
            // with no digit parses as 0, so it matches only when that number is 0.
            int.TryParse(param.name.Substring(param.name.Length - 1), out int typeNumber);
            if (typeNumber == parsedData.MeasurementTypeNumber)
            {
                parsedData.MultiMethodMeasurementData.TemperatureSensor = parsedData.MultiMethodCalibrationData.TemperatureSensor = GetValue(param);
            }
        }

        private void ParseMethodTypeIdParam(param param, MultiMethodParsedData parsedData)
        {
            // IsMeasurementData starts as true and is cleared below for the sensor test and
            // calibration types. The temperature correction handlers read this flag.
            parsedData.IsMeasurementData = true;
            parsedData.MultiMethodMeasurementData.MethodTypeId = parsedData.MultiMethodCalibrationData.MethodTypeId = EnumValueHelper.GetMethodTypeId(GetValue(param));

            // The raw value, not the mapped text, becomes the numeric MethodId, which is 0 when it
            // does not parse. The unit handlers compare this number.
            int.TryParse(GetValue(param), out int methodType);
            parsedData.MethodId = methodType;

            if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test")
            {
                parsedData.IsMeasurementData = false;
                parsedData.IsSensorTest = true;
            }
            else if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Calibration" || parsedData.MultiMethodMeasurementData.MethodTypeId == "Direct Calibration")
            {
                parsedData.IsMeasurementData = false;
            }
        }

        private string GetValue(param param)
        {
            // Returns only the first text entry. A null or empty Text gives an empty string, so
            // handlers never see null from here.
            return param.Text == null || param.Text.Length == 0 ? string.Empty : param.Text[0];
        }

        private bool GetFlagValue(param param)
        {
            // Returns true only for "true" in any letter case. Anything else, including an empty
            // value, gives false.
            return GetValue(param).Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        internal void Parse(param parameter, MultiMethodParsedData parsedData)
        {
            // Handlers receive the parameter with its original name, so those that read the
            // trailing digit still see it. A null name throws inside GetTrimmedName.
            string paramName = GetTrimmedName(parameter.name);
            // Names with no registered handler are silently ignored, and nothing is written for
            // them.
            if (parameterParserMapping.ContainsKey(paramName) && parameterParserMapping[paramName] != null)
                parameterParserMapping[paramName].Invoke(parameter, parsedData);
        }

        private string GetTrimmedName(string paramName)
        {
            // For example, "M_TempSensor2" becomes "M_TEMPSENSOR". Only trailing digits are
            // removed, so digits inside a name stay and such a name will not match any key.
            return paramName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').ToUpperInvariant();
        }
    }
}

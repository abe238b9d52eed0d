/*
 * Turns one of four BCV result message types into flat measurement and calibration fields on a
 * MultiMethodParsedData, steered by the flags on that object. ParseBcvResults picks between a
 * summary path (BResult) and a per-bottle path. The per-bottle path walks the base, follow and
 * result collections and hands each accepted base or follow reading to SetBaseAndFollowResults.
 * Every step writes into the same shared parsedData fields, so a later reading overwrites an
 * earlier one and the last reading accepted by the filters wins. SetResultData is a separate step
 * that blanks the bottle and volume fields on the BResult path.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults
{
    /// <summary>
    /// This class will be inherited by all BOD Common and BOD special message
    /// </summary>
    internal abstract class BcvResultBase
    {
        /// <summary>
        /// This method will set the results and clear values if it is failed
        /// </summary>
        /// <param name="parsedData"></param>
        protected void SetResultData(MultiMethodParsedData parsedData)
        {
            // The four bottle and volume fields are blanked only when BResult is true; otherwise
            // they are left as they are.
            if (parsedData.BResult)
            {
                parsedData.MultiMethodMeasurementData.BottleId = string.Empty;
                parsedData.MultiMethodMeasurementData.SeedVolume = string.Empty;
                parsedData.MultiMethodMeasurementData.SampleVolume = string.Empty;
                parsedData.MultiMethodMeasurementData.UnitVolume = string.Empty;
            }
        }

        /// <summary>
        /// This method will parse all the bod common and special message
        /// </summary>
        /// <param name="bcvResultMessage"></param>
        /// <param name="parsedData"></param> 
        protected void ParseBcvResults(dynamic bcvResultMessage, MultiMethodParsedData parsedData)
        {
            dynamic result = null;
            // The runtime type is compared exactly, so a subclass of one of these four types falls
            // to the else branch and turns printing off.
            if (bcvResultMessage.GetType() == typeof(BCVBlankResult))
            {
                result = bcvResultMessage as BCVBlankResult;
            }
            else if (bcvResultMessage.GetType() == typeof(BCVSampleResult))
            {
                result = bcvResultMessage as BCVSampleResult;
            }
            else if (bcvResultMessage.GetType() == typeof(BCVSeedResult))
            {
                result = bcvResultMessage as BCVSeedResult;
            }
            else if (bcvResultMessage.GetType() == typeof(BCVStandardResult))
            {
                result = bcvResultMessage as BCVStandardResult;
            }
            else
            {
                parsedData.CanPrintData = false;
                return;
            }

            // Second guard: if no typed result was obtained, parsing stops with printing turned
            // off.
            if (result == null)
            {
                parsedData.CanPrintData = false;
                return;
            }

            // index counts the items accepted in each loop and is compared with CurrentBottle to
            // cap how many are taken; it is reset before each collection.
            var index = 0;
            // The BResult path fills only summary values, and its elapsed days come from
            // parsedData rather than from the message.
            if (parsedData.BResult)
            {
                parsedData.MultiMethodCalibrationData.MeasurementDateTime = DateTimeConversion.StringToDateTime(result.timeStamp);
                parsedData.MultiMethodMeasurementData.StandardDeviation = ResultValueHelper.NotAnNumberToEmpty(result.standardDeviation.Value);
                parsedData.MultiMethodMeasurementData.ElapsedDays = ResultValueHelper.NotAnNumberToEmpty(parsedData.ElapsedDays);
                parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(result.finalResult.Value);
                parsedData.MultiMethodMeasurementData.BodUnit = GetUnit.CommonUnit(result.doUnit);
            }
            else
            {
                parsedData.MultiMethodMeasurementData.BodUnit = GetUnit.CommonUnit(result.doUnit);
                // SetBaseAndFollowResults clears Result and ResultUnit, so this "mg/L" survives
                // only if no base or follow reading is processed.
                parsedData.MultiMethodMeasurementData.ResultUnit = "mg/L";

                // Base readings are taken only when IsFollowResult is false. With IsBaseResult
                // true only the first CurrentBottle readings pass: CurrentBottle 2 and three
                // readings accepts index 0 and 1, skips the third and leaves the second reading's
                // values. With IsBaseResult false every reading passes and the last one wins.
                foreach (OUPData item1 in result.@base)
                {
                    if (parsedData.CurrentBottle > index || !parsedData.IsBaseResult)
                    {
                        if (!parsedData.IsFollowResult)
                        {
                            index++;
                            SetBaseAndFollowResults(result, parsedData, item1);
                            parsedData.MultiMethodMeasurementData.ElapsedDays = "0";
                        }
                    }
                }

                index = 0;
                // A missing follow collection becomes an empty array, so the loop simply does
                // nothing. IsFollowAvailable is set for any follow reading, even one the filters
                // then skip.
                foreach (OUPData item2 in result.follow ?? new OUPData[0])
                {
                    parsedData.IsFollowAvailable = true;
                    // The CurrentBottle cap applies only when IsFollowResult is true; a reading is
                    // processed when IsFollowResult is true or IsBaseResult is false.
                    if (parsedData.CurrentBottle > index || !parsedData.IsFollowResult)
                    {
                        if (parsedData.IsFollowResult || !parsedData.IsBaseResult)
                        {
                            index++;
                            SetBaseAndFollowResults(result, parsedData, item2);
                        }
                    }
                }

                index = 0;
                // Either result or its Item list may be null, and either case skips the per-bottle
                // BOD values.
                if (result.result != null && result.result.Item != null)
                {
                    foreach (CustomisedBODResult r in result.result.Item)
                    {
                        // Only the first CurrentBottle entries are used; unlike the base and
                        // follow loops, no flag lifts this cap.
                        if (parsedData.CurrentBottle > index)
                        {
                            index++;
                            // In follow mode the last accepted entry's values remain, with elapsed
                            // days copied as is rather than passed through NotAnNumberToEmpty;
                            // otherwise elapsed days are reset to "0".
                            if (parsedData.IsFollowResult)
                            {
                                parsedData.MultiMethodCalibrationData.MeasurementDateTime = DateTimeConversion.StringToDateTime(result.timeStamp);
                                parsedData.MultiMethodMeasurementData.StandardDeviation = ResultValueHelper.NotAnNumberToEmpty(result.standardDeviation.Value);
                                parsedData.MultiMethodMeasurementData.ElapsedDays = r.elapsedDays.Value;
                                parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(result.finalResult.Value);
                                parsedData.MultiMethodMeasurementData.O2Depletion = ResultValueHelper.NotAnNumberToEmpty(r.bottleO2Depletion.Value);
                                parsedData.MultiMethodMeasurementData.BodValue = ResultValueHelper.NotAnNumberToEmpty(r.bottleBOD.Value);
                                parsedData.MultiMethodMeasurementData.BodUnit = GetUnit.CommonUnit(result.doUnit);
                                parsedData.MultiMethodMeasurementData.ResultUnit = "mg/L";
                            }
                            else
                            {
                                parsedData.MultiMethodMeasurementData.ElapsedDays = "0";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method will update MeasurementData
        /// </summary>
        /// <param name="bcvResult"></param>
        /// <param name="parsedData"></param>
        /// <param name="baseresult"></param>
        private void SetBaseAndFollowResults(dynamic bcvResult, MultiMethodParsedData parsedData, OUPData baseresult)
        {
            // Copies one base or follow reading into the shared fields, overwriting whatever the
            // previous reading wrote.
            parsedData.MultiMethodMeasurementData.Temperature = baseresult.rawTemperature.Value;
            parsedData.MultiMethodMeasurementData.BarometricPressure = baseresult.rawPressure.Value;
            // Follow readings reuse the units already stored on parsedData, while base readings
            // convert the units carried by the message itself.
            parsedData.MultiMethodMeasurementData.TemperatureUnit = parsedData.IsFollowResult
                  ? parsedData.TemperatureUnit
                  : GetUnit.CommonUnit(bcvResult.tempUnit);
            parsedData.MultiMethodMeasurementData.BarometricUnit = parsedData.IsFollowResult
                    ? parsedData.BarometricPressureUnit
                    : GetUnit.CommonUnit(bcvResult.pressureUnit);

            parsedData.MultiMethodMeasurementData.Temperature = baseresult.rawTemperature.Value;
            parsedData.MultiMethodCalibrationData.MeasurementDateTime = DateTimeConversion.StringToDateTime(bcvResult.timeStamp);
            parsedData.MultiMethodMeasurementData.Salinity = baseresult.sali.Value;
            parsedData.MultiMethodMeasurementData.DissolvedOxygen = ResultValueHelper.NotAnNumberToEmpty(baseresult.doMgl.Value);
            parsedData.MultiMethodCalibrationData.Status = EnumValueHelper.GetStatus(baseresult.analysisStatus);
            // Endpoint format and endpoint criteria are both derived from the same resultQuality
            // value.
            parsedData.MultiMethodMeasurementData.EndpointFormat = EnumValueHelper.GetEndPointFormat(baseresult.resultQuality);
            parsedData.MultiMethodMeasurementData.EndpointCriteria = EnumValueHelper.GetEndPointCriteria(baseresult.resultQuality);
            // A single reading carries no final result, so Result and its unit are blanked here;
            // in follow mode the result loop in ParseBcvResults fills them again afterwards.
            parsedData.MultiMethodMeasurementData.Result = string.Empty;
            parsedData.MultiMethodMeasurementData.ResultUnit = string.Empty;
        }
    }
}

/*
 * Builds MultiMethodCalibrationData entries from the points of a DO calibration result and marks
 * parsedData as a DO calibration. The sensor type first picks the unit that every new entry
 * carries in CellConstanstResultmVUnit. As in the conductivity and ISE parsers here, earlier
 * entries with a blank unit are pulled out as a lookup. Each point takes the endpoint format and
 * criteria of the first lookup entry whose value equals its raw value, and the new entries are
 * appended to MultiMethodBufferValueSets.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    #region Using Directives.

    using System.Collections.Generic;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    internal class ResultMfCalibrationDoParser
    {
        internal void Parse(ResultMFCalibrationDO resultMfCalibratioCnd, MultiMethodParsedData parsedData)
        {
            // Only the eDO_1xx sensor type gets "mg/L"; every other value falls to "nA". The
            // choice is stored in parsedData.OffSetUnit and reused for each point below.
            if (resultMfCalibratioCnd.doSensorType == (int)EDOSensorType.eDO_1xx)
            {
                parsedData.OffSetUnit = "mg/L";
            }
            else
            {
                parsedData.OffSetUnit = "nA";
            }

            var sensorCalArray = resultMfCalibratioCnd.sensorCalPoints;
            var totalPoints = sensorCalArray.Item.Length;
            var multimethodBufferValueSetList = new List<MultiMethodCalibrationData>();

            // The lookup is taken before any point is added, so entries created in this loop never
            // match each other.
            if (parsedData.MultiMethodBufferValueSets != null)
            {
                multimethodBufferValueSetList =
                    parsedData.MultiMethodBufferValueSets.Where(
                            data => string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit))
                        .ToList();
                parsedData.MultiMethodBufferValueSets.RemoveAll(
                    data => string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit));
            }

            for (int currentPoint = 0; currentPoint < totalPoints; currentPoint++)
            {
                // Every element of Item is cast to CustomDOCalPointData, so an element of another
                // type throws InvalidCastException.
                var objCustDOCalPointData = (CustomDOCalPointData)sensorCalArray.Item[currentPoint];
                if (parsedData.MultiMethodBufferValueSets == null)
                {
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
                }

                // Here CellConstanstResultmV holds the raw value, the same value used as the match
                // key below. Barometric pressure is read from
                // parsedData.MultiMethodMeasurementData, which must already be non-null.
                var multiMethodCalibrationData = new MultiMethodCalibrationData
                {
                    BufferStandardValue = objCustDOCalPointData.standard.Value,
                    BufferStandardUnit = GetUnit.CommonUnit(objCustDOCalPointData.stdUnit),
                    BarometricPressure = parsedData.MultiMethodMeasurementData.BarometricPressure,
                    BarometricPressureUnit = parsedData.BarometricPressureUnit,
                    Temperature = ResultValueHelper.NotAnNumberToEmpty(ResultValueHelper.ConvertTemperature(objCustDOCalPointData.temp.Value, parsedData.TemperatureUnit)),
                    TemperatureUnit = parsedData.TemperatureUnit,
                    CellConstanstResultmV = ResultValueHelper.NotAnNumberToEmpty(objCustDOCalPointData.rawValue.Value),
                    CellConstanstResultmVUnit = parsedData.OffSetUnit
                };

                var selection = multimethodBufferValueSetList.FirstOrDefault(
                    data =>
                    ResultValueHelper.AreStringDoubleValuesEqual(
                        data.CellConstanstResultmV,
                        ResultValueHelper.NotAnNumberToEmpty(objCustDOCalPointData.rawValue.Value)));
                if (selection != null)
                {
                    multiMethodCalibrationData.EndpointFormat = selection.EndpointFormat;
                    multiMethodCalibrationData.EndpointCriteria = selection.EndpointCriteria;
                }

                parsedData.MultiMethodBufferValueSets.Add(multiMethodCalibrationData);
            }

            // Set after the loop, so it is set even when there are no points.
            parsedData.IsDoCalibration = true;
        }
    }
}

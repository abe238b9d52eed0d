/*
 * Records an ISE calibration: it sets the slope unit and calibration mode on parsedData and
 * appends one MultiMethodCalibrationData entry per sensor calibration point. Earlier entries with
 * a blank CellConstanstResultmVUnit are lifted out of MultiMethodBufferValueSets as a lookup. Each
 * new entry copies EndpointFormat and EndpointCriteria from the first lookup entry whose value
 * matches its own raw value.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    #region Using Directives.

    using System.Collections.Generic;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    internal class ResultMfCalibrationIseParser
    {
        internal void Parse(ResultMFCalibrationISE resultMfCalibrationIse, MultiMethodParsedData parsedData)
        {
            parsedData.SlopeUnit = "mV/pX";

            // parsedData.MultiMethodCalibrationData must already exist, since its CalibrationMode
            // is written directly.
            parsedData.MultiMethodCalibrationData.CalibrationMode = EnumValueHelper.GetCalibrationMode(resultMfCalibrationIse.calibrationMode);

            var sensorCalArray = resultMfCalibrationIse.sensorCalPoints;
            // sensorCalPoints is a plain array here, so there is no single-point case. An empty
            // array adds nothing but still removes the blank-unit entries.
            var totalPoints = sensorCalArray.Length;
            var multimethodBufferValueSetList = new List<MultiMethodCalibrationData>();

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
                if (parsedData.MultiMethodBufferValueSets == null)
                {
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
                }

                // Every point gets the fixed units "mV" and "mg/L" whatever units the device
                // reported. The non-blank "mV" keeps these entries out of the blank-unit filter on
                // later calls.
                var multiMethodCalibrationData = new MultiMethodCalibrationData
                    {
                        CellConstanstResultmV = ResultValueHelper.NotAnNumberToEmpty(sensorCalArray[currentPoint].rawValue.Value),
                        CellConstanstResultmVUnit = "mV",
                        BufferStandardValue = sensorCalArray[currentPoint].refStd.Value,
                        BufferStandardUnit = "mg/L",
                        Temperature = ResultValueHelper.NotAnNumberToEmpty(ResultValueHelper.ConvertTemperature(sensorCalArray[currentPoint].temp.Value, parsedData.TemperatureUnit)),
                        TemperatureUnit = parsedData.TemperatureUnit
                    };

                // Compares against the converted raw value already stored on the new entry; the
                // first match wins.
                var selection = multimethodBufferValueSetList.FirstOrDefault(
                    data => ResultValueHelper.AreStringDoubleValuesEqual(
                        data.CellConstanstResultmV, multiMethodCalibrationData.CellConstanstResultmV));
                if (selection != null)
                {
                    multiMethodCalibrationData.EndpointFormat = selection.EndpointFormat;
                    multiMethodCalibrationData.EndpointCriteria = selection.EndpointCriteria;
                }

                parsedData.MultiMethodBufferValueSets.Add(multiMethodCalibrationData);
            }
        }
    }
}

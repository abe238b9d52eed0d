/*
 * Turns the per-point conductivity calibration data of a result into MultiMethodCalibrationData
 * entries on the shared parsedData. Entries already in MultiMethodBufferValueSets whose
 * CellConstanstResultmVUnit is blank are lifted out into a local lookup list. Each new point is
 * then matched to one of them by raw value, and on a match it takes that entry's endpoint format
 * and criteria. When sensorCalPoints.Item is null, the point fields on sensorCalPoints itself form
 * a single entry; otherwise each element of Item becomes one entry. The combined list is finally
 * passed through ResultValueHelper.GetValidBufferValueSet.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    #region Using Directives.

    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    internal class ResultMfCalibrationCndParser
    {
        internal void Parse(ResultMFCalibrationCND resultMfCalibratioCnd, MultiMethodParsedData parsedData)
        {
            var sensorCalArray = resultMfCalibratioCnd.sensorCalPoints;
            var multimethodBufferValueSetList = new List<MultiMethodCalibrationData>();

            // Blank-unit entries are moved, not copied. They serve only as a lookup for endpoint
            // data, and removing them keeps them from staying beside the new entries. The new
            // entries all carry the unit "/cm", so this filter leaves them alone on a later call.
            if (parsedData.MultiMethodBufferValueSets != null)
            {
                multimethodBufferValueSetList =
                    parsedData.MultiMethodBufferValueSets.Where(
                            data => string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit))
                        .ToList();
                parsedData.MultiMethodBufferValueSets.RemoveAll(
                    data => string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit));
            }

            // A null Item means the calibration holds one point whose values sit directly on
            // sensorCalPoints. The list is created here because it is still null when no earlier
            // entries existed.
            if (sensorCalArray.Item == null)
            {
                if (parsedData.MultiMethodBufferValueSets == null)
                {
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
                }

                // CellConstanstResultmV holds the cell constant here, not the raw reading. The
                // temperature is formatted with the invariant culture before conversion, so a
                // decimal comma from the current culture cannot enter the string.
                var multiMethodCalibrationData = new MultiMethodCalibrationData
                    {
                        BufferStandardValue = resultMfCalibratioCnd.sensorCalPoints.refStd.Value,
                        BufferStandardUnit =
                            GetUnit.CommonUnit(resultMfCalibratioCnd.sensorCalPoints.stdUnit),
                        CellConstanstResultmV =
                            ResultValueHelper.NotAnNumberToEmpty(
                                resultMfCalibratioCnd.sensorCalPoints.cellConstant.Value),
                        CellConstanstResultmVUnit = "/cm",
                        Temperature = ResultValueHelper.NotAnNumberToEmpty(
                                        ResultValueHelper.ConvertTemperature(
                                            resultMfCalibratioCnd.sensorCalPoints.temp.Value.ToString(CultureInfo.InvariantCulture),
                                            parsedData.TemperatureUnit)),
                        TemperatureUnit = parsedData.TemperatureUnit
                    };

                // The match key is the point's raw value, compared as numbers against the
                // CellConstanstResultmV of the lifted entries. With several matches the first
                // wins; with none, EndpointFormat and EndpointCriteria keep their defaults.
                var selection =
                    multimethodBufferValueSetList.FirstOrDefault(
                        data => ResultValueHelper.AreStringDoubleValuesEqual(
                            data.CellConstanstResultmV,
                            ResultValueHelper.NotAnNumberToEmpty(resultMfCalibratioCnd.sensorCalPoints.rawValue.Value)));

                if (selection != null)
                {
                    multiMethodCalibrationData.EndpointFormat = selection.EndpointFormat;
                    multiMethodCalibrationData.EndpointCriteria = selection.EndpointCriteria;
                }

                parsedData.MultiMethodBufferValueSets.Add(multiMethodCalibrationData);
            }
            else
            {
                var totalPoints = sensorCalArray.Item.Length;
                for (int currentPoint = 0; currentPoint < totalPoints; currentPoint++)
                {
                    // Every element of Item is cast to CondCalPointData, so an element of another
                    // type throws InvalidCastException.
                    var objCustCondCalPointData = (CondCalPointData)sensorCalArray.Item[currentPoint];
                    if (parsedData.MultiMethodBufferValueSets == null)
                    {
                        parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
                    }

                    var multiMethodCalibrationData = new MultiMethodCalibrationData
                        {
                            BufferStandardValue = objCustCondCalPointData.refStd.Value,
                            BufferStandardUnit = GetUnit.CommonUnit(objCustCondCalPointData.stdUnit),
                            CellConstanstResultmV =
                               ResultValueHelper.NotAnNumberToEmpty(objCustCondCalPointData.cellConstant.Value),
                            CellConstanstResultmVUnit = "/cm",
                            Temperature = ResultValueHelper.NotAnNumberToEmpty(ResultValueHelper.ConvertTemperature(objCustCondCalPointData.temp.Value, parsedData.TemperatureUnit)),
                            TemperatureUnit = parsedData.TemperatureUnit
                    };

                    var selection =
                        multimethodBufferValueSetList.FirstOrDefault(
                            data => ResultValueHelper.AreStringDoubleValuesEqual(
                                data.CellConstanstResultmV,
                                ResultValueHelper.NotAnNumberToEmpty(objCustCondCalPointData.rawValue.Value)));

                    if (selection != null)
                    {
                        multiMethodCalibrationData.EndpointFormat = selection.EndpointFormat;
                        multiMethodCalibrationData.EndpointCriteria = selection.EndpointCriteria;
                    }

                    parsedData.MultiMethodBufferValueSets.Add(multiMethodCalibrationData);
                }
            }

            // Runs after both branches, so the single-point and multi-point paths get the same
            // filtering. The property is replaced by the returned list rather than changed in
            // place.
            parsedData.MultiMethodBufferValueSets = ResultValueHelper.GetValidBufferValueSet(parsedData.MultiMethodBufferValueSets);
        }
    }
}

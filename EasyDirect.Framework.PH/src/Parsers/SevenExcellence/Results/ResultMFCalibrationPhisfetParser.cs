/*
 * Fills calibration data from a ResultMFCalibrationPHISFET message: it sets the slope unit and
 * calibration mode, then turns each sensor calibration point into a buffer entry in mV and pH.
 * Entries already in MultiMethodBufferValueSets without a unit, such as those the
 * AssignEndpointValues methods of the Cnd and DO parsers add, are pulled out first and used only
 * to copy endpoint format and criteria onto the matching new point.
 */
using System.Collections.Generic;
using System.Linq;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Parses the result MF Calibration PHISFET.
    /// </summary>
    internal class ResultMfCalibrationPhisfetParser
    {
        /// <summary>
        /// Result MF Calibration PHISFET parser
        /// </summary>
        /// <param name="resultMfCalibrationPhisfet">Result MF calibration PHISFET</param>
        /// <param name="parsedData">Parsed data</param>
        internal void Parse(ResultMFCalibrationPHISFET resultMfCalibrationPhisfet, MultiMethodParsedData parsedData)
        {
            parsedData.SlopeUnit = "mV/pH";
            parsedData.MultiMethodCalibrationData.CalibrationMode = EnumValueHelper.GetCalibrationMode(resultMfCalibrationPhisfet.calMode);
            var calPointData = resultMfCalibrationPhisfet.sensorCalPoints;
            var calPointDataLength = calPointData.Length;
            var baseBufferValues = new List<MultiMethodCalibrationData>();

            if (parsedData.MultiMethodBufferValueSets != null)
            {
                // Unit-less entries are copied aside and then removed, so the list ends up holding
                // only entries with a unit, and the new points take the place of the bare ones.
                baseBufferValues = parsedData.MultiMethodBufferValueSets
                    .Where(data => string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit))
                    .ToList();

                parsedData.MultiMethodBufferValueSets.RemoveAll(data =>
                    string.IsNullOrWhiteSpace(data.CellConstanstResultmVUnit));
            }

            // With no calibration points the loop adds nothing, yet the unit-less entries have
            // already been removed.
            for (var i = 0; i < calPointDataLength; i++)
            {
                if (parsedData.MultiMethodBufferValueSets == null)
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();

                var recentData =
                    new MultiMethodCalibrationData
                    {
                        CellConstanstResultmV = ResultValueHelper.NotAnNumberToEmpty(calPointData[i].rawValue.Value),
                        CellConstanstResultmVUnit = "mV",
                        BufferStandardValue = calPointData[i].refBuf.Value,
                        BufferStandardUnit = "pH",
                        ActualBufferStandardValue = calPointData[i].actualValue.Value,
                        Temperature = ResultValueHelper.NotAnNumberToEmpty(
                            ResultValueHelper.ConvertTemperature(calPointData[i].temp.Value,
                                parsedData.TemperatureUnit)),
                        TemperatureUnit = parsedData.TemperatureUnit,
                    };

                // The match is decided by ResultValueHelper.AreStringDoubleValuesEqual on the raw
                // value strings; the first match in stored order wins, and a point with no match
                // keeps its endpoint fields unset.
                var resultToCompare = baseBufferValues.FirstOrDefault(data =>
                    ResultValueHelper.AreStringDoubleValuesEqual(data.CellConstanstResultmV, recentData.CellConstanstResultmV));

                if (resultToCompare != null)
                {
                    recentData.EndpointFormat = resultToCompare.EndpointFormat;
                    recentData.EndpointCriteria = resultToCompare.EndpointCriteria;
                }

                parsedData.MultiMethodBufferValueSets.Add(recentData);
            }

            // For sensor tests the whole list, including entries kept from before, is replaced by
            // whatever GetValidBufferValueSet returns.
            if (parsedData.IsSensorTest)
                parsedData.MultiMethodBufferValueSets = ResultValueHelper.GetValidBufferValueSet(parsedData.MultiMethodBufferValueSets);
        }

       
    }
}

/*
 * Copies per-buffer adjustment results (offset, slope and slope percentage) from an array of
 * adjustment parameters onto the buffer value sets already collected in the parsed data. The
 * buffer sets are first sorted ascending by a helper. The array and the list are then walked
 * together from their ends, so the last parameter lands on the last buffer set, the second-to-last
 * on the second-to-last, and so on. Ion sensors take a separate branch that casts each set to
 * CalibrationInstrumentData and never reads the IsDoCalibration settings.
 */
using System.Linq;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Parses AdjustmentParameter type data
    /// </summary>
    internal class ResultAdjustmentParameterParser
    {
        /// <summary>
        /// Parses the ResultAdjustmentParameter
        /// </summary>
        /// <param name="resultAdjustmentParameters">The result adjustment parameters.</param>
        /// <param name="parsedData">The parsed data to be updated.</param>
        internal void Parse(ResultAdjustmentParameter[] resultAdjustmentParameters, MultiMethodParsedData parsedData)
        {
            // The two branches differ only in the element type written, the offset unit override
            // and the barometric compensation, which the ion-sensor branch never applies.
            if (!parsedData.IsIonSensor)
            {
                //Condition Inside the loop is for to ignore the missing adjsutment parameters, BufferValueSet will show only parameter values avaliable in the message
                ResultValueHelper.SortBufferValuesAscending(parsedData.MultiMethodBufferValueSets);
                // Example: with three parameters and two buffer sets, i = 0 pairs parameter 2 with
                // set 1 and i = 1 pairs parameter 1 with set 0. At i = 2 the Count check fails, so
                // parameter 0 is dropped. A null parameter leaves its paired set unchanged.
                for (int i = 0; i < resultAdjustmentParameters.Length; i++)
                {
                    // The null test is applied to the set at index i, while the set written below
                    // is taken from the end of the list, at Count - 1 - i.
                    if (resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1] != null &&
                        parsedData.MultiMethodBufferValueSets.Count > i &&
                        parsedData.MultiMethodBufferValueSets.ElementAt(i) != null)
                    {
                        MultiMethodCalibrationData item = parsedData.MultiMethodBufferValueSets.ElementAt(parsedData.MultiMethodBufferValueSets.Count - 1 - i);
                        // A missing Offset is turned into an empty string before it goes through
                        // NotAnNumberToEmpty; Slope and SlopePercent below follow the same
                        // pattern.
                        item.Offset = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Offset != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Offset.Value : string.Empty);
                        item.OffsetUnit = "mV";

                        // When IsDoCalibration is set, the fixed mV unit just assigned is replaced
                        // with the unit held on the parsed data.
                        if (parsedData.IsDoCalibration)
                        {
                            item.OffsetUnit = parsedData.OffSetUnit;
                        }

                        item.Slope = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Slope != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Slope.Value : string.Empty);
                        item.SlopeUnit = parsedData.SlopeUnit;
                        item.SlopePercentageUnit = "%";
                        item.SlopePercentage = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].SlopePercent != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].SlopePercent.Value : string.Empty);

                        // Assigned the Barometric compensation from the measurement result data.
                        if (parsedData.IsDoCalibration)
                        {
                            // Every paired set receives the same value, taken from the shared
                            // measurement data rather than from the adjustment parameter.
                            item.BarometricCompensation = parsedData.MultiMethodMeasurementData.BarometricCompensation;
                        }
                    }
                }
            }
            else
            {
                //Condition Inside the loop is for to ignore the missing adjsutment parameters, BufferValueSet will show only parameter values avaliable in the message
                ResultValueHelper.SortBufferValuesAscending(parsedData.MultiMethodBufferValueSets);
                for (int i = 0; i < resultAdjustmentParameters.Length; i++)
                {
                    if (resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1] != null &&
                        parsedData.MultiMethodBufferValueSets.Count > i &&
                        parsedData.MultiMethodBufferValueSets.ElementAt(i) != null)
                    {
                        // The explicit cast requires the list elements to be
                        // CalibrationInstrumentData at runtime; any other
                        // MultiMethodCalibrationData instance throws InvalidCastException.
                        CalibrationInstrumentData item = (CalibrationInstrumentData)parsedData.MultiMethodBufferValueSets.ElementAt(parsedData.MultiMethodBufferValueSets.Count - i - 1);
                        item.Offset = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Offset != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Offset.Value : string.Empty);
                        // In this branch the offset unit stays mV whatever IsDoCalibration holds.
                        item.OffsetUnit = "mV";
                        item.Slope = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Slope != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].Slope.Value : string.Empty);
                        item.SlopeUnit = parsedData.SlopeUnit;
                        item.SlopePercentageUnit = "%";
                        item.SlopePercentage = ResultValueHelper.NotAnNumberToEmpty(resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].SlopePercent != null ? resultAdjustmentParameters[resultAdjustmentParameters.Length - i - 1].SlopePercent.Value : string.Empty);
                    }
                }
            }
        }
    }
}

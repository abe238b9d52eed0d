
/*
 * Turns each MF calculation result into a "value unit" string and files it in the next calculation
 * slot, Calculation1 to Calculation10, on both MultiMethodParsedData and its measurement
 * aggregate. NumberOfCustomCalculations is the shared cursor that picks the slot, so where a
 * result lands depends on how many calculations were filed before it on the same parsed data.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Class responsible for parsing result MF calculation
    /// </summary>
    internal class ResultMFCalculationParser
    {
        /// <summary>
        /// Parse the results for MFCalculation
        /// </summary>
        /// <param name="resultCalculation">MF Calculation results</param>
        /// <param name="parsedData">MultiMethodParsedData instance that contains all the parsed data from the methods and results</param>
        internal void Parse(ResultMFCalculation resultCalculation, MultiMethodParsedData parsedData)
        {
            // This is set even when the stored string turns out empty.
            parsedData.IsCalculationAvailable = true;

            // Example: with two calculations already filed, the counter is 2, and this result goes
            // to Calculation3 on both objects.
            switch (parsedData.NumberOfCustomCalculations)
            {
                case 0:
                    // The inner assignment fills the measurement aggregate, and its value is then
                    // copied to the top-level field, so both always hold the same string.
                    parsedData.Calculation1 = (parsedData.MultiMethodMeasurementData.Calculation1 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 1:
                    parsedData.Calculation2 = (parsedData.MultiMethodMeasurementData.Calculation2 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 2:
                    parsedData.Calculation3 = (parsedData.MultiMethodMeasurementData.Calculation3 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 3:
                    parsedData.Calculation4 = (parsedData.MultiMethodMeasurementData.Calculation4 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 4:
                    parsedData.Calculation5 = (parsedData.MultiMethodMeasurementData.Calculation5 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 5:
                    parsedData.Calculation6 = (parsedData.MultiMethodMeasurementData.Calculation6 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 6:
                    parsedData.Calculation7 = (parsedData.MultiMethodMeasurementData.Calculation7 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 7:
                    parsedData.Calculation8 = (parsedData.MultiMethodMeasurementData.Calculation8 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 8:
                    parsedData.Calculation9 = (parsedData.MultiMethodMeasurementData.Calculation9 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
                case 9:
                    parsedData.Calculation10 = (parsedData.MultiMethodMeasurementData.Calculation10 = this.CheckAndAssignResultCalculation(resultCalculation));
                    break;
            }

            // The counter is incremented on every call, even at 10 or more, where no case matches
            // and the result is dropped. An eleventh result is therefore lost but still counted.
            parsedData.NumberOfCustomCalculations++;
        }

        /// <summary>
        /// Check and Assign the values in the result MF Calculation
        /// </summary>
        /// <param name="resultCalculation">Result MF Calculation for measurement</param>
        /// <returns>String value for the user calculation</returns>
        private string CheckAndAssignResultCalculation(ResultMFCalculation resultCalculation)
        {
            // If either part is missing, the result is an empty string rather than a half-filled
            // "value unit" text.
            if (resultCalculation.value == null || resultCalculation.unit == null)
            {
                return string.Empty;
            }
            else
            {
                // The value passes through NotAnNumberToEmpty first. A value "12.5" with unit
                // "mg/L" gives "12.5 mg/L" when that helper returns the number unchanged.
                return ResultValueHelper.NotAnNumberToEmpty(resultCalculation.value) + " " + resultCalculation.unit;
            }
        }
    }
}

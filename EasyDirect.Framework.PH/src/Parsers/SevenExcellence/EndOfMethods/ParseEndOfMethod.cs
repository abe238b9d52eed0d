/*
 * Copies the end-of-method record's user, timestamp and analysis status onto the shared
 * calibration and measurement aggregates of MultiMethodParsedData and onto every item already in
 * the collected list, so all results of one method run carry the same stamp. The status string is
 * worked out once through EnumValueHelper.GetStatus and reused for every target. Items are changed
 * in place, and the list is neither added to nor reordered.
 */
using System;
using EasyDirect.Common.Enums;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.EndOfMethods
{
    using System.Collections.Generic;

    /// <summary>
    /// Class responsible for Parsing end of method result
    /// </summary>
    internal class ParseEndOfMethod
    {
        /// <summary>
        /// Parse the EOM and release it to a dictionary
        /// </summary>
        /// <param name="endOfMethod">EOM information</param>
        /// <param name="parsedDataCollection">List of Parsed Datas</param>
        /// <param name="parsedDatas">MultiMethodParsedData for the Parser</param>
        internal void Parse(EndOfMethod endOfMethod, List<PhBaseInstrumentData> parsedDataCollection, MultiMethodParsedData parsedDatas)
        {
            string status = EnumValueHelper.GetStatus(endOfMethod.m_eAnalysisStatus);
            string user = endOfMethod.m_user;
            DateTime methodTime = endOfMethod.m_timestamp;

            // Chained assignment gives the calibration and measurement aggregates the same value.
            // The next two lines follow the same pattern for time and status.
            parsedDatas.MultiMethodCalibrationData.UserId = parsedDatas.MultiMethodMeasurementData.UserId = user;
            parsedDatas.MultiMethodCalibrationData.MeasurementDateTime = parsedDatas.MultiMethodMeasurementData.MeasurementDateTime = methodTime;
            parsedDatas.MultiMethodCalibrationData.Status = parsedDatas.MultiMethodMeasurementData.Status = status;
            // User and time go to every item. Status is written only when the MeasurementType flag
            // and the runtime type agree, so a Calibration item that is not a
            // MultiMethodCalibrationData keeps its old status.
            foreach (PhBaseInstrumentData parsedData in parsedDataCollection)
            {
                parsedData.UserId = user;
                parsedData.MeasurementDateTime = methodTime;
                if (parsedData.MeasurementType == MeasurementTypes.Calibration)
                {
                    MultiMethodCalibrationData calibrationData = parsedData as MultiMethodCalibrationData;
                    if (calibrationData != null)
                    {
                        calibrationData.Status = status;
                    }
                }
                else if (parsedData.MeasurementType == MeasurementTypes.Measurement)
                {
                    MultiMethodMeasurementData measurementData = parsedData as MultiMethodMeasurementData;
                    if (measurementData != null)
                    {
                        measurementData.Status = status;
                    }
                }
            }
        }
    }
}

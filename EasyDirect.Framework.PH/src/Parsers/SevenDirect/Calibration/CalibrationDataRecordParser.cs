/*
 * Turns a calibration measurement record into a ResultCalibrationData and stores it on the parsed
 * data's CalibrationData.measure_data. Each param of the record is routed by its name to a
 * handler. Point lists go to CalibrationPointDataParser, and linear and segment results go through
 * CalibrationPointResultParser; this class creates each of those once and reuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationDataRecordParser
    {
        /// <summary>
        /// Keys use the dictionary's default case-sensitive ordinal comparison, so a param name
        /// that differs only in case finds no handler and is skipped.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultCalibrationData>> paramParsingMap;
        private readonly CalibrationPointDataParser calibrationPointDataParser;
        private readonly CalibrationPointResultParser calibrationPointResultParser;

        internal CalibrationDataRecordParser()
        {
            calibrationPointDataParser = new CalibrationPointDataParser();
            calibrationPointResultParser = new CalibrationPointResultParser();

            this.paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationData>>
            {
                { "calibration_points", this.ParseCalibrationPointsParam },
                { "linear_result", this.ParseLinearResultParam },
                { "segement_result", this.ParseSegmentResultParam }
            };
        }

        /// <summary>
        /// A fresh ResultCalibrationData is built on every call and replaces any earlier
        /// measure_data. If a name appears twice, the later param's handler runs last, so its
        /// assignment wins when it makes one.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            var measureData = new ResultCalibrationData();
            foreach (var param in resultRecord.paramlist)
            {
                string id = param.name;
                if (paramParsingMap.ContainsKey(id))
                {
                    paramParsingMap[id]?.Invoke(param, measureData);
                }
            }
            parsedData.CalibrationData.measure_data = measureData;
        }

        private void ParseCalibrationPointsParam(param param, ResultCalibrationData resultData)
        {
            // Only the first element's type is tested; when it is an item, the whole list is
            // handed on as items.
            if (param.Items?.Any() == true && param.Items[0] is item)
            {
                calibrationPointDataParser.Parse(param.Items.Cast<item>(), resultData);
            }
        }

        private void ParseLinearResultParam(param param, ResultCalibrationData resultData)
        {
            if (param.Items?.Any() == true)
            {
                // Only the first element is read. The result parser returns null for a record
                // whose type is not ResultCalibrationPointResult, and that null is still assigned
                // to linear_result.
                record result = param.Items[0] as record;
                if(result != null)
                {
                    resultData.linear_result = calibrationPointResultParser.Parse(result);
                }
            }
        }

        private void ParseSegmentResultParam(param param, ResultCalibrationData resultData)
        {
            if (param.Items?.Any() == true && param.Items[0] is item)
            {
                var results = new List<ResultCalibrationPointResult>();
                foreach (item item in param.Items.Cast<item>())
                {
                    record record = item.record;
                    if (record != null)
                    {
                        ResultCalibrationPointResult result = calibrationPointResultParser.Parse(record);
                        if(result != null)
                        {
                            results.Add(result);
                        }
                    }
                }
                // Items without a record and records of another type are dropped, so three items
                // with one of the wrong type give a two-element array. When none survive,
                // segement_result keeps its previous value.
                if (results.Any())
                {
                    resultData.segement_result = results.ToArray();
                }
            }
        }
    }
}

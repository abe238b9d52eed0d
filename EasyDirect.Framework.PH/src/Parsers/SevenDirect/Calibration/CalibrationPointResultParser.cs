/*
 * Turns a record of type ResultCalibrationPointResult into a ResultCalibrationPointResult holding
 * slope, slope percent, offset and cell constant. Parse dispatches each param by name through a
 * handler table, and each handler copies the param's first text value into a decfloat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationPointResultParser
    {
        private readonly Dictionary<string, Action<param, ResultCalibrationPointResult>> paramParsingMap;

        internal CalibrationPointResultParser()
        {
            this.paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationPointResult>>
            {
                { "slope", this.ParseSlopeParam },
                { "slope_percent", this.ParseSlopePercentParam },
                { "offset", this.ParseOffsetParam },
                { "cell_constant", this.ParseCellConstParam }
            };
        }

        /// <summary>
        /// Returns null rather than throwing for a record of any other type, compared ignoring
        /// case. A matching record with no known params yields an object with every field unset.
        /// </summary>
        internal ResultCalibrationPointResult Parse(record resultRecord)
        {
            if (!resultRecord.type.Equals("ResultCalibrationPointResult", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var resultPoint = new ResultCalibrationPointResult();
            // Unknown param names are skipped; if a name repeats, a later param that has text
            // overwrites the field.
            foreach (var param in resultRecord.paramlist)
            {
                string id = param.name;
                if (paramParsingMap.ContainsKey(id))
                {
                    paramParsingMap[id]?.Invoke(param, resultPoint);
                }
            }

            return resultPoint;
        }

        private void ParseSlopeParam(param param, ResultCalibrationPointResult pointResult)
        {
            if (param.Text?.Any() == true)
            {
                // The text is kept as the decfloat's Value without any numeric check here. An
                // empty or missing text list leaves the field as it was, and the three handlers
                // below behave the same way.
                pointResult.slope = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseSlopePercentParam(param param, ResultCalibrationPointResult pointResult)
        {
            if (param.Text?.Any() == true)
            {
                pointResult.slope_percent = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseOffsetParam(param param, ResultCalibrationPointResult pointResult)
        {
            if (param.Text?.Any() == true)
            {
                pointResult.offset = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseCellConstParam(param param, ResultCalibrationPointResult pointResult)
        {
            if (param.Text?.Any() == true)
            {
                pointResult.cell_constant = new decfloat { Value = param.Text[0] };
            }
        }
    }
}

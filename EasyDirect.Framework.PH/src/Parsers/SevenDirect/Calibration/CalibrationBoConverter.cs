/*
 * Turns parsed SevenDirect calibration data into a flat list of business objects: one parent
 * calibration record followed by one child record per calibration point. ConvertToBo checks that
 * the four calibration sections are present, then fills the parent's common fields and
 * mode-specific settings. It then passes the measure data to FillCalibrationPointsData, which
 * builds the children and adds either per-segment or linear results. The firmwareVersion field
 * carries the resource's firmware version from ConvertToBo into GenerateChildDataPoints, so it
 * must be set before the points are built. Parent summary fields such as BufferStandardValue,
 * Slope and Offset are built by joining child values with "; ".
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    /// <summary>
    /// Per-call state lives in firmwareVersion, so concurrent conversions on one instance would
    /// share that field.
    /// </summary>
    internal class CalibrationBoConverter : IBoConverter
    {
        #region Private Fields
        /// <summary>
        /// Firmware version from the resource section of the current conversion;
        /// GenerateChildDataPoints reads it when range-checking temperature and raw values.
        /// </summary>
        private string firmwareVersion;
        #endregion
        /// <summary>
        /// Returns the parent record first, then its children in calibration-point order. A missing
        /// section throws before the try block, so that exception reaches the caller. Any failure
        /// inside the try is logged and yields an empty list rather than a partial one.
        /// </summary>
        public IEnumerable<PhBaseInstrumentData> ConvertToBo(SevenDirectParsedData parsedData)
        {
            if (parsedData.CalibrationData.settings == null || parsedData.CalibrationData.measure_data == null
                        || parsedData.CalibrationData.result == null || parsedData.CalibrationData.resource == null)
            {
                throw new EasyDirectException("Invalid format/incomplete data xml. Unable to parse data.");
            }
            List<PhBaseInstrumentData> instrumentDataList = new List<PhBaseInstrumentData>();
            try
            {
                CalibrationInstrumentData calibrationData = new CalibrationInstrumentData();
                // Assigned before children are generated, because each child copies this ID into
                // ChildInstrumentDataId to refer back to the parent.
                calibrationData.InstrumentDataId = Guid.NewGuid();

                calibrationData.PcDateTime = DateTime.Now;
                var time = parsedData.CalibrationData.result.calibration_end_time;
                // Rebuilding from components keeps only whole seconds, and the new value has
                // DateTimeKind.Unspecified.
                calibrationData.MeasurementDateTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);

                calibrationData.MeasurementType = parsedData.MeasurementType;
                calibrationData.MeasurementMode = parsedData.MeasurementMode;

                calibrationData.EndpointFormat = EnumStringValueMapper.GetEndPointFormat(parsedData.CalibrationData.settings.endpoint_type);
                // Only timed endpoints carry an interval; it is formatted with the invariant
                // culture, so the decimal separator does not depend on the machine locale.
                if (parsedData.CalibrationData.settings.endpoint_type.Equals(EEndpointType.eEndpointType_Timed))
                {
                    calibrationData.EndpointInterval = parsedData.CalibrationData.settings.endpoint_time.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                calibrationData.SensorId = parsedData.CalibrationData.resource.sensor_id;
                calibrationData.SensorSerialNumber = parsedData.CalibrationData.resource.sensor_sn;
                calibrationData.UserId = parsedData.CalibrationData.result.performed_by;
                calibrationData.Status = EnumStringValueMapper.GetStatus(parsedData.CalibrationData.result.result_status);
                calibrationData.EndpointCriteria = EnumStringValueMapper.GetEndPointCriteria(parsedData.CalibrationData.settings.stability_criteria);
                calibrationData.TemperatureCaptureMode = EnumStringValueMapper.GetTemperatureCapture(parsedData.CalibrationData.settings.temperature_capture);
                calibrationData.MethodId = parsedData.CalibrationData.settings.method_id;

                // Must be stored before FillCalibrationPointsData runs, because
                // GenerateChildDataPoints reads it for every point.
                firmwareVersion = parsedData.CalibrationData.resource.firmware_version;

                // Depends on MeasurementMode, so this call has to follow the assignment from
                // parsedData above.
                FillModeSpecificData(parsedData, calibrationData);

                List<CalibrationInstrumentData> calibrationChildDataList = new List<CalibrationInstrumentData>();
                // Without calibration_points no children are built, and neither segment nor linear
                // results are filled, leaving the parent as the only record.
                if (parsedData.CalibrationData.measure_data.calibration_points != null)
                {
                    calibrationChildDataList = FillCalibrationPointsData(parsedData.CalibrationData.measure_data, parsedData.CalibrationData.settings.calibration_mode, calibrationData);
                }

                instrumentDataList.Add(calibrationData);
                // When children exist, the endpoint format is left to them and the parent's is
                // blanked.
                if (calibrationChildDataList.Any())
                {
                    calibrationData.EndpointFormat = string.Empty;
                    instrumentDataList.AddRange(calibrationChildDataList);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Bo creation failed.", ex);
                // Callers get an empty list, not a partially filled one, when conversion fails.
                return new List<PhBaseInstrumentData>();
            }
            return instrumentDataList;
        }
        /// <summary>
        /// Calibration mode is set for pH and pH/ion only; ion charge, ion type and molar mass are
        /// set for pH/ion only. Other modes get none of these.
        /// </summary>
        private void FillModeSpecificData(SevenDirectParsedData parsedData, CalibrationInstrumentData calibrationData)
        {
            if (calibrationData.MeasurementMode == EasyDirect.Common.Enums.MeasurementModes.Ph || calibrationData.MeasurementMode == EasyDirect.Common.Enums.MeasurementModes.PhIon)
            {
                calibrationData.CalibrationMode = EnumStringValueMapper.GetCalibrationMode(parsedData.CalibrationData.settings.calibration_mode);
            }

            if (calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
            {
                calibrationData.IonCharge = EnumStringValueMapper.GetIonChargeFromType(parsedData.CalibrationData.settings.ion_type, parsedData.CalibrationData.settings.ion_charge);
                calibrationData.IonType = EnumStringValueMapper.GetIonType(parsedData.CalibrationData.settings.ion_type);
                calibrationData.MolarMass = parsedData.CalibrationData.settings.molar_mass?.Value;
            }
        }

        /// <summary>
        /// Builds the children first, which also fills the parent's buffer/standard summary.
        /// Segment mode with segment results goes to the pH or conductivity segment filler.
        /// Otherwise pH and pH/ion read slope and offset from linear_result onto the parent, and
        /// every other mode, None included, reads the cell constant from it.
        /// </summary>
        private List<CalibrationInstrumentData> FillCalibrationPointsData(ResultCalibrationData calibrationMeasureData, ECalibrationMode calibrationMode, CalibrationInstrumentData calibrationData)
        {
            List<CalibrationInstrumentData> childDataList = GenerateChildDataPoints(calibrationMeasureData, calibrationData);

            // Segment mode without segement_result falls through to the linear branches below.
            if (calibrationMode.Equals(ECalibrationMode.eCalibrationMode_Segment) && calibrationMeasureData.segement_result != null)
            {
                if (calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) || calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
                {
                    FillPhSegmentedResults(calibrationMeasureData, calibrationData, childDataList);
                }
                else
                {
                    FillCondSegmentedResults(calibrationMeasureData, calibrationData, childDataList);
                }
            }
            else if (calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) || calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
            {
                calibrationData.SlopePercentage = calibrationMeasureData.linear_result.slope_percent?.Value;
                calibrationData.SlopePercentageUnit = "%";
                calibrationData.Slope =  calibrationMeasureData.linear_result.slope?.Value;
                calibrationData.Offset = calibrationMeasureData.linear_result.offset?.Value;
                calibrationData.OffsetUnit = EnumStringValueMapper.GetUnitString(ECommonUnit.eCommonUnit_mV);
                // pH/ion gets "mV/pX", plain pH gets "mV/pH".
                calibrationData.SlopeUnit = calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) ? "mV/pH" : "mV/pX";
            }
            else
            {
                calibrationData.ConductivityConstant = calibrationMeasureData.linear_result.cell_constant?.Value;
                calibrationData.ConductivityConstantUnit = "/cm";
            }
            return childDataList;
        }

        /// <summary>
        /// With n segments and n+1 points, segment i goes on child i+1 and the first child gets no
        /// slope values. For example, 3 points and 2 segments put segment 0 on child 1 and segment
        /// 1 on child 2, and the parent gets "s0; s1". One segment with one point goes on that
        /// point. Any other count fills no child values but still sets the parent's units.
        /// </summary>
        private void FillPhSegmentedResults(ResultCalibrationData calibrationMeasureData, CalibrationInstrumentData calibrationData, List<CalibrationInstrumentData> childDataList)
        {
            int endpointCount = calibrationMeasureData.segement_result.Length;

            if (childDataList.Count == endpointCount + 1)
            {
                for (int i = 0; i < endpointCount; i++)
                {
                    childDataList[i + 1].SlopePercentage = calibrationMeasureData.segement_result[i].slope_percent?.Value;
                    childDataList[i + 1].SlopePercentageUnit = "%";
                    
                    childDataList[i + 1].Slope = calibrationMeasureData.segement_result[i].slope?.Value;
                    childDataList[i + 1].Offset = calibrationMeasureData.segement_result[i].offset?.Value;
                    childDataList[i + 1].OffsetUnit = EnumStringValueMapper.GetUnitString(ECommonUnit.eCommonUnit_mV);
                    childDataList[i + 1].SlopeUnit = calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) ? "mV/pH" : "mV/pX";

                    // Each pass appends the value and "; "; a null child value adds an empty
                    // entry, as in "98.5; ; 97.2". The trailing separator is removed after the
                    // loop.
                    calibrationData.SlopePercentage = calibrationData.SlopePercentage + childDataList[i + 1].SlopePercentage + "; ";
                    calibrationData.Slope = calibrationData.Slope + childDataList[i + 1].Slope + "; ";
                    calibrationData.Offset = calibrationData.Offset + childDataList[i + 1].Offset + "; ";
                }

                // TrimEnd strips every trailing ';' and ' ', so "98.5; 97.2; " becomes "98.5;
                // 97.2".
                calibrationData.SlopePercentage = calibrationData.SlopePercentage.TrimEnd(new char[] { ';', ' ' });
                calibrationData.Slope = calibrationData.Slope.TrimEnd(new char[] { ';', ' ' });
                calibrationData.Offset = calibrationData.Offset.TrimEnd(new char[] { ';', ' ' });
            }
            else if (endpointCount == 1 && childDataList.Count == 1)
            {
                childDataList[0].SlopePercentage = calibrationMeasureData.segement_result[0].slope_percent?.Value;
                childDataList[0].SlopePercentageUnit = "%";
                childDataList[0].Slope = calibrationMeasureData.segement_result[0].slope?.Value;
                childDataList[0].Offset = calibrationMeasureData.segement_result[0].offset?.Value;
                childDataList[0].OffsetUnit = EnumStringValueMapper.GetUnitString(ECommonUnit.eCommonUnit_mV);
                childDataList[0].SlopeUnit = calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) ? "mV/pH" : "mV/pX";

                calibrationData.SlopePercentage = childDataList[0].SlopePercentage;
                calibrationData.Slope = childDataList[0].Slope;
                calibrationData.Offset = childDataList[0].Offset;
            }

            // Units are set whichever count case matched, including when neither did.
            calibrationData.SlopePercentageUnit = "%";
            calibrationData.SlopeUnit = calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) ? "mV/pH" : "mV/pX";
            calibrationData.OffsetUnit = EnumStringValueMapper.GetUnitString(ECommonUnit.eCommonUnit_mV);
        }

        /// <summary>
        /// Segment i goes on child i without a count check, so the list needs at least as many
        /// points as segments. The parent gets only the unit; the per-segment constants stay on the
        /// children.
        /// </summary>
        private void FillCondSegmentedResults(ResultCalibrationData calibrationMeasureData, CalibrationInstrumentData calibrationData, List<CalibrationInstrumentData> childDataList)
        {
            int endpointCount = calibrationMeasureData.segement_result.Length;

            for (int i = 0; i < endpointCount; i++)
            {
                childDataList[i].ConductivityConstant = calibrationMeasureData.segement_result[i].cell_constant?.Value;
                childDataList[i].ConductivityConstantUnit = "/cm";
            }

            calibrationData.ConductivityConstantUnit = "/cm";
        }

        /// <summary>
        /// Creates one child per calibration point, copying the parent's PC time, mode and type and
        /// linking it through ChildInstrumentDataId. It also builds the parent's
        /// BufferStandardValue, and for non-pH modes its Standard, as "; "-joined lists in point
        /// order. The parent's units are taken from the last point.
        /// </summary>
        private List<CalibrationInstrumentData> GenerateChildDataPoints(ResultCalibrationData calibrationMeasureData, CalibrationInstrumentData calibrationData)
        {
            List<CalibrationInstrumentData> childDataList = new List<CalibrationInstrumentData>();
            foreach (var measureData in calibrationMeasureData.calibration_points)
            {
                CalibrationInstrumentData childData = new CalibrationInstrumentData();

                childData.PcDateTime = calibrationData.PcDateTime;
                childData.ChildInstrumentDataId = calibrationData.InstrumentDataId;

                childData.MeasurementMode = calibrationData.MeasurementMode;
                childData.MeasurementType = calibrationData.MeasurementType;
                var measureTime = measureData.measurement_end_time;
                childData.MeasurementDateTime = new DateTime(measureTime.Year, measureTime.Month, measureTime.Day, measureTime.Hour, measureTime.Minute, measureTime.Second);

                // Range-checked against the point's unit and the firmware version stored by
                // ConvertToBo.
                childData.Temperature = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(measureData.temperature_value?.Value, measureData.temperature_unit, firmwareVersion);
                childData.TemperatureUnit = EnumStringValueMapper.GetUnitString(measureData.temperature_unit);

                childData.EndpointFormat = EnumStringValueMapper.GetEndPointFormat(measureData.endpoint_type);
                childData.InstrumentDataId = Guid.NewGuid();

                if (calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) || calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
                {
                    childData.BufferStandardValue = measureData.buffer_value_at_reference_temperature?.Value;
                    childData.BufferStandardLotNumber = measureData.buffer_standard_lot_number;
                    childData.BufferStandardUnit = EnumStringValueMapper.GetUnitString(measureData.standard_unit);

                    childData.ActualBufferStandardValue = measureData.buffer_value_at_real_temperature?.Value;
                    // For pH modes the raw reading and its unit go into the CellConstanstResultmV
                    // fields.
                    childData.CellConstanstResultmV = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(measureData.raw_value?.Value, measureData.raw_value_unit, firmwareVersion);
                    childData.CellConstanstResultmVUnit = EnumStringValueMapper.GetUnitString(measureData.raw_value_unit);
                    calibrationData.BufferStandardValue = calibrationData.BufferStandardValue + childData.BufferStandardValue + "; ";
                }
                else
                {
                    childData.BufferStandardValue = measureData.buffer_value_at_reference_temperature?.Value;
                    childData.BufferStandardLotNumber = measureData.buffer_standard_lot_number;
                    childData.BufferStandardUnit = EnumStringValueMapper.GetUnitString(measureData.standard_unit);

                    // Outside pH modes Standard holds the same reference-temperature value as
                    // BufferStandardValue.
                    childData.Standard = measureData.buffer_value_at_reference_temperature?.Value;
                    childData.StandardUnit = EnumStringValueMapper.GetUnitString(measureData.standard_unit);
                    calibrationData.BufferStandardValue = calibrationData.BufferStandardValue + childData.BufferStandardValue + "; ";
                    calibrationData.Standard = calibrationData.Standard + childData.Standard + "; ";
                }
                childDataList.Add(childData);
            }

            if (calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.Ph) || calibrationData.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
            {
                calibrationData.BufferStandardValue = calibrationData.BufferStandardValue.TrimEnd(new char[] { ';', ' ' });
                // The last point's unit stands for all points; LastOrDefault gives null when the
                // list is empty.
                calibrationData.BufferStandardUnit = childDataList.LastOrDefault()?.BufferStandardUnit;
            }
            else
            {
                calibrationData.Standard = calibrationData.Standard.TrimEnd(new char[] { ';', ' ' });
                calibrationData.BufferStandardValue = calibrationData.BufferStandardValue.TrimEnd(new char[] { ';', ' ' });

                calibrationData.StandardUnit = childDataList.LastOrDefault()?.StandardUnit;
                calibrationData.BufferStandardUnit = childDataList.LastOrDefault()?.BufferStandardUnit;
            }
            return childDataList;
        }
    }
}

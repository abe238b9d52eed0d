/*
 * Turns parsed SevenDirect measurement data into business objects for export. ConvertToBo requires
 * the settings, measure_data, result and resource sections and builds one main
 * MeasurementInstrumentData from them. FillMeasurementModeSpecificData then adds the fields for
 * pH, ion, redox or conductivity. When interval measurements exist, one linked object per interval
 * reading is appended, built by FillIntervalReading. The returned list holds the main entry first,
 * followed by the interval entries in reading order, and numeric values pass through
 * ValueRangeChecker with their unit and the firmware version before they become display text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasurementBoConverter : IBoConverter
    {
        public IEnumerable<PhBaseInstrumentData> ConvertToBo(SevenDirectParsedData parsedData)
        {
            // The check runs outside the try block, so missing sections raise EasyDirectException
            // to the caller instead of producing an empty list.
            if (parsedData.MeasurementData.settings == null ||
                parsedData.MeasurementData.measure_data == null ||
                parsedData.MeasurementData.result == null ||
                parsedData.MeasurementData.resource == null)
            {
                throw new EasyDirectException("Invalid format/incomplete data xml. Unable to parse data.");
            }

            List<PhBaseInstrumentData> measurementDataList = new List<PhBaseInstrumentData>();

            // Any failure inside is logged and an empty list is returned, so partially built
            // entries are discarded instead of being returned.
            try
            {
                MeasurementInstrumentData measurementData = new MeasurementInstrumentData();

                // A fresh id is created for each conversion; interval entries point back to it
                // through ChildInstrumentDataId.
                measurementData.InstrumentDataId = Guid.NewGuid();
                // Local time of the conversion; interval entries reuse this same value.
                measurementData.PcDateTime = DateTime.Now;
                DateTime measurementTime = parsedData.MeasurementData.result.measurement_end_time;
                // Rebuilding the DateTime from its parts drops fractions of a second and gives an
                // unspecified Kind, e.g. an end time of 10:15:30.750 becomes 10:15:30; interval
                // timestamps are derived from this truncated value.
                measurementData.MeasurementDateTime = new DateTime(
                    measurementTime.Year,
                    measurementTime.Month,
                    measurementTime.Day,
                    measurementTime.Hour,
                    measurementTime.Minute,
                    measurementTime.Second);
                measurementData.MeasurementType = parsedData.MeasurementType;
                measurementData.MeasurementMode = parsedData.MeasurementMode;
                measurementData.SampleId = parsedData.MeasurementData.sample_id;
                // The firmware version is passed along with the value and unit; how it changes the
                // display text is decided inside ValueRangeChecker.
                measurementData.Result = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                    parsedData.MeasurementData.result.measurement_value?.Value,
                    parsedData.MeasurementData.result.measurement_unit,
                    parsedData.MeasurementData.resource.firmware_version);
                measurementData.ResultUnit = EnumStringValueMapper.GetUnitString(
                    parsedData.MeasurementData.result.measurement_unit);
                measurementData.Temperature =
                    ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                        parsedData.MeasurementData.result.temperature_value?.Value,
                        parsedData.MeasurementData.result.temperature_unit,
                        parsedData.MeasurementData.resource.firmware_version);
                measurementData.TemperatureUnit = EnumStringValueMapper.GetUnitString(
                    parsedData.MeasurementData.result.temperature_unit);
                measurementData.EndpointFormat =
                    EnumStringValueMapper.GetEndPointFormat(parsedData.MeasurementData.measure_data.endpoint_type);

                // The endpoint interval is recorded only for timed endpoints; other endpoint types
                // leave EndpointInterval unset.
                if (parsedData.MeasurementData.measure_data.endpoint_type.Equals(EEndpointType.eEndpointType_Timed))
                {
                    measurementData.EndpointInterval =
                        parsedData.MeasurementData.settings.endpoint_time.ToString(CultureInfo
                            .InvariantCulture);
                }

                measurementData.SensorId = parsedData.MeasurementData.resource.sensor_id;
                measurementData.SensorSerialNumber =
                    parsedData.MeasurementData.resource.sensor_sn;
                measurementData.UserId = parsedData.MeasurementData.result.performed_by;
                measurementData.Status = EnumStringValueMapper.GetStatus(parsedData.MeasurementData.result.result_status);
                measurementData.EndpointCriteria = EnumStringValueMapper.GetEndPointCriteria(parsedData.MeasurementData.settings.stability_criteria);
                // A null limit block counts as no limits: the ?? false makes the conditional yield
                // NO, and the same test below skips all limit fields.
                measurementData.ResultLimit = parsedData.MeasurementData.measure_data.limit?.limits ?? false ? "YES" : "NO";
                
                if (parsedData.MeasurementData.measure_data.limit?.limits ?? false)
                {
                    measurementData.IsUpperLimitEnabled = parsedData.MeasurementData.measure_data.limit.upper_limit_enable;
                    measurementData.IsLowerLimitEnabled = parsedData.MeasurementData.measure_data.limit.lower_limit_enable;

                    // Each bound is copied only when its enable flag is set, so a disabled bound
                    // stays unset even if the XML carries a value.
                    if (measurementData.IsLowerLimitEnabled)
                    {
                        measurementData.LowerLimit = parsedData.MeasurementData.measure_data.limit.lower_limit?.Value;
                    }

                    if (measurementData.IsUpperLimitEnabled)
                    {
                        measurementData.UpperLimit = parsedData.MeasurementData.measure_data.limit.upper_limit?.Value;
                    }
                }
                
                if (parsedData.MeasurementData.settings.interval_reading)
                {
                    measurementData.IntervalTime = parsedData.MeasurementData.settings.interval_time.ToString(
                        CultureInfo.InvariantCulture);
                }

                // Redox entries get no calibration timestamp; other modes format it as day,
                // abbreviated English month, year and 24-hour time.
                if (!measurementData.MeasurementMode.Equals(MeasurementModes.Redox))
                {
                    measurementData.LastCalibration = parsedData.MeasurementData.resource.last_calibration_date_time
                        .ToString("dd-MMM-yyyy HH:mm", CultureInfo.InvariantCulture);
                }

                FillMeasurementModeSpecificData(parsedData, measurementData);

                measurementDataList.Add(measurementData);

                // Called after the main entry is added, so interval entries always follow it in
                // the list.
                CheckAndAddIntervalData(parsedData, measurementData, measurementDataList);
            }
            catch (Exception exception)
            {
                Logger.LogError("Bo creation failed.", exception);
                return new List<PhBaseInstrumentData>();
            }

            return measurementDataList;
        }

        void FillMeasurementModeSpecificData(SevenDirectParsedData parsedData, MeasurementInstrumentData measurementData)
        {
            // Modes not listed in this switch get no extra fields.
            switch (measurementData.MeasurementMode)
            {
                case MeasurementModes.PhIon:
                    measurementData.IonCharge = EnumStringValueMapper.GetIonChargeFromType(
                        parsedData.MeasurementData.settings.ion_type, parsedData.MeasurementData.settings.ion_charge);
                    measurementData.IonType = EnumStringValueMapper.GetIonType(parsedData.MeasurementData.settings.ion_type);
                    measurementData.MolarMass = parsedData.MeasurementData.settings.molar_mass?.Value;
                    // Jumps into the shared pH/redox block, so ion measurements also receive the
                    // offset, raw mV and temperature capture fields, taking the non-redox branches
                    // there.
                    goto case MeasurementModes.Redox;
                case MeasurementModes.Ph:
                case MeasurementModes.Redox:
                    // The offset is skipped only for a redox measurement already reported in mV;
                    // redox in another unit takes the relative mV setting, while pH and ion take
                    // the offset used by the measurement.
                    if (!measurementData.MeasurementMode.Equals(MeasurementModes.Redox) ||
                        !parsedData.MeasurementData.result.measurement_unit.Equals(
                            ECommonUnit.eCommonUnit_mV))
                    {
                        measurementData.OffsetForRelmV =
                            measurementData.MeasurementMode.Equals(MeasurementModes.Redox)
                                ? parsedData.MeasurementData.settings.relative_mv?.Value
                                : parsedData.MeasurementData.measure_data.used_offset?.Value;
                    }

                    // The raw value is shown in its own raw unit, which may differ from the main
                    // result unit.
                    measurementData.ResultInmV = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                        parsedData.MeasurementData.measure_data.raw_value?.Value,
                        parsedData.MeasurementData.measure_data.raw_value_unit,
                        parsedData.MeasurementData.resource.firmware_version);
                    measurementData.ResultInmVUnit = EnumStringValueMapper.GetUnitString(
                        parsedData.MeasurementData.measure_data.raw_value_unit);
                    measurementData.TemperatureCaptureMode =
                        EnumStringValueMapper.GetTemperatureCapture(parsedData.MeasurementData.settings
                            .temperature_capture);
                    break;
                case MeasurementModes.Conductivity:
                    // Salinity mode skips all temperature-correction fields.
                    if (!parsedData.MeasurementData.settings.conductivity_mode.Equals( 
                            EConductivityMode.eConductivityMode_Salinity))
                    {
                        measurementData.TemperatureCorrection =
                            EnumStringValueMapper.GetTemperatureCorrection(parsedData.MeasurementData.settings
                                .temperature_correction);

                        if (parsedData.MeasurementData.settings.temperature_correction.Equals(
                            ETemperatureCorrection.eTemperatureCorrection_Linear))
                        {
                            // The alpha coefficient text gets a %/°C suffix, e.g. 2.00 becomes
                            // 2.00%/°C; a null coefficient leaves only the suffix.
                            var alphaCoefficient =
                                parsedData.MeasurementData.settings.alpha_coefficient?.Value;
                            measurementData.TemperatureCorrectionFactor =
                                $"{alphaCoefficient}%/°C";
                        }

                        if (!parsedData.MeasurementData.settings.temperature_correction.Equals(
                                ETemperatureCorrection.eTemperatureCorrection_Off))
                        {
                            // The reference temperature uses the unit string already chosen for
                            // the main temperature, so both are shown in the same unit.
                            measurementData.ReferenceTemperatureUnit = measurementData.TemperatureUnit;
                            measurementData.ReferenceTemperature =
                                EnumStringValueMapper.GetReferenceTemperature(
                                    parsedData.MeasurementData.settings.reference_temperature,
                                    measurementData.TemperatureUnit);
                        }
                    }

                    // Cell constant, method id and comment are filled for every conductivity mode,
                    // including salinity.
                    measurementData.UsedCellConstant =
                        parsedData.MeasurementData.measure_data.used_cell_constant_value?.Value;
                    measurementData.MethodId = parsedData.MeasurementData.settings.method_id;
                    measurementData.SampleComment = parsedData.MeasurementData.comment_on_method;
                    
                    // The TDS factor is recorded only in TDS mode.
                    if (parsedData.MeasurementData.settings.conductivity_mode.Equals(
                       EConductivityMode.eConductivityMode_TDS))
                    {
                        measurementData.TdsFactor =
                            parsedData.MeasurementData.settings.tds_factor?.Value;
                    }
                    break;
            }
        }

        void CheckAndAddIntervalData(SevenDirectParsedData parsedData, MeasurementInstrumentData measurementData,
            List<PhBaseInstrumentData> measurementDataList)
        {
            // Nothing is added unless the parsed data reports interval measurements; the main
            // entry is already in the list by then.
            if (parsedData.HasIntervalMeasurements)
            {
                // The start of the run is the end time minus measurement_duration seconds, with
                // any fraction dropped by the int cast; e.g. an end of 10:15:30 and a duration of
                // 90.0 give 10:14:00.
                DateTime startTime = measurementData.MeasurementDateTime -
                                     new TimeSpan(
                                         0,
                                         0,
                                         (int)parsedData.MeasurementData.measure_data.measurement_duration);

                foreach (ResultMeasureIntervalReading dataIntervalReading in parsedData.MeasurementData.interval_readings)
                {
                    measurementDataList.Add(FillIntervalReading(
                        dataIntervalReading,
                        measurementData,
                        startTime,
                        parsedData.MeasurementData.resource.firmware_version));
                }
            }
        }

        /// <summary>
        /// Copies only the identity link, mode, type and PC time from the main entry; limits,
        /// sensor data and other settings stay unset on interval entries.
        /// </summary>
        MeasurementInstrumentData FillIntervalReading(ResultMeasureIntervalReading dataIntervalReading, MeasurementInstrumentData measurementData, DateTime startTime, string firmwareVersion)
        {
            var intervalMeasurementData = new MeasurementInstrumentData();
            intervalMeasurementData.PcDateTime = measurementData.PcDateTime;
            intervalMeasurementData.ChildInstrumentDataId = measurementData.InstrumentDataId;
            intervalMeasurementData.MeasurementMode = measurementData.MeasurementMode;
            intervalMeasurementData.MeasurementType = measurementData.MeasurementType;
            intervalMeasurementData.InstrumentDataId = Guid.NewGuid();
            intervalMeasurementData.IntervalIndex = dataIntervalReading.index.ToString(CultureInfo.InvariantCulture);

            // Each reading's offset in seconds is added to the start time, e.g. a start of
            // 10:14:00 and a measurement_time of 30 give 10:14:30.
            intervalMeasurementData.MeasurementDateTime = startTime +
                                                          new TimeSpan(
                                                              0,
                                                              0,
                                                              (int)dataIntervalReading.measurement_time);

            intervalMeasurementData.Result = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                dataIntervalReading.measurement_value?.Value,
                dataIntervalReading.measurement_unit,
                firmwareVersion);
            intervalMeasurementData.ResultUnit = EnumStringValueMapper.GetUnitString(
                dataIntervalReading.measurement_unit);
            intervalMeasurementData.Temperature =
                ValueRangeChecker.CheckRangeAndReturnValueToDisplay(dataIntervalReading.temperature_value?.Value,
                    dataIntervalReading.temperature_unit,
                    firmwareVersion);
            intervalMeasurementData.TemperatureUnit = EnumStringValueMapper.GetUnitString(
                dataIntervalReading.temperature_unit);
            return intervalMeasurementData;
        }
    }
}

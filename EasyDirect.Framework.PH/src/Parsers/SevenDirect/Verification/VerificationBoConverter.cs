/*
 * Builds a single VerificationInstrumentData from the verification sections that the record
 * parsers stored in parsedData. All four sections must be present, or the method throws before
 * building anything. Numeric values go through ValueRangeChecker together with their unit and the
 * firmware version to produce display strings. Codes are mapped to text through
 * EnumStringValueMapper. Any exception while building is logged, and an empty list is returned, so
 * the result holds either one item or none.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    using System;
    using System.Collections.Generic;

    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.Logging;
    using EasyDirect.PH.BusinessObjects;

    internal class VerificationBoConverter : IBoConverter
    {
        public IEnumerable<PhBaseInstrumentData> ConvertToBo(SevenDirectParsedData parsedData)
        {
            // This check is outside the try block, so missing sections throw to the caller instead
            // of producing an empty list. SevenDirectParser catches and logs that exception.
            if (parsedData.VerificationData.settings == null
                || parsedData.VerificationData.measure_data == null
                || parsedData.VerificationData.result == null
                || parsedData.VerificationData.resource == null)
            {
                throw new EasyDirectException("Invalid format/incomplete data xml. Unable to parse data.");
            }

            var boData = new List<PhBaseInstrumentData>();

            try
            {
                var data = new VerificationInstrumentData();

                // Each conversion gets a new identifier. PcDateTime is the local clock at
                // conversion time, not the instrument's time.
                data.InstrumentDataId = Guid.NewGuid();
                data.PcDateTime = DateTime.Now;

                var endTime = parsedData.VerificationData.result.verification_end_time;
                // Rebuilding the value from its parts drops the fractional seconds, so
                // 10:15:30.250 becomes 10:15:30, and the result has an unspecified DateTimeKind.
                data.MeasurementDateTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, endTime.Second);
                data.MeasurementType = parsedData.MeasurementType;
                data.MeasurementMode = parsedData.MeasurementMode;
                // If the measurement value element is missing, ?. passes null to the range checker
                // instead of throwing.
                data.Result = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                    parsedData.VerificationData.result.measurement_value?.Value,
                    parsedData.VerificationData.result.measurement_unit,
                    parsedData.VerificationData.resource.firmware_version);
                data.ResultUnit = EnumStringValueMapper.GetUnitString(parsedData.VerificationData.result.measurement_unit);

                data.RawResult = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                    parsedData.VerificationData.measure_data.raw_value?.Value,
                    parsedData.VerificationData.measure_data.raw_value_unit,
                    parsedData.VerificationData.resource.firmware_version);
                data.RawResultUnit = EnumStringValueMapper.GetUnitString(parsedData.VerificationData.measure_data.raw_value_unit);

                data.Temperature = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                    parsedData.VerificationData.result.temperature_value?.Value,
                    parsedData.VerificationData.result.temperature_unit,
                    parsedData.VerificationData.resource.firmware_version);
                data.TemperatureUnit = EnumStringValueMapper.GetUnitString(parsedData.VerificationData.result.temperature_unit);

                data.EndpointFormat = EnumStringValueMapper.GetEndPointFormat(parsedData.VerificationData.measure_data.endpoint_type);
                data.SensorId = parsedData.VerificationData.resource.sensor_id;
                data.SensorSerialNumber = parsedData.VerificationData.resource.sensor_sn;
                data.UserId = parsedData.VerificationData.result.performed_by;
                data.Status = EnumStringValueMapper.GetStatus(parsedData.VerificationData.result.result_status);
                data.TemperatureCaptureMode = EnumStringValueMapper.GetTemperatureCapture(parsedData.VerificationData.settings.temperature_capture);
                data.MethodId = parsedData.VerificationData.settings.method_id;

                // The boolean flag becomes the fixed text "Pass" or "Fail".
                data.VerificationResult = parsedData.VerificationData.result.verification_result ? "Pass" : "Fail";
                // Unlike the other values, the buffer value is stored as raw text without a range
                // check.
                data.BufferStandardValue = parsedData.VerificationData.measure_data.buffer_value_at_reference_temperature?.Value;
                data.BufferStandardLotNumber = parsedData.VerificationData.measure_data.buffer_standard_lot_number;
                data.BufferStandardUnit = EnumStringValueMapper.GetUnitString(parsedData.VerificationData.measure_data.standard_unit);

                // The expected value depends on the mode. Ion mode uses the reference sample value
                // and its unit, while every other mode uses the buffer value at the real
                // temperature with the standard unit.
                var expectedResult = string.Empty;
                if (data.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
                {
                    expectedResult = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                        parsedData.VerificationData.settings.reference_sample_value?.Value,
                        parsedData.VerificationData.settings.reference_sample_unit,
                        parsedData.VerificationData.resource.firmware_version);
                }
                else
                {
                    expectedResult = ValueRangeChecker.CheckRangeAndReturnValueToDisplay(
                        parsedData.VerificationData.measure_data.buffer_value_at_real_temperature?.Value,
                        parsedData.VerificationData.measure_data.standard_unit,
                        parsedData.VerificationData.resource.firmware_version);
                }

                // Ion charge, ion type and molar mass are only filled in for ion mode and stay
                // at their defaults otherwise.
                if (data.MeasurementMode.Equals(EasyDirect.Common.Enums.MeasurementModes.PhIon))
                {
                    data.IonCharge = EnumStringValueMapper.GetIonChargeFromType(
                        parsedData.VerificationData.settings.ion_type,
                        parsedData.VerificationData.settings.ion_charge);
                    data.IonType = EnumStringValueMapper.GetIonType(parsedData.VerificationData.settings.ion_type);
                    data.MolarMass = parsedData.VerificationData.settings.molar_mass?.Value;
                }

                data.ExpectedResult = expectedResult;
                // The criteria value is copied as raw text. Its unit is mapped separately below.
                data.VerificationCriteria = parsedData.VerificationData.settings.verification_criteria?.Value;
                data.VerificationCriteriaUnit = EnumStringValueMapper.GetUnitString(parsedData.VerificationData.settings.verification_criteria_unit);

                boData.Add(data);
            }
            catch (Exception ex)
            {
                // Logging and returning an empty list, instead of rethrowing, means
                // SevenDirectParser raises no event for this telegram.
                Logger.LogError("Bo creation failed.", ex);

                return new List<PhBaseInstrumentData>();
            }

            return boData;
        }
    }
}

/*
 * Feeds measurement telegrams to the XML driver through the shared parse helper and checks the
 * records it produces. One pH telegram template, with a format slot in its settings list, serves
 * all three tests. It is sent line by line, sent whole with an extra unknown parameter, and sent
 * after a broken telegram. Each test expects exactly one batch, with the measurement record first
 * and its interval readings after it.
 */
namespace EasyDirect.Tests.XmlParsers
{
  using System;
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class SevenDirectTests
  {
    /// <summary>
    /// This model name goes into the driver's instrument details, and the helper builds a new
    /// driver for it on each call.
    /// </summary>
    private const string Model = "SevenDirect SD20";

    /// <summary>
    /// A composite-format string in which {0} inside the settings list takes extra parameters. It
    /// must hold no other braces, or string.Format would throw.
    /// </summary>
    private const string PhMeasurement =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Telegram xmlns=""LancePlatform"" type=""ResultMeasureRecord"">
  <param-list>
    <param name=""sample_id"">Tank 4</param>
    <param name=""measurement_type"">eMeasurementType_PH</param>
    <param name=""settings"">
      <record type=""ResultMeasureSettings"">
        <param-list>
          <param name=""method_id"">pH-1</param>
          <param name=""temperature_capture"">eTemperatureCapture_ATC</param>
          <param name=""endpoint_type"">eEndpointType_Auto</param>
          <param name=""stability_criteria"">eStabilityCriteria_Strict</param>
          <param name=""interval_reading"">true</param>
          <param name=""interval_time"">5</param>
          {0}
        </param-list>
      </record>
    </param>
    <param name=""measure_data"">
      <record type=""ResultMeasureData"">
        <param-list>
          <param name=""raw_value"">-12.3</param>
          <param name=""raw_value_unit"">eCommonUnit_mV</param>
          <param name=""endpoint_type"">eEndpointType_Auto</param>
          <param name=""measurement_duration"">10</param>
          <param name=""used_offset"">0.5</param>
        </param-list>
      </record>
    </param>
    <param name=""result"">
      <record type=""ResultMeasureResult"">
        <param-list>
          <param name=""result_status"">eResultStatus_OK</param>
          <param name=""measurement_end_time"">2024-03-05T10:15:42</param>
          <param name=""measurement_value"">7.01</param>
          <param name=""measurement_unit"">eCommonUnit_pH</param>
          <param name=""temperature_value"">25.0</param>
          <param name=""temperature_unit"">eCommonUnit_Centigrade</param>
          <param name=""performed_by"">Analyst</param>
        </param-list>
      </record>
    </param>
    <param name=""resource"">
      <record type=""ResultMeasureResource"">
        <param-list>
          <param name=""sensor_id"">InLab Expert Pro</param>
          <param name=""sensor_sn"">B123456789</param>
          <param name=""last_calibration_date_time"">2024-03-04T09:15:00</param>
          <param name=""instrument_sn"">C000111222</param>
          <param name=""firmware_version"">1.0.0</param>
        </param-list>
      </record>
    </param>
    <param name=""interval_readings"">
      <item>
        <record type=""ResultMeasureIntervalReading"">
          <param-list>
            <param name=""index"">1</param>
            <param name=""measurement_time"">5</param>
            <param name=""measurement_value"">7.03</param>
            <param name=""measurement_unit"">eCommonUnit_pH</param>
            <param name=""temperature_value"">24.9</param>
            <param name=""temperature_unit"">eCommonUnit_Centigrade</param>
          </param-list>
        </record>
      </item>
    </param>
  </param-list>
</Telegram>";

    [Fact]
    public void MeasurementTelegramSentLineByLineIsStoredWithItsIntervalReading()
    {
      // Each line goes to the driver as its own frame, yet a single batch comes out. The driver
      // therefore has to keep partial text until the telegram closes.
      var batch = Assert.Single(Telegrams.Parse(Model, Telegrams.Lines(string.Format(PhMeasurement, string.Empty))));

      // The batch holds one measurement record plus one record for the single interval reading.
      Assert.Equal(2, batch.Length);
      var measurement = Assert.IsType<MeasurementInstrumentData>(batch[0]);
      Assert.Equal(MeasurementModes.Ph, measurement.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, measurement.MeasurementType);
      Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 42), measurement.MeasurementDateTime);
      Assert.Equal("Tank 4", measurement.SampleId);
      // Numeric values stay as the text sent, so 7.01 and 25.0 keep their exact digits, including
      // the trailing zero.
      Assert.Equal("7.01", measurement.Result);
      Assert.Equal("pH", measurement.ResultUnit);
      Assert.Equal("-12.3", measurement.ResultInmV);
      // Unit and criterion enumerations become display text: the mV unit becomes mV, the
      // centigrade unit °C, and the strict stability criterion just Strict.
      Assert.Equal("mV", measurement.ResultInmVUnit);
      Assert.Equal("0.5", measurement.OffsetForRelmV);
      Assert.Equal("25.0", measurement.Temperature);
      Assert.Equal("°C", measurement.TemperatureUnit);
      Assert.Equal("Strict", measurement.EndpointCriteria);
      Assert.Equal("InLab Expert Pro", measurement.SensorId);
      Assert.Equal("B123456789", measurement.SensorSerialNumber);
      Assert.Equal("Analyst", measurement.UserId);
      // The calibration timestamp is reformatted as day, short month name, year, hours and
      // minutes, dropping the seconds.
      Assert.Equal("04-Mar-2024 09:15", measurement.LastCalibration);
      Assert.Equal("5", measurement.IntervalTime);

      var reading = Assert.IsType<MeasurementInstrumentData>(batch[1]);
      // The reading points back to its measurement through the child id.
      Assert.Equal(measurement.InstrumentDataId, reading.ChildInstrumentDataId);
      Assert.Equal("1", reading.IntervalIndex);
      // The reading's time is expected five seconds before the result's end time, going from
      // 10:15:42 to 10:15:37. That is the same five seconds the reading carries as its measurement
      // time.
      Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 37), reading.MeasurementDateTime);
      Assert.Equal("7.03", reading.Result);
      Assert.Equal("24.9", reading.Temperature);
    }

    [Fact]
    public void UnknownParameterIsSkipped()
    {
      // Sent as one frame, not split into lines, with a parameter the settings record does not
      // define. The batch still comes out and the result is still read.
      var batch = Assert.Single(Telegrams.Parse(Model, string.Format(PhMeasurement, @"<param name=""stirrer_speed"">3</param>")));

      Assert.Equal("7.01", Assert.IsType<MeasurementInstrumentData>(batch[0]).Result);
    }

    [Fact]
    public void MalformedTelegramIsDroppedAndTheNextOneIsRead()
    {
      // A param element is left unclosed, so this XML is not well formed.
      var malformed = @"<Telegram xmlns=""LancePlatform"" type=""ResultMeasureRecord""><param-list><param name=""sample_id"">Tank 4</param-list></Telegram>";

      // The broken telegram comes first. The test passes only if no exception escapes and the
      // valid telegram's batch is still raised afterwards.
      var batches = Telegrams.Parse(Model, malformed, string.Format(PhMeasurement, string.Empty));

      var batch = Assert.Single(batches);
      Assert.Equal("7.01", Assert.IsType<MeasurementInstrumentData>(batch[0]).Result);
    }
  }
}

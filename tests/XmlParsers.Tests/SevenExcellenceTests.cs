/*
 * Gives the telegram parser a method telegram, then a result telegram, then an end-of-method
 * telegram, and checks the record it stores. Telegrams.Parse returns batches of records. Each test
 * expects exactly one batch holding one MultiMethodMeasurementData, whose fields combine the
 * method's parameters, the result's values and the end-of-method status, user and time. Variants
 * are made by string replacement on the base telegrams, so each test changes only the element it
 * is about.
 */
namespace EasyDirect.Tests.XmlParsers
{
  using System;
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class SevenExcellenceTests
  {
    /// <summary>
    /// The model name passed as the first argument of every Parse call.
    /// </summary>
    private const string Model = "SevenExcellence";

    // A measurement method (method type code 6) with one pH measurement; the codes are those of
    // the SevenExcellence enums (endpoint 0 = Automatic, temperature capture 0 = ATC (int),
    // module 1 = pH/mV).
    private const string PhMethod =
@"<Telegram xmlns=""LancePlatform"">
  <method>
    <mf type=""MFTitleRecord"">
      <param-list>
        <param name=""M_METHODID"" type=""string"">M001</param>
        <param name=""M_METHODTYPEID"" type=""int"">6</param>
      </param-list>
    </mf>
    <mf type=""MFSampleMeasureIntervalRecord"">
      <param-list>
        <param name=""M_SAMPLEID"" type=""string"">Sample 7</param>
        <param name=""M_COMMENT"" type=""string"">River inlet</param>
      </param-list>
    </mf>
    <mf type=""MFMeasureRecord"">
      <param-list>
        <param name=""M_MODULETYPE"" type=""int"">1</param>
      </param-list>
      <sf-list>
        <record type=""MFMeasureSubRecord"">
          <param-list>
            <param name=""M_SENSORNAME"" type=""string"">InLab Expert Pro</param>
            <param name=""M_SENSORSERIALNUMBER"" type=""string"">B123456789</param>
            <param name=""M_ENDPOINTTYPE"" type=""int"">0</param>
            <param name=""M_TEMPERATURECAPTURE"" type=""int"">0</param>
          </param-list>
        </record>
      </sf-list>
    </mf>
  </method>
</Telegram>";

    /// <summary>
    /// The raw value becomes the mV reading and the raw temperature becomes the temperature. This
    /// result's own timestamp is not the stored time, which comes from EndOfMethod.
    /// </summary>
    private const string PhResult =
@"<Telegram xmlns=""LancePlatform"">
  <ResultMessage>
    <rackid>1</rackid>
    <slotid>--</slotid>
    <groupid>MEASTYPE1:MEASURE1</groupid>
    <unitstring>pH</unitstring>
    <unit>10</unit>
    <precision>2</precision>
    <result>
      <ResultPh>
        <timeStamp>2024-03-05T10:15:42</timeStamp>
        <rawValue>-12.3</rawValue>
        <rawTemperature>25.0</rawTemperature>
        <resultValue>7.01</resultValue>
        <resultUnit>eCommonUnitid_CommonUnit_PH</resultUnit>
        <temperatureUnit>eCommonUnitid_CommonUnit_Celsius</temperatureUnit>
        <resultQuality>eAutoEndpoint_Strict</resultQuality>
        <resultLimitState>eResultLimit_InRange</resultLimitState>
      </ResultPh>
    </result>
  </ResultMessage>
</Telegram>";

    /// <summary>
    /// A result with a plain value: the value becomes Result and unitstring becomes ResultUnit.
    /// </summary>
    private const string DecimalResult =
@"<Telegram xmlns=""LancePlatform"">
  <ResultMessage>
    <rackid>1</rackid>
    <slotid>--</slotid>
    <groupid>MEASTYPE1:MEASURE1</groupid>
    <unitstring>mmol/L</unitstring>
    <unit>0</unit>
    <precision>2</precision>
    <result>
      <DecimalResult>
        <timestamp>2024-03-05T10:15:42</timestamp>
        <state>eDecimalResultState_Valid</state>
        <value>12.5</value>
      </DecimalResult>
    </result>
  </ResultMessage>
</Telegram>";

    // A BCV method (method type code 11) with one blank bottle.
    private const string BcvMethod =
@"<Telegram xmlns=""LancePlatform"">
  <method>
    <mf type=""MFTitleRecord"">
      <param-list>
        <param name=""M_METHODID"" type=""string"">BCV01</param>
        <param name=""M_METHODTYPEID"" type=""int"">11</param>
      </param-list>
    </mf>
    <mf type=""MFConfigurationBCVRecord"">
      <param-list>
        <param name=""M_BASERECORD"" type=""record"">
          <record type=""MFBCVBaseRecord"">
            <param-list>
              <param name=""M_BOTTLEID"" type=""string"">B-01</param>
              <param name=""M_SAMPLETYPE"" type=""int"">0</param>
            </param-list>
          </record>
        </param>
      </param-list>
    </mf>
  </method>
</Telegram>";

    /// <summary>
    /// Result for a blank bottle. The OUPData under base gives dissolved oxygen, temperature and
    /// pressure, while finalResult is NaN and follow is empty.
    /// </summary>
    private const string BcvBlankResult =
@"<Telegram xmlns=""LancePlatform"">
  <ResultMessage>
    <rackid>1</rackid>
    <slotid>--</slotid>
    <groupid>MEASTYPE1:MEASURE1</groupid>
    <unitstring>mg/L</unitstring>
    <unit>6</unit>
    <precision>2</precision>
    <result>
      <BCVBlankResult>
        <timeStamp>2024-03-05T11:00:00</timeStamp>
        <base>
          <OUPData>
            <doMgl>8.25</doMgl>
            <rawTemperature>20.1</rawTemperature>
            <rawPressure>1013</rawPressure>
            <sali>0</sali>
            <datetime>2024-03-05T11:00:00</datetime>
            <resultQuality>eAutoEndpoint_Fast</resultQuality>
            <analysisAction>eMFAnalysisAction_None</analysisAction>
            <analysisStatus>eAnalysisStatusid_AnalysisStatus_OK</analysisStatus>
          </OUPData>
        </base>
        <follow />
        <standardDeviation>0</standardDeviation>
        <finalResult>NaN</finalResult>
        <doUnit>eCommonUnitid_CommonUnit_MgL</doUnit>
        <tempUnit>eCommonUnitid_CommonUnit_Celsius</tempUnit>
        <pressureUnit>eCommonUnitid_CommonUnit_mBar</pressureUnit>
      </BCVBlankResult>
    </result>
  </ResultMessage>
</Telegram>";

    /// <summary>
    /// Closes the method. Its status, user and timestamp are copied into the stored record.
    /// </summary>
    private const string EndOfMethod =
@"<Telegram xmlns=""LancePlatform"">
  <EndOfMethod>
    <m_eAnalysisStatus>eAnalysisStatusid_AnalysisStatus_OK</m_eAnalysisStatus>
    <m_timestamp>2024-03-05T10:16:00</m_timestamp>
    <m_user>Analyst</m_user>
  </EndOfMethod>
</Telegram>";

    [Fact]
    public void PhMethodResultIsStoredAtTheEndOfTheMethod()
    {
      // The outer Assert.Single fails unless Parse returns exactly one batch.
      var batch = Assert.Single(Telegrams.Parse(Model, PhMethod, PhResult, EndOfMethod));

      var measurement = Assert.IsType<MultiMethodMeasurementData>(Assert.Single(batch));
      Assert.Equal(MeasurementModes.Ph, measurement.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, measurement.MeasurementType);
      Assert.Equal("M001", measurement.MethodId);
      // MethodTypeId holds the method type's name, not the number given in M_METHODTYPEID.
      Assert.Equal("Measurement", measurement.MethodTypeId);
      Assert.Equal("Sample 7", measurement.SampleId);
      Assert.Equal("River inlet", measurement.SampleComment);
      Assert.Equal("7.01", measurement.Result);
      Assert.Equal("pH", measurement.ResultUnit);
      Assert.Equal("-12.3", measurement.ResultInmV);
      // The unit is "mV" although the telegram names no mV unit.
      Assert.Equal("mV", measurement.ResultInmVUnit);
      Assert.Equal("25.0", measurement.Temperature);
      Assert.Equal("°C", measurement.TemperatureUnit);
      Assert.Equal("ATC (int)", measurement.TemperatureCaptureMode);
      Assert.Equal("Automatic", measurement.EndpointFormat);
      Assert.Equal("Strict", measurement.EndpointCriteria);
      Assert.Equal("In Range", measurement.ResultLimitStatus);
      Assert.Equal("pH/mV", measurement.ModuleType);
      Assert.Equal("InLab Expert Pro", measurement.SensorId);
      Assert.Equal("B123456789", measurement.SensorSerialNumber);
      Assert.Equal("OK", measurement.Status);
      Assert.Equal("Analyst", measurement.UserId);
      // The stored time is EndOfMethod's m_timestamp, which is later than the result's timeStamp.
      Assert.Equal(new DateTime(2024, 3, 5, 10, 16, 0), measurement.MeasurementDateTime);
    }

    [Theory]
    [InlineData("MFMeasureRecord")]
    [InlineData("MFIntervalRecord")]
    public void SubRecordOfAMeasureWithoutTopLevelParametersIsStillRead(string recordType)
    {
      // Renames the measure record and empties its param-list, removing M_MODULETYPE. The sensor
      // and the endpoint must still be read from its sub-record.
      var method = PhMethod.Replace(@"<mf type=""MFMeasureRecord"">
      <param-list>
        <param name=""M_MODULETYPE"" type=""int"">1</param>
      </param-list>", @"<mf type=""" + recordType + @""">
      <param-list />");

      var measurement = Assert.IsType<MultiMethodMeasurementData>(Assert.Single(Assert.Single(Telegrams.Parse(Model, method, PhResult, EndOfMethod))));
      Assert.Equal("InLab Expert Pro", measurement.SensorId);
      Assert.Equal("Strict", measurement.EndpointCriteria);
    }

    [Fact]
    public void SensorListedInASequenceOfADirectMeasureIsRead()
    {
      // Turns the record into a direct measure and moves the sensor name into an M_SENSORS
      // sequence of MFSensorRecord items, where the parser must still find it.
      var method = PhMethod.Replace("MFMeasureRecord", "MFMeasureDirectRecord").Replace(
        @"<param name=""M_SENSORNAME"" type=""string"">InLab Expert Pro</param>",
        @"<param name=""M_SENSORS"" type=""sequence""><item><record type=""MFSensorRecord""><param-list>
              <param name=""M_SENSORNAME"" type=""string"">InLab Expert Pro</param>
            </param-list></record></item></param>");

      var measurement = Assert.IsType<MultiMethodMeasurementData>(Assert.Single(Assert.Single(Telegrams.Parse(Model, method, PhResult, EndOfMethod))));
      Assert.Equal("InLab Expert Pro", measurement.SensorId);
    }

    [Fact]
    public void DecimalResultIsStoredWithItsValueAndUnit()
    {
      var batch = Assert.Single(Telegrams.Parse(Model, PhMethod, DecimalResult, EndOfMethod));

      var measurement = Assert.IsType<MultiMethodMeasurementData>(Assert.Single(batch));
      Assert.Equal("12.5", measurement.Result);
      Assert.Equal("mmol/L", measurement.ResultUnit);
    }

    [Theory]
    [InlineData("<follow />")]
    [InlineData("")]
    public void BcvBlankBottleIsStoredAsBodRecordAtTheEndOfTheMethod(string follow)
    {
      // A base-only result may carry no follow element at all.
      var result = BcvBlankResult.Replace("<follow />", follow);

      // With an empty follow element and with none at all, the blank bottle yields one record.
      var batch = Assert.Single(Telegrams.Parse(Model, BcvMethod, result, EndOfMethod));

      var bottle = Assert.IsType<MultiMethodMeasurementData>(Assert.Single(batch));
      // The BCV method sets the mode to Bod, while the type stays Measurement.
      Assert.Equal(MeasurementModes.Bod, bottle.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, bottle.MeasurementType);
      Assert.Equal("BCV01", bottle.MethodId);
      Assert.Equal("BCV", bottle.MethodTypeId);
      Assert.Equal("B-01", bottle.BottleId);
      // M_SAMPLETYPE 0 in the base record is read as "Blank".
      Assert.Equal("Blank", bottle.SampleType);
      Assert.Equal("8.25", bottle.DissolvedOxygen);
      Assert.Equal("mg/L", bottle.BodUnit);
      Assert.Equal("20.1", bottle.Temperature);
      Assert.Equal("°C", bottle.TemperatureUnit);
      Assert.Equal("1013", bottle.BarometricPressure);
      // Unit codes become display text: the mBar code gives "mbar" and the Celsius code gives
      // "°C".
      Assert.Equal("mbar", bottle.BarometricUnit);
      // ElapsedDays is "0" when only the base reading is present.
      Assert.Equal("0", bottle.ElapsedDays);
      Assert.Equal("Automatic", bottle.EndpointFormat);
      Assert.Equal("Fast", bottle.EndpointCriteria);
      Assert.Equal("OK", bottle.Status);
      Assert.Equal("Analyst", bottle.UserId);
    }
  }
}

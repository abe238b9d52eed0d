/*
 * Runs FiveEasy Plus printouts through Printout.Parse and checks that a pH measurement and a
 * conductivity calibration each come back as one batch with one record carrying the expected
 * fields, mode and type.
 */
namespace EasyDirect.Tests.Parsers
{
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class FiveEasyPlusTests
  {
    [Fact]
    public void PhMeasurementBecomesOneRecord()
    {
      // A header line and one data line suffice: the fields of "AE 7.01 pH 25.0 °C ATC" map in
      // order to endpoint, result, unit, temperature, temperature unit and capture mode.
      var batches = Printout.Parse("FiveEasy Plus pH", "EP,Value,Unit,Temp", "AE 7.01 pH 25.0 °C ATC");

      var record = Assert.IsType<MeasurementInstrumentData>(Assert.Single(Assert.Single(batches)));
      Assert.Equal("AE", record.EndpointFormat);
      Assert.Equal("7.01", record.Result);
      Assert.Equal("pH", record.ResultUnit);
      Assert.Equal("25.0", record.Temperature);
      Assert.Equal("°C", record.TemperatureUnit);
      Assert.Equal("ATC", record.TemperatureCaptureMode);
      Assert.Equal(MeasurementModes.Ph, record.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, record.MeasurementType);
    }

    [Fact]
    public void ConductivityCalibrationWithANumericStandardIsSaved()
    {
      // Each labelled line gives value and unit, so "standard 1413 µS/cm" yields Standard "1413"
      // and StandardUnit "µS/cm".
      var batches = Printout.Parse(
        "FiveEasy Plus Conductivity",
        "standard 1413 µS/cm",
        "Temperature 25.0 °C",
        "Cell const. 0.570 /cm",
        "ATC/MTC ATC");

      var record = Assert.IsType<CalibrationInstrumentData>(Assert.Single(Assert.Single(batches)));
      Assert.Equal("1413", record.Standard);
      Assert.Equal("µS/cm", record.StandardUnit);
      Assert.Equal("25.0", record.Temperature);
      Assert.Equal("0.570", record.ConductivityConstant);
      Assert.Equal("ATC", record.TemperatureCaptureMode);
      Assert.Equal(MeasurementModes.Conductivity, record.MeasurementMode);
      Assert.Equal(MeasurementTypes.Calibration, record.MeasurementType);
    }
  }
}

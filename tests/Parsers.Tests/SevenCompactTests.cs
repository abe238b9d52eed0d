/*
 * Checks SevenCompact and SevenCompactDuo printouts. The cases are an mV measurement with a
 * 12-hour time and trailing status lines, and a conductivity calibration whose standard line has
 * no label. There is also a Duo pH calibration with a decimal-comma slope, and Duo conductivity
 * interval rows saved with the measurement that follows them.
 */
namespace EasyDirect.Tests.Parsers
{
  using System;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class SevenCompactTests
  {
    [Fact]
    public void MvMeasurementWithManualEndpointAndLimitStatus()
    {
      // mV measurement block with no "Last cal.:" lines. A blank line separates the limit status
      // and calibration reminder from the block.
      var measurement = Assert.IsType<MeasurementInstrumentData>(Assert.Single(Assert.Single(Printout.Parse(
        "SevenCompact pH/Ion S220",
        "GLP",
        "05-Jan-2024",
        "10:30 PM",
        "Sample 2",
        "-45.6 mV",
        "25.0 °C MTC",
        "Manual EP",
        "InLab Redox",
        "B555",
        "SevenCompact S220",
        "B666",
        "User 2",
        string.Empty,
        "outside limits",
        "Cal. due in 3 days"))));

      // "10:30 PM" is read as a 12-hour time, giving 22:30.
      Assert.Equal(new DateTime(2024, 1, 5, 22, 30, 0), measurement.MeasurementDateTime);
      Assert.Equal("-45.6", measurement.Result);
      Assert.Equal("mV", measurement.ResultUnit);
      // With the result in mV, the same value also lands in ResultInmV.
      Assert.Equal("-45.6", measurement.ResultInmV);
      Assert.Equal("MTC", measurement.TemperatureCaptureMode);
      Assert.Equal("Manual", measurement.EndpointFormat);
      // "Manual EP" has no criteria word, so EndpointCriteria is empty rather than null.
      Assert.Equal(string.Empty, measurement.EndpointCriteria);
      // With no "Last cal.:" line, LastCalibration stays null.
      Assert.Null(measurement.LastCalibration);
      Assert.Equal("SevenCompact S220", measurement.InstrumentIdentifier);
      // The two lines after the blank become LimitStatus and CalibrationRemainder.
      Assert.Equal("outside limits", measurement.LimitStatus);
      Assert.Equal("Cal. due in 3 days", measurement.CalibrationRemainder);
      Assert.Equal(MeasurementModes.Ph, measurement.MeasurementMode);
    }

    [Fact]
    public void ConductivityCalibrationWithAStandard()
    {
      // Conductivity calibration whose standard is an unlabelled "12.88 mS/cm" line, followed by
      // "CC:" for the cell constant.
      var calibration = Assert.IsType<CalibrationInstrumentData>(Assert.Single(Assert.Single(Printout.Parse(
        "SevenCompact Conductivity S230",
        "05-Jan-2024",
        "10:30",
        "InLab 731",
        "B777",
        "SevenCompact S230",
        "B888",
        "12.88 mS/cm",
        "CC: 0.570 /cm",
        "Auto EP Strict",
        "25.0 °C ATC",
        "User 1"))));

      // The unlabelled line still splits into Standard and StandardUnit.
      Assert.Equal("12.88", calibration.Standard);
      Assert.Equal("mS/cm", calibration.StandardUnit);
      Assert.Equal("0.570", calibration.ConductivityConstant);
      Assert.Equal("Auto", calibration.EndpointFormat);
      Assert.Equal("25.0", calibration.Temperature);
      Assert.Equal("User 1", calibration.UserId);
      Assert.Equal(MeasurementModes.Conductivity, calibration.MeasurementMode);
      Assert.Equal(MeasurementTypes.Calibration, calibration.MeasurementType);
    }

    [Fact]
    public void DuoPhCalibrationKeepsADecimalCommaSlope()
    {
      // Duo pH calibration in the same layout as the Seven2Go one, except that the slope lines use
      // a decimal comma.
      var batch = Assert.Single(Printout.Parse(
        "SevenCompactDuo S213",
        "05-Jan-2024",
        "10:30",
        "InLab Expert Pro",
        "B123456789",
        "SevenCompact Duo S213",
        "B987654321",
        "B1: 4.01 pH",
        "mV1: 165.2 mV",
        "Temp.1: 25.0 °C ATC",
        "B2: 7.00 pH",
        "mV2: -3.5 mV",
        "Temp.2: 24.9 °C ATC",
        "Slope: 98,5 %",
        "Slope[%]: 98,5 %",
        "Offset: -3.5 mV",
        "Linear",
        "Auto EP Strict",
        "User 1"));

      var calibration = Assert.IsType<CalibrationInstrumentData>(batch.Last());
      Assert.Equal("4.01; 7.00", calibration.BufferStandardValue);
      // The slope is kept as printed, "98,5", with no change to a decimal point.
      Assert.Equal("98,5", calibration.Slope);
    }

    [Fact]
    public void DuoConductivityIntervalRowsAreSavedWithTheirMeasurement()
    {
      // The model line "SevenCompactDuo S213" names no mode, but the records below come back as
      // Conductivity. Two interval lines precede the GLP block, and a blank line, a reminder and
      // "-" close it.
      var batch = Assert.Single(Printout.Parse(
        "SevenCompactDuo S213",
        "1410 µS/cm 25.0 °C ATC",
        "1412 µS/cm 25.1 °C ATC",
        "GLP",
        "05-Jan-2024",
        "10:30",
        "Sample 3",
        "1413 µS/cm",
        "0.708 kΩ·cm",
        "25.0 °C ATC",
        "Ref.Temp.: 25.0 °C",
        "2.00 %/°C Linear",
        "Auto EP Strict",
        "InLab 731",
        "B111",
        "Last cal.: 04-Jan-2024",
        "09:15",
        "SevenCompact Duo S213",
        "B222",
        "User 1",
        string.Empty,
        "Cal. due in 3 days",
        "-"));

      // The two interval rows and then the measurement share one batch.
      Assert.Equal(3, batch.Length);
      var rows = batch.Take(2).Cast<MeasurementInstrumentData>().ToArray();
      var measurement = Assert.IsType<MeasurementInstrumentData>(batch[2]);
      Assert.Equal(new[] { "1410", "1412" }, rows.Select(r => r.Result));
      Assert.All(rows, r => Assert.Equal("µS/cm", r.ResultUnit));
      Assert.All(rows, r => Assert.Equal(measurement.InstrumentDataId, r.ChildInstrumentDataId));
      Assert.Equal("1413", measurement.Result);
      Assert.Equal("0.708 kΩ·cm", measurement.Resistivity);
      Assert.Equal("25.0", measurement.ReferenceTemperature);
      // In this printout the reminder is the first line after the blank, with "-" after it; only
      // the reminder is checked.
      Assert.Equal("Cal. due in 3 days", measurement.CalibrationRemainder);
      Assert.All(batch, r => Assert.Equal(MeasurementModes.Conductivity, r.MeasurementMode));
    }
  }
}

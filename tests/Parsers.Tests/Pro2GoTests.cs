/*
 * Checks Pro2Go pH printout parsing. Interval readings printed before a GLP block end up in that
 * block's batch as children. A block with a malformed line yields no record, while the well-formed
 * block after it still does.
 */
namespace EasyDirect.Tests.Parsers
{
  using System;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class Pro2GoTests
  {
    /// <summary>
    /// Fifteen lines in printout order. The date and time lines combine into MeasurementDateTime,
    /// and the "Last cal.:" date joins the time line after it.
    /// </summary>
    private static readonly string[] GlpMeasurement =
    {
      "GLP",
      "05-Jan-2024",
      "10:30",
      "Sample 1",
      "7.01 pH",
      "-12.3 mV",
      "25.0 °C ATC",
      "Auto EP Strict",
      "InLab Expert Pro",
      "B123456789",
      "Last cal.: 04-Jan-2024",
      "09:15",
      "Pro2Go",
      "B987654321",
      "User 1",
    };

    [Fact]
    public void IntervalReadingsAreSavedWithTheGlpMeasurementThatFollows()
    {
      // Two single-line interval readings come before the GLP block.
      var lines = new[] { "7.00 pH 24.8 °C ATC", "7.02 pH 24.9 °C MTC" }.Concat(GlpMeasurement).ToArray();

      var batch = Assert.Single(Printout.Parse("Pro2Go pH", lines));

      // The interval rows come first and the GLP measurement comes last, all in one batch.
      Assert.Equal(3, batch.Length);
      var measurement = Assert.IsType<MeasurementInstrumentData>(batch[2]);
      Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), measurement.MeasurementDateTime);
      Assert.Equal("Sample 1", measurement.SampleId);
      Assert.Equal("7.01", measurement.Result);
      Assert.Equal("pH", measurement.ResultUnit);
      Assert.Equal("-12.3", measurement.ResultInmV);
      Assert.Equal("mV", measurement.ResultInmVUnit);
      Assert.Equal("25.0", measurement.Temperature);
      // "Auto EP Strict" keeps only "Auto" as the endpoint format here.
      Assert.Equal("Auto", measurement.EndpointFormat);
      Assert.Equal("InLab Expert Pro", measurement.SensorId);
      Assert.Equal("B123456789", measurement.SensorSerialNumber);
      // Date and time from two lines are joined with a space into "04-Jan-2024 09:15".
      Assert.Equal("04-Jan-2024 09:15", measurement.LastCalibration);
      Assert.Equal("Pro2Go", measurement.InstrumentIdentifier);
      Assert.Equal("User 1", measurement.UserId);
      Assert.Equal(MeasurementModes.Ph, measurement.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, measurement.MeasurementType);

      var first = Assert.IsType<MeasurementInstrumentData>(batch[0]);
      var second = Assert.IsType<MeasurementInstrumentData>(batch[1]);
      Assert.Equal(new[] { "7.00", "7.02" }, new[] { first.Result, second.Result });
      Assert.Equal("MTC", second.TemperatureCaptureMode);
      // Each interval row points at the GLP measurement through ChildInstrumentDataId.
      Assert.All(new[] { first, second }, row => Assert.Equal(measurement.InstrumentDataId, row.ChildInstrumentDataId));
    }

    [Fact]
    public void AMalformedLineDropsTheRecordUntilTheNextOneStarts()
    {
      var broken = GlpMeasurement.ToArray();
      // Index 6 is the temperature line "25.0 °C ATC", and "deg" is not a unit the parser accepts.
      broken[6] = "25.0 deg ATC";

      var batches = Printout.Parse("Pro2Go pH", broken.Concat(GlpMeasurement).ToArray());

      // The broken block yields nothing, so the single record comes from the second block and
      // reads its temperature.
      var measurement = Assert.IsType<MeasurementInstrumentData>(Assert.Single(Assert.Single(batches)));
      Assert.Equal("25.0", measurement.Temperature);
    }
  }
}

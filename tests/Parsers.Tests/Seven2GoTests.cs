/*
 * Checks Seven2Go pro printouts. A pH calibration yields one child record per buffer followed by a
 * summary record. A conductivity measurement keeps its resistivity and reference temperature, and
 * a dissolved oxygen measurement keeps the barometric pressure fields and comes back in mode Do.
 */
namespace EasyDirect.Tests.Parsers
{
  using System;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  public class Seven2GoTests
  {
    [Fact]
    public void PhCalibrationGivesOneRecordPerBufferThenTheSummary()
    {
      // A calibration printout has no "GLP" line. Buffer n is described by the three lines "Bn:",
      // "mVn:" and "Temp.n:", and the summary lines follow the last buffer.
      var batch = Assert.Single(Printout.Parse(
        "Seven2Go pro pH",
        "05-Jan-2024",
        "10:30",
        "InLab Expert Pro",
        "B123456789",
        "Seven2Go pro",
        "B987654321",
        "B1: 4.01 pH",
        "mV1: 165.2 mV",
        "Temp.1: 25.0 °C ATC",
        "B2: 7.00 pH",
        "mV2: -3.5 mV",
        "Temp.2: 24.9 °C ATC",
        "Slope: 98.5 %",
        "Slope[%]: 98.5 %",
        "Offset: -3.5 mV",
        "Linear",
        "Auto EP Strict",
        "User 1"));

      // Two buffer records and then the summary, all in one batch.
      Assert.Equal(3, batch.Length);
      var buffers = batch.Take(2).Cast<CalibrationInstrumentData>().ToArray();
      var calibration = Assert.IsType<CalibrationInstrumentData>(batch[2]);
      Assert.Equal(new[] { "4.01", "7.00" }, buffers.Select(b => b.BufferStandardValue));
      // The mV reading of each buffer is expected in CellConstanstResultmV.
      Assert.Equal(new[] { "165.2", "-3.5" }, buffers.Select(b => b.CellConstanstResultmV));
      Assert.Equal(new[] { "25.0", "24.9" }, buffers.Select(b => b.Temperature));
      // Every buffer record points at the summary through ChildInstrumentDataId.
      Assert.All(buffers, b => Assert.Equal(calibration.InstrumentDataId, b.ChildInstrumentDataId));
      // The summary lists the buffer values joined by "; ", in printout order.
      Assert.Equal("4.01; 7.00", calibration.BufferStandardValue);
      Assert.Equal("pH", calibration.BufferStandardUnit);
      Assert.Equal("98.5", calibration.Slope);
      Assert.Equal("98.5", calibration.SlopePercentage);
      Assert.Equal("-3.5", calibration.Offset);
      Assert.Equal("Linear", calibration.CalibrationMode);
      // Unlike the measurement tests, the calibration keeps both parts of "Auto EP Strict": "Auto"
      // as format and "Strict" as criteria.
      Assert.Equal("Auto", calibration.EndpointFormat);
      Assert.Equal("Strict", calibration.EndpointCriteria);
      Assert.Equal("InLab Expert Pro", calibration.SensorId);
      Assert.Equal("User 1", calibration.UserId);
      // The two header lines "05-Jan-2024" and "10:30" combine into one DateTime.
      Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), calibration.MeasurementDateTime);
      // Every record in the batch, children included, carries Calibration and Ph.
      Assert.All(batch, r => Assert.Equal(MeasurementTypes.Calibration, r.MeasurementType));
      Assert.All(batch, r => Assert.Equal(MeasurementModes.Ph, r.MeasurementMode));
    }

    [Fact]
    public void ConductivityMeasurementWithReferenceTemperature()
    {
      // Measurement block in which the line after the result holds resistivity, and a labelled
      // reference temperature line follows the measured temperature.
      var measurement = Assert.IsType<MeasurementInstrumentData>(Assert.Single(Assert.Single(Printout.Parse(
        "Seven2Go pro Conductivity",
        "GLP",
        "05-Jan-2024",
        "10:30",
        "Sample 1",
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
        "Seven2Go pro",
        "B222",
        "User 1"))));

      Assert.Equal("1413", measurement.Result);
      Assert.Equal("µS/cm", measurement.ResultUnit);
      // Resistivity is stored as the whole line, unit included, rather than split.
      Assert.Equal("0.708 kΩ·cm", measurement.Resistivity);
      // "Ref.Temp.: 25.0 °C" splits into value and unit, with the label dropped.
      Assert.Equal("25.0", measurement.ReferenceTemperature);
      Assert.Equal("°C", measurement.ReferenceTemperatureUnit);
      Assert.Equal("Auto", measurement.EndpointFormat);
      Assert.Equal("User 1", measurement.UserId);
      Assert.Equal(MeasurementModes.Conductivity, measurement.MeasurementMode);
    }

    [Fact]
    public void DissolvedOxygenMeasurementIsSavedAsDo()
    {
      // Dissolved oxygen block in which a pressure line follows the temperature.
      var measurement = Assert.IsType<MeasurementInstrumentData>(Assert.Single(Assert.Single(Printout.Parse(
        "Seven2Go pro Dissolved Oxygen",
        "GLP",
        "05-Jan-2024",
        "10:30",
        "Sample 1",
        "8.12 mg/L",
        "25.0 °C ATC",
        "1013 mbar (on)",
        "Auto EP Strict",
        "InLab OptiOx",
        "B333",
        "Last cal.: 04-Jan-2024",
        "09:15",
        "Seven2Go pro",
        "B444",
        "User 1"))));

      Assert.Equal("8.12", measurement.Result);
      Assert.Equal("mg/L", measurement.ResultUnit);
      // "1013 mbar (on)" splits into pressure, unit and the flag inside the parentheses.
      Assert.Equal("1013", measurement.BarometricPressure);
      Assert.Equal("mbar", measurement.BarometricUnit);
      Assert.Equal("on", measurement.BarometricCompensation);
      Assert.Equal(MeasurementModes.Do, measurement.MeasurementMode);
      Assert.Equal(MeasurementTypes.Measurement, measurement.MeasurementType);
    }
  }
}

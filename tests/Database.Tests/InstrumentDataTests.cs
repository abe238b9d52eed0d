/*
 * Exercises PhInstrumentDataDao on the shared test database. It stores every record subtype,
 * fetches by instrument, measurement type and mode with optional filters, and deletes by id list
 * or by instrument. xunit builds a new instance for each test, and each instance has a new
 * instrument id, so one test's rows don't match another test's fetches.
 */
namespace EasyDirect.Tests.Database
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.Framework.PH.Database;
  using EasyDirect.Framework.PH.Filters;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  /// <summary>
  /// The measurement store (025 PhInstrumentDataDao) as the service builds it, on the migrated database.
  /// </summary>
  [Collection("Database")]
  public class InstrumentDataTests
  {
    /// <summary>
    /// This is a fixed afternoon reference time, 14:30. The date filter test places rows around it:
    /// the day before, 08:00 the same day, at 14:30, and two days later.
    /// </summary>
    private static readonly DateTime Day = new DateTime(2024, 3, 5, 14, 30, 0);

    private readonly PhInstrumentDataDao dao = new PhInstrumentDataDao();
    private readonly Guid instrumentId = Guid.NewGuid();

    /// <summary>
    /// Creates a record of subtype T for this instance's instrument with a new id. The measurement
    /// and PC times are both set to time.
    /// </summary>
    private T Row<T>(MeasurementTypes type, MeasurementModes mode, DateTime time) where T : PhBaseInstrumentData, new()
    {
      return new T { InstrumentDataId = Guid.NewGuid(), InstrumentId = instrumentId, MeasurementType = type, MeasurementMode = mode, MeasurementDateTime = time, PcDateTime = time };
    }

    [Fact]
    public void EveryKindOfRecordIsStoredAndFetchedByTypeAndMode()
    {
      var measurement = Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.Ph, Day);
      measurement.Result = "7.01";
      var calibration = Row<CalibrationInstrumentData>(MeasurementTypes.Calibration, MeasurementModes.Ph, Day);
      calibration.Slope = "98.7";
      var verification = Row<VerificationInstrumentData>(MeasurementTypes.Verification, MeasurementModes.Ph, Day);
      verification.VerificationResult = "Passed";
      var multiMeasurement = Row<MultiMethodMeasurementData>(MeasurementTypes.Measurement, MeasurementModes.Conductivity, Day);
      multiMeasurement.Calculation10 = "12.5";
      multiMeasurement.ThresholdFlag = true;
      var multiCalibration = Row<MultiMethodCalibrationData>(MeasurementTypes.Calibration, MeasurementModes.Conductivity, Day);
      multiCalibration.Drift = "0.2";

      // Five subtypes go in one call, and an empty result means all were accepted. Each fetch
      // below asks for one type and mode pair, so Single checks that the pair maps back to exactly
      // one row of the right subtype with its own field intact.
      Assert.Empty(dao.AddInstrumentData(new PhBaseInstrumentData[] { measurement, calibration, verification, multiMeasurement, multiCalibration }));

      Assert.Equal("7.01", Assert.IsType<MeasurementInstrumentData>(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph).Single()).Result);
      Assert.Equal("98.7", Assert.IsType<CalibrationInstrumentData>(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Calibration, MeasurementModes.Ph).Single()).Slope);
      Assert.Equal("Passed", Assert.IsType<VerificationInstrumentData>(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Verification, MeasurementModes.Ph).Single()).VerificationResult);
      var storedMulti = Assert.IsType<MultiMethodMeasurementData>(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Conductivity).Single());
      Assert.Equal("12.5", storedMulti.Calculation10);
      Assert.True(storedMulti.ThresholdFlag);
      Assert.Equal("0.2", Assert.IsType<MultiMethodCalibrationData>(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Calibration, MeasurementModes.Conductivity).Single()).Drift);
      Assert.True(dao.DoesDataExist(measurement));
    }

    [Fact]
    public void DateFilterKeepsWholeDaysUnlessTimeIsAllowed()
    {
      // Four rows: the day before, 08:00 the same day, the reference time, and two days later.
      dao.AddInstrumentData(new PhBaseInstrumentData[]
      {
        Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.Ph, Day.AddDays(-1)),
        Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.Ph, Day.Date.AddHours(8)),
        Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.Ph, Day),
        Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.Ph, Day.AddDays(2)),
      });

      // Without AllowTime the filter compares dates only, so from and to both at the reference
      // time cover that whole day. That keeps the 08:00 and 14:30 rows, a count of 2.
      var wholeDay = new BetweenDateTimeFilterParameter { FieldName = nameof(PhBaseInstrumentData.MeasurementDateTime), FromDateTime = Day, ToDateTime = Day };
      Assert.Equal(2, dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph, new[] { wholeDay }).Count());

      // With AllowTime the range is exact. From 14:29 to three days later keeps 14:30 and the row
      // two days later, but drops 08:00 the same day and the day before.
      var withTime = new BetweenDateTimeFilterParameter { FieldName = nameof(PhBaseInstrumentData.MeasurementDateTime), FromDateTime = Day.AddMinutes(-1), ToDateTime = Day.AddDays(3), AllowTime = true };
      var found = dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph, new[] { withTime }).Select(d => d.MeasurementDateTime).OrderBy(t => t);
      Assert.Equal(new[] { Day, Day.AddDays(2) }, found);

      // An empty filter list applies no filter, so all four rows come back.
      Assert.Equal(4, dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph, new BaseFilterParameter[0]).Count());
    }

    [Fact]
    public void EmptyInstrumentIdFetchesEveryInstrument()
    {
      var first = Row<MeasurementInstrumentData>(MeasurementTypes.IntervalMeasurement, MeasurementModes.Redox, Day);
      var second = Row<MeasurementInstrumentData>(MeasurementTypes.IntervalMeasurement, MeasurementModes.Redox, Day);
      // The second row belongs to another instrument.
      second.InstrumentId = Guid.NewGuid();
      dao.AddInstrumentData(new PhBaseInstrumentData[] { first, second });

      var modeFilter = new EnumFilterParameter { FieldName = nameof(PhBaseInstrumentData.MeasurementMode), EnumType = typeof(MeasurementModes), EnumValue = MeasurementModes.Redox };
      // Guid.Empty as the instrument id fetches rows of every instrument, so both ids are found.
      // The enum filter asks for the same Redox mode as the mode argument.
      var all = dao.FetchInstrumentData(Guid.Empty, MeasurementTypes.IntervalMeasurement, MeasurementModes.Redox, new[] { modeFilter }).Select(d => d.InstrumentDataId).ToList();

      Assert.Contains(first.InstrumentDataId, all);
      Assert.Contains(second.InstrumentDataId, all);
    }

    [Fact]
    public void DeletingMoreThanOnePageOfIdsReachesTheLastPage()
    {
      var first = Row<CalibrationInstrumentData>(MeasurementTypes.Calibration, MeasurementModes.Do, Day);
      var last = Row<CalibrationInstrumentData>(MeasurementTypes.Calibration, MeasurementModes.Do, Day.AddHours(1));
      dao.AddInstrumentData(new[] { first, last });

      // 1002 ids: the DAO deletes in pages of 1000, so the last record is only in the second page.
      var ids = new[] { first.InstrumentDataId }.Concat(Enumerable.Range(0, 1000).Select(i => Guid.NewGuid())).Concat(new[] { last.InstrumentDataId });
      // The random ids match no row. The final fetch can only be empty if both the first real id
      // and the last one were deleted.
      dao.DeleteInstrumentData(ids);

      Assert.Empty(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Calibration, MeasurementModes.Do));
    }

    [Fact]
    public void DeletingAnInstrumentsDataRemovesEveryTable()
    {
      dao.AddInstrumentData(new PhBaseInstrumentData[]
      {
        Row<MeasurementInstrumentData>(MeasurementTypes.Measurement, MeasurementModes.PhIon, Day),
        Row<MultiMethodCalibrationData>(MeasurementTypes.Calibration, MeasurementModes.PhIon, Day),
      });

      // Deleting by instrument must remove both the measurement row and the multi-method
      // calibration row. The two fetches check this by their type and mode pairs.
      dao.DeleteInstrumentData(instrumentId);

      Assert.Empty(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.PhIon));
      Assert.Empty(dao.FetchInstrumentData(instrumentId, MeasurementTypes.Calibration, MeasurementModes.PhIon));
    }
  }
}

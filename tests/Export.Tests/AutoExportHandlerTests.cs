/*
 * Tests AutoExportHandler with an in-memory Store for the measurement data and auto-export tables,
 * and a Sessions list holding one serial pH instrument. The constructor creates a temp folder with
 * an export subfolder and points Public at it. It saves an enabled Immediate configuration that
 * writes semicolon CSV files with the prefix auto, and tests may change that configuration before
 * triggering an export. Each status change sets an AutoResetEvent, which the tests wait on for up
 * to 20 seconds before reading files and the stored status. Dispose disposes the handler and
 * deletes the temp folder.
 */
namespace EasyDirect.Tests.Export
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Text;
  using System.Threading;
  using EasyDirect.Common.Enums;
  using EasyDirect.Framework.Communication.HardwareLink;
  using EasyDirect.Framework.Core;
  using EasyDirect.Framework.Core.EventArguments;
  using EasyDirect.Framework.Core.Interfaces;
  using EasyDirect.Framework.PH.Database;
  using EasyDirect.Framework.PH.Export;
  using EasyDirect.Framework.PH.Filters;
  using EasyDirect.Framework.PH.Helpers;
  using EasyDirect.Framework.PH.Instruments;
  using EasyDirect.PH.BusinessObjects;
  using EasyDirect.PH.Export.ExportHandler;
  using EasyDirect.PH.Export.Utility;
  using EasyDirect.PH.ServiceContracts.DataContracts;
  using Xunit;

  /// <summary>
  /// Auto export (025 AutoExportHandler over 023): what the service writes to the auto export folder when
  /// data arrives and on its schedule, and the status it saves and reports. The database and the session
  /// container are played by the fakes below; instrument types come from the real PhInstrumentFactory.
  /// Not run beside ExportHandlerTests: the logger makes its folder below Public on its first use, and
  /// that may be the folder Dispose deletes.
  /// </summary>
  [Collection("Export")]
  public class AutoExportHandlerTests : IDisposable
  {
    /// <summary>
    /// This folder is unique per test instance, and Dispose deletes it recursively.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "ed-autoexport-" + Guid.NewGuid().ToString("N"));
    private readonly Store store = new Store();
    private readonly Sessions sessions = new Sessions();
    private readonly AutoExportHandler handler;
    /// <summary>
    /// An AutoResetEvent clears itself after a successful wait, so each WaitOne needs its own
    /// status change.
    /// </summary>
    private readonly AutoResetEvent statusChanged = new AutoResetEvent(false);
    private readonly Guid instrumentId = Guid.NewGuid();

    public AutoExportHandlerTests()
    {
      Directory.CreateDirectory(Path.Combine(folder, "export"));
      // Public points into the temp folder so that anything written below Public lands inside what
      // Dispose deletes.
      Environment.SetEnvironmentVariable("Public", folder);
      sessions.Instruments.Add(new InstrumentConfiguration
      {
        InstrumentId = instrumentId,
        TypeOfInstrument = InstrumentType.InstrumentpH,
        ConnectionSettings = new SerialPortSettings { ComPort = "COM1" },
        Details = new InstrumentDetails { InstrumentId = instrumentId, InstrumentType = "SevenCompact S220", SerialNumber = "B999", InstrumentFriendlyName = "Bench" },
      });
      // Store returns this same object for every instrument id, so a test's later changes reach
      // the handler. StartTime lies three hours in the past.
      store.Config = new AutoExportConfiguration
      {
        IsAutoExportEnabled = true,
        AutoExportScheduleMode = AutoScheduleModes.Immediate,
        ExportDuration = 1,
        StartTime = DateTime.Now.AddHours(-3),
        ExportFileFormat = ExportType.Csv,
        DelimiterType = DelimiterTypes.SemiColon,
        AutoExportPrefix = "auto",
        ExportPath = Path.Combine(folder, "export"),
      };
      // The factory gets its own real PhInstrumentDataDao. The handler gets the in-memory Store as
      // both of its DAOs.
      var factory = new PhInstrumentFactory(new HardwareLinkFactory(), new PhInstrumentDataDao());
      handler = new AutoExportHandler(store, store, new ExportHandler(), sessions, factory);
      handler.AutoExportStatusChanged += (sender, args) => statusChanged.Set();
    }

    public void Dispose()
    {
      // The handler is disposed first, then the temp folder with everything written below it.
      handler.Dispose();
      Directory.Delete(folder, true);
    }

    [Fact]
    public void ReceivedDataIsExportedAtOnceInImmediateMode()
    {
      // In Immediate mode the received reading is exported without waiting for the timer.
      handler.AutoExportReceivedData(new BaseInstrumentDataDto[] { Reading("4.01") });

      Assert.True(statusChanged.WaitOne(TimeSpan.FromSeconds(20)));
      string file = Directory.GetFiles(store.Config.ExportPath).Single();
      // The file name is the prefix, friendly name, mode and type, then any text and the .csv
      // extension.
      Assert.Matches(@"^auto_Bench_pH_Measurement_.*\.csv$", Path.GetFileName(file));
      // The file is read as UTF-16 and split on the configured semicolon. The header row starts
      // with an empty column, so Result is the fourth field, at index 3.
      string[] lines = File.ReadAllLines(file, Encoding.Unicode);
      Assert.StartsWith(";Date/Time;Sample ID;Result;", lines[0]);
      Assert.Equal("4.01", lines[1].Split(';')[3]);
      // The status is saved under the instrument id with the friendly name, and a successful
      // export sets LastExportedTime on the configuration.
      AutoExportStatusData status = store.Status[instrumentId];
      Assert.Equal(AutoExportStatus.Success, status.AutoExportStatus);
      Assert.Equal("Bench", status.InstrumentName);
      Assert.NotNull(store.Config.LastExportedTime);
    }

    [Fact]
    public void AnUnwritableExportFolderIsReportedAsFailed()
    {
      // A plain file sits where a parent folder would be, so the export folder below it cannot be
      // created or written.
      string notAFolder = Path.Combine(folder, "plain-file");
      File.WriteAllText(notAFolder, "x");
      store.Config.ExportPath = Path.Combine(notAFolder, "export");

      handler.AutoExportReceivedData(new BaseInstrumentDataDto[] { Reading("4.01") });

      Assert.True(statusChanged.WaitOne(TimeSpan.FromSeconds(20)));
      Assert.Equal(AutoExportStatus.Failed, store.Status[instrumentId].AutoExportStatus);
      // After the failed export, LastExportedTime is still null, as the constructor never set it.
      Assert.Null(store.Config.LastExportedTime);
    }

    [Fact]
    public void ThePeriodicScheduleExportsStoredDataOfEveryModeAndType()
    {
      // With Hourly mode the export is expected from the timer, which reads Store.Data rather than
      // received readings. Excel format gives an .xlsx file.
      store.Config.AutoExportScheduleMode = AutoScheduleModes.Hourly;
      store.Config.ExportFileFormat = ExportType.Excel;
      // Two stored rows in different mode and type pairs, one and two hours old, both after the
      // StartTime three hours back.
      store.Data.Add(new MeasurementInstrumentData { InstrumentDataId = Guid.NewGuid(), InstrumentId = instrumentId, MeasurementMode = MeasurementModes.Conductivity, MeasurementType = MeasurementTypes.Measurement, MeasurementDateTime = DateTime.Now.AddHours(-1), Result = "1413" });
      store.Data.Add(new CalibrationInstrumentData { InstrumentDataId = Guid.NewGuid(), InstrumentId = instrumentId, MeasurementMode = MeasurementModes.PhIon, MeasurementType = MeasurementTypes.Calibration, MeasurementDateTime = DateTime.Now.AddHours(-2), Slope = "97.0" });

      // The timer polls every 30 s; a shorter interval lets the same timer run the export here.
      var timer = (System.Timers.Timer)typeof(AutoExportHandler).GetField("periodicExportTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handler);
      // With a 50 ms interval, the first tick follows almost at once after StartExportTimer.
      timer.Interval = 50;
      handler.StartExportTimer();

      Assert.True(statusChanged.WaitOne(TimeSpan.FromSeconds(20)));
      // The timer is stopped before the folder is read, so no further tick starts another export
      // during the asserts.
      handler.StopExportTimer();
      string file = Directory.GetFiles(store.Config.ExportPath).Single();
      // A periodic file is named with the prefix, friendly name and serial number instead of mode
      // and type.
      Assert.Matches(@"^auto_Bench_B999_.*\.xlsx$", Path.GetFileName(file));
      Assert.Equal(AutoExportStatus.Success, store.Status[instrumentId].AutoExportStatus);
      // Fetched lists every mode and type pair the handler asked for. Both stored pairs must be
      // among them.
      Assert.Contains((MeasurementModes.Conductivity, MeasurementTypes.Measurement), store.Fetched);
      Assert.Contains((MeasurementModes.PhIon, MeasurementTypes.Calibration), store.Fetched);
    }

    [Fact]
    public void EveryModelTheFactoryKnowsHasScheduledPairsTheExportHasColumnsFor()
    {
      var factory = new PhInstrumentFactory(new HardwareLinkFactory(), new PhInstrumentDataDao());
      var headers = new ExportHeaderDataUtility();
      // These are model names the factory resolves to a pH instrument type.
      string[] models = { "FiveEasy Plus FP20", "Seven2Go pro S8", "SevenCompact S220", "SevenCompactDuo S213", "SevenExcellence S400", "Pro2Go", "SevenDirect SD20" };

      foreach (string model in models)
      {
        var instrumentType = (PhInstrumentType)factory.GetInstrumentType(model);
        // Every type must include pH measurement and pH calibration. Each of its pairs must have a
        // non-empty header map, so a scheduled export has columns for every pair it fetches.
        List<(MeasurementModes, MeasurementTypes)> pairs = MappingHelper.InstrumentTypeMeasurementMap[instrumentType];
        Assert.Contains((MeasurementModes.Ph, MeasurementTypes.Measurement), pairs);
        Assert.Contains((MeasurementModes.Ph, MeasurementTypes.Calibration), pairs);
        foreach ((MeasurementModes mode, MeasurementTypes type) in pairs)
        {
          Assert.NotEmpty(headers.GetHeaderFieldMap(instrumentType, type, mode));
        }
      }
    }

    /// <summary>
    /// Builds a pH measurement reading for this instance's instrument, taken now, with only the
    /// result text set.
    /// </summary>
    private MeasurementInstrumentDataDto Reading(string result)
    {
      return new MeasurementInstrumentDataDto
      {
        InstrumentDataId = Guid.NewGuid(),
        InstrumentId = instrumentId,
        MeasurementMode = MeasurementModes.Ph,
        MeasurementType = MeasurementTypes.Measurement,
        MeasurementDateTime = DateTime.Now,
        Result = result,
      };
    }

    /// <summary>
    /// The pH data and auto export tables, in memory.
    /// </summary>
    private class Store : IPhInstrumentDataDao, IAutoExportDao
    {
      /// <summary>
      /// These are the rows the periodic export reads through FetchInstrumentData.
      /// </summary>
      public readonly List<PhBaseInstrumentData> Data = new List<PhBaseInstrumentData>();
      /// <summary>
      /// Records each mode and type pair requested, in call order, for the periodic test's checks.
      /// </summary>
      public readonly List<(MeasurementModes, MeasurementTypes)> Fetched = new List<(MeasurementModes, MeasurementTypes)>();
      public readonly Dictionary<Guid, AutoExportStatusData> Status = new Dictionary<Guid, AutoExportStatusData>();
      public AutoExportConfiguration Config;

      public IEnumerable<PhBaseInstrumentData> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode, IEnumerable<BaseFilterParameter> filterParameters)
      {
        Fetched.Add((measurementMode, measurementType));
        // Single requires exactly one date range filter among the parameters, so a fetch without
        // one, or with two, throws. Rows match by instrument, type, mode and an inclusive from-to
        // range on MeasurementDateTime.
        var between = filterParameters.OfType<BetweenDateTimeFilterParameter>().Single();
        return Data.Where(d => d.InstrumentId == instrumentId && d.MeasurementType == measurementType && d.MeasurementMode == measurementMode
          && d.MeasurementDateTime >= between.FromDateTime && d.MeasurementDateTime <= between.ToDateTime).ToList();
      }

      /// <summary>
      /// The instrument id is ignored, so every instrument gets the one shared Config.
      /// </summary>
      public AutoExportConfiguration GetAutoExportConfiguration(Guid instrumentId) => Config;

      public void SaveAutoExportConfiguration(AutoExportConfiguration autoExportConfiguration) => Config = autoExportConfiguration;

      public AutoExportStatusData GetAutoExportStatusData(Guid instrumentId) => Status.TryGetValue(instrumentId, out var status) ? status : null;

      public IEnumerable<AutoExportStatusData> GetAllAutoExportStatus() => Status.Values;

      /// <summary>
      /// Saving replaces any status stored under the same instrument id.
      /// </summary>
      public void SaveAutoExportStatusData(AutoExportStatusData autoExportStatusData) => Status[autoExportStatusData.InstrumentId] = autoExportStatusData;

      public void RemoveAutoExportStatusData(Guid instrumentId) => Status.Remove(instrumentId);

      /// <summary>
      /// Periodic export is on only when auto export is enabled and the mode is not Immediate.
      /// </summary>
      public bool CheckIfPeriodicAutoExportIsOn() => Config.IsAutoExportEnabled && Config.AutoExportScheduleMode != AutoScheduleModes.Immediate;

      public void Dispose()
      {
      }
    }

    /// <summary>
    /// The session container's instrument list; the auto export reads nothing else of it.
    /// </summary>
    private class Sessions : IInstrumentSessionContainer
    {
      /// <summary>
      /// These are the instruments the handler can look up, filled by the test constructor.
      /// </summary>
      public readonly List<InstrumentConfiguration> Instruments = new List<InstrumentConfiguration>();

      public event EventHandler<ConnectionChangedEventArgs> InstrumentConnectionChanged;

      public event EventHandler<ParsingCompletedEventArgs> DataArrived;

      /// <summary>
      /// Only instruments of the given type are returned. GetInstrumentConfiguration builds on
      /// this, so an id looked up under another type gives null.
      /// </summary>
      public IEnumerable<InstrumentConfiguration> GetAllInstruments(InstrumentType instrumentType) => Instruments.Where(i => i.TypeOfInstrument == instrumentType);

      public InstrumentConfiguration GetInstrumentConfiguration(InstrumentType instrumentType, Guid instrumentId) => GetAllInstruments(instrumentType).FirstOrDefault(i => i.InstrumentId == instrumentId);

      /// <summary>
      /// This and the members below throw NotSupportedException, so any call to them from the
      /// handler shows up as a test failure.
      /// </summary>
      public Guid GetApplicationId(InstrumentType instrumentType) => throw new NotSupportedException();

      public IEnumerable<InstrumentConfiguration> GetAllInstrumentsFromDatabase(InstrumentType instrumentType) => throw new NotSupportedException();

      public void ReinitializeInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase) => throw new NotSupportedException();

      public void AddInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase) => throw new NotSupportedException();

      public void UpdateInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration) => throw new NotSupportedException();

      public void DeleteInstrument(InstrumentType instrumentType, Guid instrumentId) => throw new NotSupportedException();

      public void DeleteInstrumentAndData(InstrumentType instrumentType, Guid instrumentId) => throw new NotSupportedException();

      public void ConnectInstrument(InstrumentType instrumentType, Guid instrumentId) => throw new NotSupportedException();

      public void DisconnectInstrument(InstrumentType instrumentType, Guid instrumentId) => throw new NotSupportedException();

      public bool SyncDateTimeOfInstrument(InstrumentType instrumentType, Guid instrumentId) => throw new NotSupportedException();

      public bool IsInstrumentAlreadyConfigured(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration) => throw new NotSupportedException();

      public bool CanAddNewInstrument(InstrumentType instrumentType) => throw new NotSupportedException();

      public void CheckInstrumentDetailsAndConnectInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration) => throw new NotSupportedException();

      public void Dispose()
      {
      }
    }
  }
}

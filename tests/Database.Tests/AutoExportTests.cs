/*
 * Exercises AutoExportDao on the shared test database of the Database collection, which
 * FreshDatabase sets up once and does not clear between tests. It covers saving, updating and the
 * default fallback of auto-export configurations, and the save, list and remove cycle of
 * per-instrument export status. Each test uses new instrument ids so rows from other tests don't
 * interfere.
 */
namespace EasyDirect.Tests.Database
{
  using System;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.Framework.PH.Database;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  /// <summary>
  /// The auto-export settings and status (025 AutoExportDao) as the service builds it, on the migrated database.
  /// </summary>
  [Collection("Database")]
  public class AutoExportTests
  {
    private readonly IAutoExportDao dao = new AutoExportDao();

    /// <summary>
    /// Builds an enabled hourly configuration in which only the instrument id and the export path
    /// vary between calls.
    /// </summary>
    private static AutoExportConfiguration Configuration(Guid instrumentId, string path)
    {
      return new AutoExportConfiguration
      {
        InstrumentId = instrumentId,
        IsAutoExportEnabled = true,
        AutoExportScheduleMode = AutoScheduleModes.Hourly,
        ExportDuration = 2,
        StartTime = new DateTime(2024, 3, 5, 6, 0, 0),
        ExportFileFormat = ExportType.Excel,
        DelimiterType = DelimiterTypes.Comma,
        AutoExportPrefix = "ph",
        ExportPath = path
      };
    }

    [Fact]
    public void ConfigurationIsSavedUpdatedInPlaceAndDefaultsToTheEmptyInstrument()
    {
      var instrumentId = Guid.NewGuid();
      // The configuration for the empty Guid is the default. GetAutoExportConfiguration returns it
      // for an instrument without its own row, as the last assertion checks with a new id.
      dao.SaveAutoExportConfiguration(Configuration(Guid.Empty, "/data/default"));
      dao.SaveAutoExportConfiguration(Configuration(instrumentId, "/data/first"));

      var stored = dao.GetAutoExportConfiguration(instrumentId);
      Assert.Equal("/data/first", stored.ExportPath);
      Assert.Equal(DelimiterTypes.Comma, stored.DelimiterType);
      Assert.Equal(ExportType.Excel, stored.ExportFileFormat);
      // Enabled auto export in Hourly mode counts as periodic export being on.
      Assert.True(dao.CheckIfPeriodicAutoExportIsOn());

      stored.ExportPath = "/data/second";
      stored.LastExportedTime = new DateTime(2024, 3, 5, 8, 0, 0);
      // Saving the fetched object again must update its row and keep AutoExportId, not insert a
      // second row.
      dao.SaveAutoExportConfiguration(stored);

      var updated = dao.GetAutoExportConfiguration(instrumentId);
      Assert.Equal(stored.AutoExportId, updated.AutoExportId);
      Assert.Equal("/data/second", updated.ExportPath);
      Assert.Equal(stored.LastExportedTime, updated.LastExportedTime);
      Assert.Equal("/data/default", dao.GetAutoExportConfiguration(Guid.NewGuid()).ExportPath);
    }

    [Fact]
    public void StatusIsSavedUpdatedListedAndRemoved()
    {
      var instrumentId = Guid.NewGuid();
      dao.SaveAutoExportStatusData(new AutoExportStatusData { InstrumentId = instrumentId, AutoExportStatus = AutoExportStatus.YetToRun, InstrumentName = "SevenDirect" });

      var status = dao.GetAutoExportStatusData(instrumentId);
      Assert.Equal(AutoExportStatus.YetToRun, status.AutoExportStatus);

      status.AutoExportStatus = AutoExportStatus.Failed;
      status.LastStatusUpdatedTime = new DateTime(2024, 3, 5, 9, 0, 0);
      dao.SaveAutoExportStatusData(status);

      // Filtering by this test's id leaves out rows of other tests. Single then shows the second
      // save updated the row rather than adding one.
      var listed = dao.GetAllAutoExportStatus().Where(s => s.InstrumentId == instrumentId).ToList();
      Assert.Single(listed);
      Assert.Equal(AutoExportStatus.Failed, listed[0].AutoExportStatus);
      Assert.Equal(status.LastStatusUpdatedTime, listed[0].LastStatusUpdatedTime);

      dao.RemoveAutoExportStatusData(instrumentId);
      // After removal, the DAO returns null for the id.
      Assert.Null(dao.GetAutoExportStatusData(instrumentId));
    }
  }
}

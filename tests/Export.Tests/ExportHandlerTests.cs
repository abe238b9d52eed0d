/*
 * Checks that ExportHandler writes instrument records to CSV files and Excel workbooks, and that
 * ExportFileNameGenerator builds the expected file names. Each test builds a dictionary keyed by
 * (mode, type), fills it with records that Stamp gives a fixed time, and calls Export with
 * settings that point at a per-test temporary folder. It then reads the output back. CSV files go
 * through ReadCsv. Workbooks are opened as zip packages, and each sheet's XML part is found
 * through the workbook relationships. The "Export" collection keeps these tests from running in
 * parallel with other tests in that collection.
 */
namespace EasyDirect.Tests.Export
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.IO.Compression;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Xml.Linq;
  using EasyDirect.Common.Configuration;
  using EasyDirect.Common.Enums;
  using EasyDirect.Common.Exceptions;
  using EasyDirect.PH.Export.Data;
  using EasyDirect.PH.Export.ExportHandler;
  using EasyDirect.PH.Export.Utility;
  using EasyDirect.PH.ServiceContracts.DataContracts;
  using Xunit;

  /// <summary>
  /// Manual and auto export (023): records of each kind written through ExportHandler to CSV and to an
  /// Excel workbook, read back from the files.
  /// </summary>
  [Collection("Export")]
  public class ExportHandlerTests : IDisposable
  {
    /// <summary>
    /// Fixed timestamp that Stamp puts on every record, so the CSV test can compare the Date/Time
    /// cell with this value formatted through ConfigurationHelper.DateTimePattern.
    /// </summary>
    private static readonly DateTime When = new DateTime(2024, 3, 5, 9, 7, 3);

    /// <summary>
    /// A fresh GUID per instance, and xUnit makes a new instance for each test, so each test writes
    /// into its own empty folder and Directory.GetFiles(folder).Single() finds only that test's
    /// output.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "ed-export-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Instrument details handed to every ExportHandler.Export call; the file name test builds its
    /// own, with a friendly name that holds a slash.
    /// </summary>
    private readonly InstrumentDetailsDto details = new InstrumentDetailsDto { SerialNumber = "B123", InstrumentFriendlyName = "Bench", InstrumentType = "SevenCompact S220" };

    public ExportHandlerTests()
    {
      Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
      // Deletes recursively, so the folder goes even when it holds export files or the plain file
      // that the unwritable-folder test creates.
      Directory.Delete(folder, true);
    }

    /// <summary>
    /// One record of each kind, with the instrument that stores it, and one column to check.
    /// </summary>
    public static IEnumerable<object[]> RecordKinds()
    {
      // Each row holds instrument, mode, type, record, header text and expected cell. The headers
      // are display texts rather than property names: ConductivityConstant is expected under "Cell
      // Constant [cmˉ¹]" and VerificationResult under "Pass or Fail".
      yield return new object[] { PhInstrumentType.SevenCompact, MeasurementModes.Ph, MeasurementTypes.Measurement,
        new MeasurementInstrumentDataDto { Result = "7.01", SampleId = "S1" }, "Result", "7.01" };
      yield return new object[] { PhInstrumentType.FiveEasy, MeasurementModes.Conductivity, MeasurementTypes.Calibration,
        new CalibrationInstrumentDataDto { ConductivityConstant = "0.571" }, "Cell Constant [cmˉ¹]", "0.571" };
      yield return new object[] { PhInstrumentType.SevenExcellence, MeasurementModes.Ph, MeasurementTypes.Measurement,
        new MultiMethodMeasurementDataDto { Result = "6.50", ModuleSerialNumber = "MOD9" }, "Module Serial Number", "MOD9" };
      yield return new object[] { PhInstrumentType.SevenExcellence, MeasurementModes.Do, MeasurementTypes.Calibration,
        new MultiMethodCalibrationDataDto { ModuleType = "DO module" }, "Module Type", "DO module" };
      yield return new object[] { PhInstrumentType.SevenDirect, MeasurementModes.Ph, MeasurementTypes.Verification,
        new VerificationInstrumentDataDto { VerificationResult = "Passed" }, "Pass or Fail", "Passed" };
    }

    /// <summary>
    /// One record exported to CSV must give a single .csv file with a header row and one value row
    /// of equal width, where header column 0 is blank and column 1 is Date/Time.
    /// </summary>
    [Theory]
    [MemberData(nameof(RecordKinds))]
    public void CsvExportWritesTheRecordUnderItsHeader(PhInstrumentType instrument, MeasurementModes mode, MeasurementTypes type, PhBaseInstrumentDataDto record, string header, string value)
    {
      // Stamp sets mode and type to the same pair that is used as the dictionary key.
      Export(ExportType.Csv, instrument, (mode, type), Stamp(record, mode, type));

      string file = Directory.GetFiles(folder).Single();
      Assert.EndsWith(".csv", file);
      List<string[]> rows = ReadCsv(file, ",");
      Assert.Equal(2, rows.Count);
      // Column 0 is the marker column that holds "+" or "-" on data rows, so its header is empty.
      Assert.Equal(string.Empty, rows[0][0]);
      Assert.Equal("Date/Time", rows[0][1]);
      Assert.Equal(rows[0].Length, rows[1].Length);
      // The expectation formats When with the current culture, so it matches only if the writer
      // formats dates the same way on the machine running the test.
      Assert.Equal(When.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture), rows[1][1]);
      // If the header is missing, IndexOf gives -1 and the indexer throws, which also fails the
      // test.
      Assert.Equal(value, rows[1][Array.IndexOf(rows[0], header)]);
    }

    /// <summary>
    /// The same record in Excel must give one .xlsx with one sheet whose name ends in a space and
    /// the type name, as in "pH Calibration". Column 0 is Date/Time here because sheets have no
    /// marker column.
    /// </summary>
    [Theory]
    [MemberData(nameof(RecordKinds))]
    public void ExcelExportWritesTheRecordUnderItsHeader(PhInstrumentType instrument, MeasurementModes mode, MeasurementTypes type, PhBaseInstrumentDataDto record, string header, string value)
    {
      Export(ExportType.Excel, instrument, (mode, type), Stamp(record, mode, type));

      string file = Directory.GetFiles(folder).Single();
      Assert.EndsWith(".xlsx", file);
      Dictionary<string, List<XElement>> sheets = ReadWorkbook(file);
      Assert.EndsWith(" " + type, sheets.Keys.Single());
      List<XElement> rows = sheets.Values.Single();
      // Cells reads every child element in order, so header and value positions line up only if
      // the writer emits a cell for each column; the count check below requires that.
      List<string> headerRow = Cells(rows[0]);
      List<string> valueRow = Cells(rows[1]);
      Assert.Equal("Date/Time", headerRow[0]);
      Assert.Equal(headerRow.Count, valueRow.Count);
      Assert.Equal(value, valueRow[headerRow.IndexOf(header)]);
    }

    /// <summary>
    /// A SampleId containing a comma must be wrapped in double quotes, with a delimiter on each
    /// side. ReadCsv is not used here because its plain split would cut the quoted value in two.
    /// </summary>
    [Fact]
    public void CsvExportQuotesAValueThatHoldsTheDelimiter()
    {
      var record = new MeasurementInstrumentDataDto { Result = "7.01", SampleId = "River, inlet" };
      Export(ExportType.Csv, PhInstrumentType.SevenCompact, (MeasurementModes.Ph, MeasurementTypes.Measurement), Stamp(record, MeasurementModes.Ph, MeasurementTypes.Measurement));

      // Index 1 is the record row, after the header row.
      string row = File.ReadAllLines(Directory.GetFiles(folder).Single(), Encoding.Unicode)[1];
      Assert.Contains(",\"River, inlet\",", row);
    }

    /// <summary>
    /// Two children point at one parent through ChildInstrumentDataId and are supplied out of
    /// order. Both formats must put the parent first and the children after it, sorted by buffer
    /// value.
    /// </summary>
    [Fact]
    public void CalibrationChildrenFollowTheirParentOrderedByBufferValue()
    {
      var parent = Stamp(new CalibrationInstrumentDataDto { Slope = "98.5" }, MeasurementModes.Ph, MeasurementTypes.Calibration);
      var tenOhOne = Child(parent, "10.01");
      var fourOhOne = Child(parent, "4.01");
      var measurement = Stamp(new MeasurementInstrumentDataDto { Result = "7.01" }, MeasurementModes.Ph, MeasurementTypes.Measurement);
      // The measurement key is added before the calibration key; the Excel sheet order asserted
      // below follows this order.
      var data = new Dictionary<(MeasurementModes, MeasurementTypes), List<PhBaseInstrumentDataDto>>
      {
        [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = new List<PhBaseInstrumentDataDto> { measurement },
        [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = new List<PhBaseInstrumentDataDto> { tenOhOne, parent, fourOhOne },
      };

      // Both formats write into the same folder; the lookups below use file patterns, so the CSV
      // files and the workbook do not get in each other's way.
      new ExportHandler().Export(data, Settings(ExportType.Csv, "Lab"), PhInstrumentType.SevenCompact, details, true);
      new ExportHandler().Export(data, Settings(ExportType.Excel, "Lab"), PhInstrumentType.SevenCompact, details, true);

      // CSV: one file per mode and type; "+" marks the parent, "-" its children.
      string calibrationCsv = Directory.GetFiles(folder, "*_pH_Calibration_*.csv").Single();
      // The measurement pair gets a CSV file of its own, separate from the calibration file.
      Assert.Single(Directory.GetFiles(folder, "*_pH_Measurement_*.csv"));
      List<string[]> rows = ReadCsv(calibrationCsv, ",");
      // Index of the buffer column in the CSV. Excel rows lack the marker column, so the same
      // column sits at buffer - 1 there.
      int buffer = Array.IndexOf(rows[0], "pH Buffer");
      Assert.Equal(new[] { "+", "-", "-" }, rows.Skip(1).Select(r => r[0]));
      Assert.Equal("98.5", rows[1][Array.IndexOf(rows[0], "Slope")]);
      // Children come out as 4.01 then 10.01, which is numeric order; ordinal string order would
      // put "10.01" first.
      Assert.Equal(new[] { "4.01", "10.01" }, rows.Skip(2).Select(r => r[buffer]));

      // Excel: one workbook, a sheet per mode and type, children one outline level down.
      Dictionary<string, List<XElement>> sheets = ReadWorkbook(Directory.GetFiles(folder, "*.xlsx").Single());
      Assert.Equal(new[] { "pH Measurement", "pH Calibration" }, sheets.Keys);
      List<XElement> calibration = sheets["pH Calibration"];
      // The parent row carries no outlineLevel attribute, so the cast gives null, while each child
      // row has outlineLevel 1.
      Assert.Equal(new[] { null, "1", "1" }, calibration.Skip(1).Select(r => (string)r.Attribute("outlineLevel")));
      Assert.Equal(new[] { "4.01", "10.01" }, calibration.Skip(2).Select(r => Cells(r)[buffer - 1]));
    }

    /// <summary>
    /// SevenCompactDuo has no columns for (Do, Measurement). The export must throw
    /// EasyDirectException with this message and leave the folder empty, so the check fails before
    /// any file is created.
    /// </summary>
    [Fact]
    public void APairTheInstrumentHasNoColumnsForIsRefusedAndNothingIsWritten()
    {
      var record = Stamp(new MeasurementInstrumentDataDto { Result = "8.1" }, MeasurementModes.Do, MeasurementTypes.Measurement);

      var ex = Assert.Throws<EasyDirectException>(() => Export(ExportType.Csv, PhInstrumentType.SevenCompactDuo, (MeasurementModes.Do, MeasurementTypes.Measurement), record));

      Assert.Equal("Invalid instrument and measurement type.", ex.Message);
      Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void AnUnwritableFolderFailsTheExportWithTheFileSystemError()
    {
      string notAFolder = Path.Combine(folder, "plain-file");
      // A regular file at this path means no directory can be created beneath it, so the export
      // path set below cannot be made.
      File.WriteAllText(notAFolder, "x");
      var record = Stamp(new MeasurementInstrumentDataDto { Result = "7.01" }, MeasurementModes.Ph, MeasurementTypes.Measurement);
      var data = new Dictionary<(MeasurementModes, MeasurementTypes), List<PhBaseInstrumentDataDto>>
      {
        [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = new List<PhBaseInstrumentDataDto> { record },
      };

      foreach (ExportType exportType in new[] { ExportType.Csv, ExportType.Excel })
      {
        ExportSettings settings = Settings(exportType, "Lab");
        settings.ExportPath = Path.Combine(notAFolder, "sub");
        // ThrowsAny also accepts subclasses of IOException; CSV and Excel are both run against the
        // same bad path.
        Assert.ThrowsAny<IOException>(() => new ExportHandler().Export(data, settings, PhInstrumentType.SevenCompact, details, false));
      }

      // Afterwards the folder still holds only the plain file, so neither format left a partial
      // export behind.
      Assert.Equal(new[] { notAFolder }, Directory.GetFiles(folder));
    }

    /// <summary>
    /// CSV names are prefix, friendly name, mode and type, and Excel names are friendly name and
    /// serial number. A numeric stamp and the extension follow in both cases.
    /// </summary>
    [Fact]
    public void FileNamesCarryPrefixNameModeTypeOrSerialAndTime()
    {
      var generator = new ExportFileNameGenerator();
      // The slash in "Meter/1" must come out as "Meter_1" in every name.
      var named = new InstrumentDetailsDto { SerialNumber = "B123", InstrumentFriendlyName = "Meter/1" };
      // Seven digit groups of 1-2, 1-2, 4, 2, 2, 2 and 3 digits, each led by an underscore, then
      // the dot before the extension, such as "_5_3_2024_09_07_03_123.". This local hides the
      // Stamp method inside this test.
      const string Stamp = @"_\d{1,2}_\d{1,2}_\d{4}_\d{2}_\d{2}_\d{2}_\d{3}\.";

      // PhIon must appear as "Ion" and Bod as "BOD_BCV", not as the enum names.
      string csv = generator.GetFileNameForExport(Settings(ExportType.Csv, "Lab"), MeasurementModes.PhIon, MeasurementTypes.Calibration, named);
      string bod = generator.GetFileNameForExport(Settings(ExportType.Csv, "Lab"), MeasurementModes.Bod, MeasurementTypes.Measurement, named);
      // With an empty prefix, the Excel name starts straight at the friendly name with no leading
      // underscore.
      string excel = generator.GetFileNameForExport(Settings(ExportType.Excel, string.Empty), MeasurementModes.Ph, MeasurementTypes.Measurement, named);

      // The generated path sits directly in ExportPath.
      Assert.Equal(folder, Path.GetDirectoryName(csv));
      Assert.Matches("^Lab_Meter_1_Ion_Calibration" + Stamp + "csv$", Path.GetFileName(csv));
      Assert.Matches("^Lab_Meter_1_BOD_BCV_Measurement" + Stamp + "csv$", Path.GetFileName(bod));
      Assert.Matches("^Meter_1_B123" + Stamp + "xlsx$", Path.GetFileName(excel));
    }

    /// <summary>
    /// Wraps one record in a single-key dictionary and exports it with the "Lab" prefix and the
    /// shared instrument details.
    /// </summary>
    private void Export(ExportType exportType, PhInstrumentType instrument, (MeasurementModes, MeasurementTypes) key, PhBaseInstrumentDataDto record)
    {
      var data = new Dictionary<(MeasurementModes, MeasurementTypes), List<PhBaseInstrumentDataDto>>
      {
        [key] = new List<PhBaseInstrumentDataDto> { record },
      };
      new ExportHandler().Export(data, Settings(exportType, "Lab"), instrument, details, true);
    }

    /// <summary>
    /// Comma delimiter, matching the "," that the tests pass to ReadCsv.
    /// </summary>
    private ExportSettings Settings(ExportType exportType, string prefix)
    {
      return new ExportSettings { ExportType = exportType, ExportPath = folder, FileNamePrefix = prefix, DelimiterType = DelimiterTypes.Comma };
    }

    /// <summary>
    /// Mutates and returns the same record. The fresh InstrumentDataId is what Child links to, so a
    /// parent must be stamped before its children are made.
    /// </summary>
    private static PhBaseInstrumentDataDto Stamp(PhBaseInstrumentDataDto record, MeasurementModes mode, MeasurementTypes type)
    {
      record.InstrumentDataId = Guid.NewGuid();
      record.MeasurementMode = mode;
      record.MeasurementType = type;
      record.MeasurementDateTime = When;
      return record;
    }

    /// <summary>
    /// Builds a calibration child with the parent's mode and type, and with its
    /// ChildInstrumentDataId set to the parent's InstrumentDataId.
    /// </summary>
    private static PhBaseInstrumentDataDto Child(PhBaseInstrumentDataDto parent, string buffer)
    {
      PhBaseInstrumentDataDto child = Stamp(new CalibrationInstrumentDataDto { BufferStandardValue = buffer }, parent.MeasurementMode, parent.MeasurementType);
      child.ChildInstrumentDataId = parent.InstrumentDataId;
      return child;
    }

    /// <summary>
    /// Reads the file as UTF-16 (Encoding.Unicode), strips the trailing delimiter and splits while
    /// keeping empty fields, so ",a,b," becomes "", "a", "b" and the blank marker header survives.
    /// Quoted values are not unquoted.
    /// </summary>
    private static List<string[]> ReadCsv(string file, string delimiter)
    {
      // Every value, the last included, is followed by the delimiter.
      return File.ReadAllLines(file, Encoding.Unicode)
        .Select(line => line.Substring(0, line.Length - delimiter.Length).Split(new[] { delimiter }, StringSplitOptions.None))
        .ToList();
    }

    /// <summary>
    /// Maps each sheet name, in workbook order, to its row elements. The sheet's r:id is looked up
    /// in workbook.xml.rels to find its part, and that part's rows are loaded.
    /// </summary>
    private static Dictionary<string, List<XElement>> ReadWorkbook(string file)
    {
      // Spreadsheet elements, the r:id attribute on each sheet and the elements of the .rels file
      // each use a different namespace.
      XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
      XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
      XNamespace pkg = "http://schemas.openxmlformats.org/package/2006/relationships";
      using (ZipArchive zip = ZipFile.OpenRead(file))
      {
        XDocument workbook = Load(zip, "xl/workbook.xml");
        XDocument rels = Load(zip, "xl/_rels/workbook.xml.rels");
        var sheets = new Dictionary<string, List<XElement>>();
        foreach (XElement sheet in workbook.Descendants(main + "sheet"))
        {
          // Single fails the test unless exactly one relationship carries the sheet's id.
          string target = rels.Descendants(pkg + "Relationship").Single(r => (string)r.Attribute("Id") == (string)sheet.Attribute(rel + "id")).Attribute("Target").Value;
          // A Target starting with "/" is relative to the package root, and any other Target to
          // xl/, so "worksheets/sheet1.xml" becomes "xl/worksheets/sheet1.xml".
          string path = target.StartsWith("/") ? target.Substring(1) : "xl/" + target;
          sheets[(string)sheet.Attribute("name")] = Load(zip, path).Descendants(main + "row").ToList();
        }

        return sheets;
      }
    }

    /// <summary>
    /// GetEntry returns null for a name that is not in the archive, so a missing part ends in a
    /// NullReferenceException here.
    /// </summary>
    private static XDocument Load(ZipArchive zip, string path)
    {
      using (Stream stream = zip.GetEntry(path).Open())
      {
        return XDocument.Load(stream);
      }
    }

    /// <summary>
    /// Value joins all descendant text, so a cell with an inline string or a literal value gives
    /// that text, while a shared-string cell would give only its index.
    /// </summary>
    private static List<string> Cells(XElement row)
    {
      return row.Elements().Select(cell => cell.Value).ToList();
    }
  }
}

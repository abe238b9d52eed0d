/*
 * Holds one stored auto-export setup for an instrument, with a database-generated integer key.
 * CopyAutoExportConfig moves every schedule, format and path setting from another row onto this
 * one, while this row keeps its own AutoExportId and InstrumentId.
 */
using EasyDirect.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EasyDirect.PH.BusinessObjects
{
  public class AutoExportConfiguration
  {
    /// <summary>
    /// Identity column: the database assigns the value on insert, so callers don't set it.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int AutoExportId { get; set; }
    public Guid InstrumentId { get; set; }
    public bool IsAutoExportEnabled { get; set; }
    public AutoScheduleModes AutoExportScheduleMode { get; set; }
    public int ExportDuration { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? LastExportedTime { get; set; }
    public ExportType ExportFileFormat { get; set; }
    public DelimiterTypes DelimiterType { get; set; }
    public string AutoExportPrefix { get; set; }
    public string ExportPath { get; set; }

    /// <summary>
    /// Copies nine settings field by field, LastExportedTime included, leaving the key and
    /// InstrumentId alone so a row can take another's settings without changing identity.
    /// </summary>
    public void CopyAutoExportConfig(AutoExportConfiguration sourceConfiguration)
    {
      IsAutoExportEnabled = sourceConfiguration.IsAutoExportEnabled;
      AutoExportScheduleMode = sourceConfiguration.AutoExportScheduleMode;
      ExportDuration = sourceConfiguration.ExportDuration;
      StartTime = sourceConfiguration.StartTime;
      LastExportedTime = sourceConfiguration.LastExportedTime;
      ExportFileFormat = sourceConfiguration.ExportFileFormat;
      DelimiterType = sourceConfiguration.DelimiterType;
      ExportPath = sourceConfiguration.ExportPath;
      AutoExportPrefix = sourceConfiguration.AutoExportPrefix;
    }
  }
}

/*
 * Records the latest auto-export state per instrument: its status, the last export time and the
 * last status change (both nullable), and a display name, under a database-assigned key.
 */
using EasyDirect.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EasyDirect.PH.BusinessObjects
{
  public class AutoExportStatusData
  {
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int AutoExportStatusId { get; set; }
    public Guid InstrumentId { get; set; }
    public AutoExportStatus AutoExportStatus { get; set; }
    public DateTime? LastExportTime { get; set; }
    public DateTime? LastStatusUpdatedTime { get; set; }
    public string InstrumentName { get; set; }
  }
}

/*
 * Stores descriptive data for one instrument, keyed by InstrumentId, and defines equality by
 * device identity.
 */
using EasyDirect.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace EasyDirect.PH.BusinessObjects
{
  public class InstrumentDetails
  {
    [Key]
    public Guid InstrumentId { get; set; }
    public ConnectionStates CurrentConnectionState { get; set; }
    public string SerialNumber { get; set; }
    public string InstrumentType { get; set; }
    public string InstrumentData { get; set; }
    public string InstrumentFriendlyName { get; set; }
    public string InstrumentSoftwareVersion { get; set; }

    /// <summary>
    /// Equal when serial number, type and data string match, ignoring case; InstrumentId, name,
    /// version and state don't count. All three strings must be non-null on this instance, since
    /// Equals is called on each.
    /// </summary>
    public override bool Equals(object obj)
    {
      return obj is InstrumentDetails details &&
             SerialNumber.Equals(details.SerialNumber, StringComparison.OrdinalIgnoreCase) &&
             InstrumentType.Equals(details.InstrumentType, StringComparison.OrdinalIgnoreCase) &&
             InstrumentData.Equals(details.InstrumentData, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
      return SerialNumber.GetHashCode();
    }
  }
}

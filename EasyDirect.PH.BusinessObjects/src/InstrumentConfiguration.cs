/*
 * Ties an instrument's creation time and type to its connection settings and details. Both of
 * those use InstrumentId as their own key, and the ForeignKey attributes name it, making each a
 * one-to-one link by shared key.
 */
using EasyDirect.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EasyDirect.PH.BusinessObjects
{
  public class InstrumentConfiguration
  {
    [Key]
    public Guid InstrumentId { get; set; }
    [Required]
    public DateTime CreatedDateTime { get; set; }

    [Required]
    public InstrumentType TypeOfInstrument { get; set; }

    [ForeignKey("InstrumentId")]
    public ConnectionSettings ConnectionSettings { get; set; }

    [ForeignKey("InstrumentId")]
    public InstrumentDetails Details { get; set; }
  }
}

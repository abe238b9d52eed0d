/*
 * Describes how to reach an instrument through an abstract settings type keyed by InstrumentId,
 * with file, serial, USB and Ethernet variants. The base constructor sets timeouts of 5000, an
 * empty CommandPrefix and CrLf framing. The serial, USB and Ethernet constructors then call their
 * sealed ResetDefaultValues, and every variant constructor sets ConnectionType to its transport.
 * Clone returns a new object of the same variant, and Validate reports a ConnectionType that
 * doesn't match the variant.
 */
using EasyDirect.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace EasyDirect.PH.BusinessObjects
{
  /// <summary>
  /// DataContractSerializer only resolves subclasses it has been told about, so a new variant must
  /// be listed here or a base-typed value of it fails to serialize.
  /// </summary>
  [KnownType(typeof(SerialPortSettings))]
  [KnownType(typeof(EthernetSettings))]
  [KnownType(typeof(UsbSettings))]
  [KnownType(typeof(FileModeConnectionSettings))]
  public abstract class ConnectionSettings : IValidatableObject
  {
    /// <summary>
    /// Shared by the constructor and ResetDefaultTimeouts, so both restore the same values.
    /// </summary>
    private const int DefaultReadTimeout = 5000;
    private const int DefaultWriteTimeout = 5000;

    public abstract object Clone();
    public abstract void ResetDefaultValues();

    /// <summary>
    /// Also the key that InstrumentConfiguration points its ConnectionSettings navigation at,
    /// giving one settings row per instrument.
    /// </summary>
    [Key]
    public Guid InstrumentId { get; set; }
    public HardwareInterfaceTypes ConnectionType { get; set; }
    public EnumStringFraming EndOfLine { get; set; }
    public DataMode DataMode { get; set; }
    public int WriteTimeout { get; set; }
    public int ReadTimeout { get; set; }
    public void ResetDefaultTimeouts()
    {
      ReadTimeout = DefaultReadTimeout;
      WriteTimeout = DefaultWriteTimeout;
    }

    public string CommandPrefix { get; set; }

    /// <summary>
    /// Runs before any subclass constructor body. CommandPrefix and EndOfLine are set only here; no
    /// ResetDefaultValues override restores them.
    /// </summary>
    protected ConnectionSettings()
    {
      ReadTimeout = DefaultReadTimeout;
      WriteTimeout = DefaultWriteTimeout;
      CommandPrefix = string.Empty;
      EndOfLine = EnumStringFraming.StringFrameCrLf;
    }

    /// <summary>
    /// Validator.TryValidateObject with all properties checks the [Required] and [Range] attributes
    /// first and calls this only if they all pass. Each override here checks only ConnectionType,
    /// which the constructors set but the public setter can change.
    /// </summary>
    public abstract IEnumerable<ValidationResult> Validate(ValidationContext validationContext);
  }

  public class FileModeConnectionSettings : ConnectionSettings
  {
    /// <summary>
    /// Validate doesn't look into this nested object, so its errors aren't reported through this
    /// one.
    /// </summary>
    public ConnectionSettings ActualConnectionSettings { get; set; }
    public FileModeConnectionSettings()
    {
      ConnectionType = HardwareInterfaceTypes.File;
    }
    /// <summary>
    /// Nothing to reset: timeouts, prefix and framing keep their current values.
    /// </summary>
    public override void ResetDefaultValues()
    {
    }

    public override object Clone()
    {
      return new FileModeConnectionSettings();
    }

    public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
      var validationResults = new List<ValidationResult>();

      if (ConnectionType != HardwareInterfaceTypes.File)
      {
        validationResults.Add(
          new ValidationResult("ConnectionType must be File", new[] { nameof(ConnectionType) }));
      }
      return validationResults;
    }
  }

  public class SerialPortSettings : ConnectionSettings
  {
    /// <summary>
    /// ResetDefaultValues is sealed, so this call can't reach an override in a further subclass
    /// whose fields aren't yet initialized.
    /// </summary>
    public SerialPortSettings()
    {
      ResetDefaultValues();
      ConnectionType = HardwareInterfaceTypes.SerialCom;
    }

    [Required]
    public string ComPort { get; set; }
    /// <summary>
    /// [Required] on an int never fails, since the value can't be null; a BaudRate of 0 passes.
    /// </summary>
    [Required]
    public int BaudRate { get; set; }
    /// <summary>
    /// Private setters: only ResetDefaultValues and Clone assign these. ResetDefaultValues never
    /// sets Parity, so a new object keeps the enum's zero value.
    /// </summary>
    public ParityBit Parity { get; private set; }
    public int DataBits { get; private set; }
    /// <summary>
    /// Range allows only 1 or 2, checked before Validate runs; the default is 1.
    /// </summary>
    [Required]
    [Range(1, 2)]
    public int StopBit { get; set; }
    public HandShakeMode HandShakeMode { get; set; }

    /// <summary>
    /// Restores 9600 baud, 8 data bits, 1 stop bit, no handshake and both timeouts; ComPort and
    /// Parity are left as they are.
    /// </summary>
    public sealed override void ResetDefaultValues()
    {
      BaudRate = 9600;
      StopBit = 1;
      DataBits = 8;
      HandShakeMode = HandShakeMode.None;
      ResetDefaultTimeouts();
    }

    public override object Clone()
    {
      // The copy gets the constructor's prefix instead of this object's.
      return new SerialPortSettings()
      {
        InstrumentId = InstrumentId,
        ComPort = ComPort,
        BaudRate = BaudRate,
        DataBits = DataBits,
        Parity = Parity,
        StopBit = StopBit,
        HandShakeMode = HandShakeMode,
        ReadTimeout = ReadTimeout,
        WriteTimeout = WriteTimeout,
        EndOfLine = EndOfLine
      };
    }

    public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
      var validationResults = new List<ValidationResult>();

      if (ConnectionType != HardwareInterfaceTypes.SerialCom)
      {
        validationResults.Add(
          new ValidationResult("ConnectionType must be SerialCom", new[] { nameof(ConnectionType) }));
      }

      return validationResults;
    }
  }

  public class UsbSettings : ConnectionSettings
  {
    public UsbSettings()
    {
      ResetDefaultValues();
      ConnectionType = HardwareInterfaceTypes.Usb;
    }

    /// <summary>
    /// Zeros both IDs and restores the timeouts; DevicePath keeps its value.
    /// </summary>
    public sealed override void ResetDefaultValues()
    {
      ProductId = 0;
      VendorId = 0;
      ResetDefaultTimeouts();
    }

    /// <summary>
    /// [Required] can't reject these ints, so the zero IDs from ResetDefaultValues still pass.
    /// DevicePath, a string, fails when null, empty or whitespace.
    /// </summary>
    [Required] public int ProductId { get; set; }
    [Required] public int VendorId { get; set; }
    [Required] public string DevicePath { get; set; }

    public override object Clone()
    {
      // The prefix is not copied.
      return new UsbSettings
      {
        InstrumentId = InstrumentId,
        ProductId = ProductId,
        VendorId = VendorId,
        DevicePath = DevicePath,
        ReadTimeout = ReadTimeout,
        WriteTimeout = WriteTimeout,
        EndOfLine = EndOfLine
      };
    }

    public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
      var validationResults = new List<ValidationResult>();

      if (ConnectionType != HardwareInterfaceTypes.Usb)
      {
        validationResults.Add(
          new ValidationResult("ConnectionType must be Usb", new[] { nameof(ConnectionType) }));
      }

      return validationResults;
    }
  }
  public class EthernetSettings : ConnectionSettings
  {
    public EthernetSettings()
    {
      ResetDefaultValues();
      ConnectionType = HardwareInterfaceTypes.Ethernet;
    }

    /// <summary>
    /// Required rejects null, empty or whitespace-only text. Port is a string, so nothing here
    /// checks that it is a number; SourceEthernetCard is optional.
    /// </summary>
    [Required] public string IpAddress { get; set; }
    [Required] public string Port { get; set; }
    public string SourceEthernetCard { get; set; }

    /// <summary>
    /// Resets only the timeouts; address, port and card keep their values.
    /// </summary>
    public sealed override void ResetDefaultValues()
    {
      ResetDefaultTimeouts();
    }

    public override object Clone()
    {
      // The prefix is not copied.
      return new EthernetSettings
      {
        InstrumentId = InstrumentId,
        IpAddress = IpAddress,
        Port = Port,
        SourceEthernetCard = SourceEthernetCard,
        ReadTimeout = ReadTimeout,
        WriteTimeout = WriteTimeout,
        EndOfLine = EndOfLine
      };
    }

    public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
      var validationResults = new List<ValidationResult>();

      if (ConnectionType != HardwareInterfaceTypes.Ethernet)
      {
        validationResults.Add(
          new ValidationResult("ConnectionType must be Ethernet", new[] { nameof(ConnectionType) }));
      }

      return validationResults;
    }
  }
}

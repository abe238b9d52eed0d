/*
 * Exercises MainDatabaseDao on the shared test database: adding, updating, deleting and listing
 * instrument configurations with their connection settings and details. The helper gives each
 * configuration an id and writes it into the settings and details too, so all three rows refer to
 * the same instrument. Add and Update return a collection that the tests read as empty on success
 * and non-empty on invalid input.
 */
namespace EasyDirect.Tests.Database
{
  using System;
  using System.Linq;
  using EasyDirect.Common.Enums;
  using EasyDirect.Framework.Database;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  /// <summary>
  /// The instrument list (012 MainDatabaseDao) as the service builds it, on the migrated database.
  /// </summary>
  [Collection("Database")]
  public class InstrumentConfigurationTests
  {
    private readonly MainDatabaseDao dao = new MainDatabaseDao(new MainDatabaseContext("EasyDirectpHDB"));

    /// <summary>
    /// Passing instrumentId lets a test reuse an id, as the delete test does to add the same
    /// instrument again. The serial number is B plus the first six hex digits of the id, so it
    /// varies with the id.
    /// </summary>
    private static InstrumentConfiguration Configuration(InstrumentType type, ConnectionSettings settings, Guid? instrumentId = null)
    {
      var id = instrumentId ?? Guid.NewGuid();
      settings.InstrumentId = id;
      return new InstrumentConfiguration
      {
        InstrumentId = id,
        CreatedDateTime = DateTime.Now,
        TypeOfInstrument = type,
        ConnectionSettings = settings,
        Details = new InstrumentDetails { InstrumentId = id, SerialNumber = "B" + id.ToString("N").Substring(0, 6), InstrumentType = "FiveEasy", InstrumentData = "FiveEasy" }
      };
    }

    [Fact]
    public void AddedInstrumentIsListedWithItsSettingsAndDetails()
    {
      var configuration = Configuration(InstrumentType.InstrumentpH, new SerialPortSettings { ComPort = "/dev/ttyS7", BaudRate = 19200 });

      // An empty result means the configuration was accepted.
      Assert.Empty(dao.AddInstrumentConfiguration(configuration));

      var stored = dao.GetAllInstrumentConfigurations(InstrumentType.InstrumentpH).Single(c => c.InstrumentId == configuration.InstrumentId);
      // The settings must come back as the same subtype, not just the base type, with their fields
      // intact.
      var settings = Assert.IsType<SerialPortSettings>(stored.ConnectionSettings);
      Assert.Equal("/dev/ttyS7", settings.ComPort);
      Assert.Equal(19200, settings.BaudRate);
      Assert.Equal(configuration.Details.SerialNumber, stored.Details.SerialNumber);
    }

    [Fact]
    public void UpdateChangesTheKindOfConnection()
    {
      var configuration = Configuration(InstrumentType.InstrumentpH, new SerialPortSettings { ComPort = "/dev/ttyS1" });
      dao.AddInstrumentConfiguration(configuration);

      // The serial settings are replaced by USB settings to change the kind of connection. The new
      // settings get the instrument id by hand, because the helper only set it on the first
      // settings object.
      configuration.ConnectionSettings = new UsbSettings { InstrumentId = configuration.InstrumentId, DevicePath = "/dev/hidraw3", VendorId = 0xFFF0, ProductId = 0x2300 };
      Assert.Empty(dao.UpdateInstrumentConfiguration(configuration));

      var stored = dao.GetAllInstrumentConfigurations().Single(c => c.InstrumentId == configuration.InstrumentId);
      Assert.Equal("/dev/hidraw3", Assert.IsType<UsbSettings>(stored.ConnectionSettings).DevicePath);
    }

    [Fact]
    public void DeletedInstrumentIsGoneWithItsSettingsAndDetails()
    {
      // This instrument uses Ethernet settings, so deletion is also shown for a third kind of
      // connection.
      var configuration = Configuration(InstrumentType.InstrumentpH, new EthernetSettings { IpAddress = "127.0.0.1", Port = "4001" });
      dao.AddInstrumentConfiguration(configuration);

      dao.DeleteInstrumentConfiguration(configuration.InstrumentId);

      Assert.DoesNotContain(dao.GetAllInstrumentConfigurations(), c => c.InstrumentId == configuration.InstrumentId);
      // The same id can be added again only when its settings and details rows went too.
      Assert.Empty(dao.AddInstrumentConfiguration(Configuration(InstrumentType.InstrumentpH, new EthernetSettings { IpAddress = "127.0.0.1", Port = "4001" }, configuration.InstrumentId)));
    }

    [Fact]
    public void UvInstrumentsAreLeftOutOfTheFullListOnly()
    {
      // A UV configuration is stored, but the list without a type argument leaves it out. The
      // UV-typed list includes it.
      var configuration = Configuration(InstrumentType.UV, new FileModeConnectionSettings());
      dao.AddInstrumentConfiguration(configuration);

      Assert.DoesNotContain(dao.GetAllInstrumentConfigurations(), c => c.InstrumentId == configuration.InstrumentId);
      Assert.Contains(dao.GetAllInstrumentConfigurations(InstrumentType.UV), c => c.InstrumentId == configuration.InstrumentId);
    }

    [Fact]
    public void InvalidSettingsAreReturnedAndNothingIsStored()
    {
      // A null COM port is invalid. Add returns messages, and the instrument is not listed
      // afterwards.
      var configuration = Configuration(InstrumentType.InstrumentpH, new SerialPortSettings { ComPort = null });

      Assert.NotEmpty(dao.AddInstrumentConfiguration(configuration));
      Assert.DoesNotContain(dao.GetAllInstrumentConfigurations(), c => c.InstrumentId == configuration.InstrumentId);
    }
  }
}

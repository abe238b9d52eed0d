/*
 * Checks that the SICS driver builds requests as plain space-separated command lines. It also
 * checks that identity-style replies parse to string arrays while printout lines do not.
 */
namespace EasyDirect.Tests.Parsers
{
  using System.Linq;
  using EasyDirect.Framework.Common.Enums;
  using EasyDirect.Framework.PH.Enums;
  using EasyDirect.Framework.PH.ProtocolDriver;
  using Xunit;

  public class SicsProtocolDriverTests
  {
    [Fact]
    public void RequestsAndRepliesHaveTheShapeTheInstrumentReads()
    {
      var driver = new SicsProtocolDriver();

      Assert.Equal("I2", driver.BuildRequest(RequestOperation.Read, RequestType.I2));
      // Write arguments follow the command name, each separated by one space.
      Assert.Equal("DAT 5 1 2024", driver.BuildRequest(RequestOperation.Write, RequestType.DAT, new object[] { 5, 1, 2024 }));

      var model = Assert.IsType<string[]>(driver.ParseResonse("I2 A \"SevenCompact S220\""));
      // Skip(1) leaves out the first element; the quoted value is split on its space into two
      // tokens, and the quotes are dropped.
      Assert.Equal(new[] { "I2", "A", "SevenCompact", "S220" }, model.Skip(1));
      var serial = Assert.IsType<string[]>(driver.ParseResonse("I4 A \"\""));
      // An empty quoted value still yields one empty token.
      Assert.Equal(new[] { "I4", "A", string.Empty }, serial.Skip(1));
      Assert.Equal(new[] { "TIM", "L" }, Assert.IsType<string[]>(driver.ParseResonse("TIM L")).Skip(1));

      // Neither a measurement line nor a bare header line comes back as a string array.
      Assert.IsNotType<string[]>(driver.ParseResonse("AE 7.01 pH 25.0 °C ATC"));
      Assert.IsNotType<string[]>(driver.ParseResonse("GLP"));
    }
  }
}

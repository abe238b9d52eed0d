namespace EasyDirect.Tests.Parsers
{
  using System.Collections.Generic;
  using System.Linq;
  using EasyDirect.Framework.PH.ProtocolDriver;
  using EasyDirect.PH.BusinessObjects;

  /// <summary>
  /// Feeds a printout line by line to the print data driver of a model, as the instrument classes do,
  /// and collects the record batches the driver raises.
  /// </summary>
  internal static class Printout
  {
    internal static List<PhBaseInstrumentData[]> Parse(string model, params string[] lines)
    {
      var batches = new List<PhBaseInstrumentData[]>();
      var driver = new PrintDataProtocolDriver(new InstrumentDetails { InstrumentData = model });
      driver.ParsingCompleted += (sender, e) => batches.Add(e.ParsedObject.Cast<PhBaseInstrumentData>().ToArray());
      foreach (var line in lines)
      {
        driver.ParseResonse(line);
      }

      return batches;
    }
  }
}

namespace EasyDirect.Tests.XmlParsers
{
  using System.Collections.Generic;
  using System.Linq;
  using EasyDirect.Framework.PH.ProtocolDriver;
  using EasyDirect.PH.BusinessObjects;

  /// <summary>
  /// Hands received frames to the XML driver of a model, as the SevenDirect and SevenExcellence
  /// instrument classes do, and collects the record batches the driver raises.
  /// </summary>
  internal static class Telegrams
  {
    internal static List<PhBaseInstrumentData[]> Parse(string model, params string[] frames)
    {
      var batches = new List<PhBaseInstrumentData[]>();
      var driver = new XmlProtocolDriver(new InstrumentDetails { InstrumentType = model });
      driver.ParsingCompleted += (sender, e) => batches.Add(e.ParsedObject.Cast<PhBaseInstrumentData>().ToArray());
      foreach (var frame in frames)
      {
        driver.ParseResonse(frame);
      }

      return batches;
    }

    /// <summary>
    /// Splits a telegram into its lines, the frames a link with line framing delivers.
    /// </summary>
    internal static string[] Lines(string telegram)
    {
      return telegram.Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
    }
  }
}

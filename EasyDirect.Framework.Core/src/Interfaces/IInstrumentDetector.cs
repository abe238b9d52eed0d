using EasyDirect.PH.BusinessObjects;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// Instrument dector class
    /// </summary>
    public interface IInstrumentDetector
    {
        /// <summary>
        /// Detection of instrument
        /// </summary>
        /// <param name="connectionSettings">connectionSettings</param>
        /// <returns>InstrumentConfiguration</returns>
        InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings);
    }
}

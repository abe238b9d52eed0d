using System;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// Instrument Factory
    /// </summary>
    public interface IInstrumentFactory
    {
        /// <summary>
        /// Method create instruments
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentConfiguration">instrumentConfiguration</param>
        /// <returns>instrument</returns>
        InstrumentBase CreateInstrument(Enum instrumentType, PH.BusinessObjects.InstrumentConfiguration instrumentConfiguration);

        /// <summary>
        /// Method to get instrument type
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>Enum</returns>
        Enum GetInstrumentType(string instrumentType);
    }
}

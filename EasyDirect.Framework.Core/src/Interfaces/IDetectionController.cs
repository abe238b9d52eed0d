using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// It holds information of controller for detection of instruments
    /// </summary>
    public interface IDetectionController : IDisposable
    {
        /// <summary>
        /// It will gets raised when instrument will get detected
        /// </summary>
        event EventHandler<InstrumentDetectedEventArgs> InstrumentDetected;

        /// <summary>
        /// To start USB and Ethernet reader threads
        /// </summary>
        void StartWatchers();

        /// <summary>
        /// To stop USB and Ethernet reader threads
        /// </summary>
        void StopWatchers();


        /// <summary>
        /// Will send gets instrument with specific id
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        /// <returns>instrument</returns>
        InstrumentConfiguration GetInstrumentConfiguration(Guid instrumentId);

        /// <summary>
        /// Will send remove a instrument with specific id
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        void RemoveInstrumentConfiguration(Guid instrumentId);

        /// <summary>
        /// Will send detect instrument with connection settings
        /// </summary>
        /// <param name="connectionSettings">connectionSettings</param>
        /// <returns>instrumentConfiguration</returns>
        InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings);
    }
}

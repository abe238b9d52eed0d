using System;
using System.Collections.Generic;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.PH.Export
{
    /// <summary>
    /// Exports instrument data automatically: periodically by a timer, or immediately as data arrives.
    /// </summary>
    public interface IAutoExportHandler : IDisposable
    {
        /// <summary>
        /// Occurs when the export status of an instrument changed.
        /// </summary>
        event EventHandler AutoExportStatusChanged;

        /// <summary>
        /// Starts the periodic export timer.
        /// </summary>
        void StartExportTimer();

        /// <summary>
        /// Stops the periodic export timer.
        /// </summary>
        void StopExportTimer();

        /// <summary>
        /// Exports newly received data when immediate export is configured.
        /// </summary>
        /// <param name="baseInstrumentData">The received instrument data.</param>
        void AutoExportReceivedData(IEnumerable<BaseInstrumentDataDto> baseInstrumentData);
    }
}

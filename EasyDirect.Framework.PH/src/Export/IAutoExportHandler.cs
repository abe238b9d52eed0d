using System;
using System.Collections.Generic;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.PH.Export
{
    /// <summary>
    /// Exports received pH data to the auto export folder, on a schedule or as it arrives.
    /// </summary>
    public interface IAutoExportHandler : IDisposable
    {
        /// <summary>
        /// Raised after the auto export status of an instrument has been saved.
        /// </summary>
        event EventHandler AutoExportStatusChanged;

        /// <summary>
        /// Starts the periodic auto export timer.
        /// </summary>
        void StartExportTimer();

        /// <summary>
        /// Stops the periodic auto export timer.
        /// </summary>
        void StopExportTimer();

        /// <summary>
        /// Exports the data just received from an instrument when immediate auto export is on.
        /// </summary>
        /// <param name="baseInstrumentData">The received instrument data.</param>
        void AutoExportReceivedData(IEnumerable<BaseInstrumentDataDto> baseInstrumentData);
    }
}

namespace EasyDirect.Framework.PH.Database
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    /// <summary>
    ///     Stores the auto-export configurations and the auto-export status of the instruments.
    /// </summary>
    public interface IAutoExportDao
    {
        /// <summary>
        ///     Gets the auto-export configuration of the instrument, or the default one (Guid.Empty).
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        /// <returns>The configuration, or null when neither exists.</returns>
        AutoExportConfiguration GetAutoExportConfiguration(Guid instrumentId);

        /// <summary>
        ///     Inserts or overwrites the auto-export configuration.
        /// </summary>
        /// <param name="autoExportConfiguration">The configuration.</param>
        void SaveAutoExportConfiguration(AutoExportConfiguration autoExportConfiguration);

        /// <summary>
        ///     Gets the auto-export status of the instrument.
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        /// <returns>The status, or null when none is stored.</returns>
        AutoExportStatusData GetAutoExportStatusData(Guid instrumentId);

        /// <summary>
        ///     Gets the auto-export status of every instrument.
        /// </summary>
        /// <returns>The stored status rows.</returns>
        IEnumerable<AutoExportStatusData> GetAllAutoExportStatus();

        /// <summary>
        ///     Inserts or overwrites the auto-export status.
        /// </summary>
        /// <param name="autoExportStatusData">The status.</param>
        void SaveAutoExportStatusData(AutoExportStatusData autoExportStatusData);

        /// <summary>
        ///     Removes the auto-export status of the instrument.
        /// </summary>
        /// <param name="instrumentId">The instrument id.</param>
        void RemoveAutoExportStatusData(Guid instrumentId);

        /// <summary>
        ///     Tells whether any configuration has the periodic auto-export switched on.
        /// </summary>
        /// <returns>true when at least one does.</returns>
        bool CheckIfPeriodicAutoExportIsOn();
    }
}

namespace EasyDirect.Framework.PH.Database
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.BusinessObjects;
    using Filters;

    #endregion

    /// <summary>
    ///     Reads the stored instrument data for the auto-export.
    /// </summary>
    public interface IPhInstrumentDataDao
    {
        /// <summary>
        ///     Gets the instrument data for the specified instrument that passes the filter parameters
        /// </summary>
        /// <param name="instrumentId">The instrument id; Guid.Empty means all instruments.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <param name="filterParameters">The filter parameters.</param>
        /// <returns>
        ///     IEnumerable containing instrument data objects
        /// </returns>
        IEnumerable<PhBaseInstrumentData> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode, IEnumerable<BaseFilterParameter> filterParameters);
    }
}

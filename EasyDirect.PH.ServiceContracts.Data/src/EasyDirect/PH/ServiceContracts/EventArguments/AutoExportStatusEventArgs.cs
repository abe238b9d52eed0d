using System;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.PH.ServiceContracts.EventArguments
{
    /// <summary>
    /// Holds Auto export status data.
    /// </summary>
    public class AutoExportStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExportStatusEventArgs"/> class.
        /// </summary>
        public AutoExportStatusEventArgs(AutoExportStatusDataDto autoExportStatusData)
        {
            // The instance is stored as given, not copied, so later changes to it are seen by
            // every handler holding these arguments.
            AutoExportStatus = autoExportStatusData;
        }

        /// <summary>
        /// Gets or sets the AutoExportStatus.
        /// </summary>
        public AutoExportStatusDataDto AutoExportStatus { get; set; }
    }
}

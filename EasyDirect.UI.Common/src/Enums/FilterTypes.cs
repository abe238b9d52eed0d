using EasyDirect.UI.CyreNia.Localization;
using EasyDirect.UI.CyreNia.Localization.Attributes;

namespace EasyDirect.UI.Common.Enums
{
    /// <summary>
    /// The different FilterTypes
    /// </summary>
    public enum FilterTypes
    {
        /// <summary>
        /// None Filter to be done
        /// </summary>
        [LocalizableDescription(ResourceIdentifier.EasyDirect_UI_Common_FilterTypes_None)]
        None = 0,

        /// <summary>
        /// Between two date times filter to be used
        /// </summary>
        [LocalizableDescription(ResourceIdentifier.EasyDirect_UI_Common_FilterTypes_BetweenDateTime)]
        BetweenDateTime = 1,

        /// <summary>
        /// Last number of days filter used
        /// </summary>
        [LocalizableDescription(ResourceIdentifier.EasyDirect_UI_Common_FilterTypes_LastNumberOfDays)]
        LastNumberOfDays = 2,

        /// <summary>
        /// Filter to pick only today
        /// </summary>
        [LocalizableDescription(ResourceIdentifier.Enums_FilterTypes_Today)]
        Today = 3
    }
}

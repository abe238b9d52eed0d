/*
 * Lists the items that a print header or footer can show. Each item carries a
 * LocalizableDescription attribute, and its resource identifier supplies the item's display text.
 */
using EasyDirect.UI.CyreNia.Localization.Attributes;

namespace EasyDirect.UI.PH.Enums
{
    /// <summary>
    /// No explicit values are given, so members number from zero in declaration order, FreeText 0
    /// through InstrumentName 6, and reordering them changes any stored numeric value.
    /// </summary>
    public enum PrintHeaderFooterItem
    {
        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.DialogCreatePdfReportGeneratePdfPleaseEnterYourText)]
        FreeText,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.DialogCreatePdfReportGeneratePdfDate)]
        Date,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.DialogCreatePdfReportGeneratePdfTime)]
        Time,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.DialogCreatePdfReportGeneratePdfDateTime)]
        DateTime,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.InstrumentInfoViewModelInstrumentType)]
        InstrumentType,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.DialogAddInstrumentDeviceSerialNumber)]
        SerialNumber,

        [LocalizableDescription(EasyDirect.UI.CyreNia.Localization.ResourceIdentifier.GlobalDescriptionsInstrumentName)]
        InstrumentName
    }
}

namespace EasyDirect.UI.PH.Enums
{
    // Tab identifiers of the measurement view: each value is the id of the localized resource
    // that is the tab's header text (BaseTabViewModal.TabHeaderTextResourceId).

    /// <summary>
    /// Tabs of the pH mode.
    /// </summary>
    public enum PH_Tabs
    {
        Measurement = 202,
        Calibration = 203,
        Verification = 357,
        MultiMethodMeasurement = 444,
        MultiMethodCalibration = 456,
        MultiMethodVerification = 462
    }

    /// <summary>
    /// Tabs of the conductivity mode.
    /// </summary>
    public enum ConductivityTabs
    {
        Measurement = 204,
        Calibration = 205,
        MultiMethodMeasurement = 457,
        MultiMethodCalibration = 458
    }

    /// <summary>
    /// Tabs of the dissolved oxygen mode.
    /// </summary>
    public enum OxygenTabs
    {
        Measurement = 206,
        Calibration = 207,
        MultiMethodMeasurement = 459,
        MultiMethodCalibration = 460
    }

    /// <summary>
    /// Tabs of the pH/ion mode.
    /// </summary>
    public enum ISETabs
    {
        Measurement = 287,
        Calibration = 288
    }

    /// <summary>
    /// Tabs of the BOD/BCV mode (measurements only).
    /// </summary>
    public enum BatchTabs
    {
        Measurement = 224,
        MultiMethodMeasurement = 461
    }
}

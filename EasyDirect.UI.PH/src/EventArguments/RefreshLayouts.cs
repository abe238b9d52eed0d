using EasyDirect.Common.Enums;

namespace EasyDirect.UI.PH.EventArguments
{
    /// <summary>
    /// Notifiy the event that the default layout should be changed the updates contains; 
    /// <list type="number">
    /// <item><description>INSTRUMENT TYPE</description></item>
    /// <item><description>MEASURING MODES</description></item>
    /// <item><description>MEASURING TYPE</description></item>
    /// </list>
    /// </summary>
    public class RefreshLayouts
    {
        /// <summary>
        /// Gets the instrument type.
        /// </summary>
        /// <value>The instrument type.</value>
        public PhInstrumentType InstrumentType { get; private set; }

        /// <summary>
        /// Gets the measurement mode.
        /// </summary>
        /// <value>The measurement mode.</value>
        public MeasurementModes MeasurementMode { get; private set; }

        /// <summary>
        /// Gets the type of the measurement.
        /// </summary>
        /// <value>The type of the measurement.</value>
        public MeasurementTypes MeasurementType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RefreshLayouts"/> class.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        public RefreshLayouts(PhInstrumentType instrumentType, MeasurementModes measurementMode, MeasurementTypes measurementType)
        {
            // All three values are fixed at construction and only readable afterwards, so one
            // message describes a single layout change.
            InstrumentType = instrumentType;
            MeasurementMode = measurementMode;
            MeasurementType = measurementType;
        }
    }
}

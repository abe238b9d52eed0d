/*
 * Turns a ConnectionStates value into a pack URI string naming a colored LED image, for use in a
 * WPF binding, through a fixed lookup table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using EasyDirect.Common.Enums;

namespace EasyDirect.UI.PH.Utility
{
    [ExcludeFromCodeCoverage]
    public class ConnectionStateConverter : IValueConverter
    {
        /// <summary>
        /// The connected states show green; unknown, detecting and disabled show gray; every other state shows red.
        /// </summary>
        private readonly Dictionary<ConnectionStates, string> connectionStateMapping = new Dictionary<ConnectionStates, string>
        {
            { ConnectionStates.Connected, @"pack://application:,,,/Images/GreenLED.png" },
            { ConnectionStates.DisConnected, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.DeviceConnectionFailed, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.Reset, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.Unreachable, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.UnKnown, @"pack://application:,,,/Images/GrayLED.png" },
            { ConnectionStates.Ready, @"pack://application:,,,/Images/GreenLED.png" },
            { ConnectionStates.ReceivedData, @"pack://application:,,,/Images/GreenLED.png" },
            { ConnectionStates.Disconnecting, @"pack://application:,,,/Images/GreenLED.png" },
            { ConnectionStates.Detecting, @"pack://application:,,,/Images/GrayLED.png" },
            { ConnectionStates.DeviceDetected, @"pack://application:,,,/Images/GrayLED.png" },
            { ConnectionStates.Disabled, @"pack://application:,,,/Images/GrayLED.png" }
        };

        /// <summary>
        /// Any value other than null is cast to ConnectionStates and looked up with the indexer. A
        /// value of another type therefore fails the cast, and a state missing from the table
        /// throws KeyNotFoundException. For example, Disconnecting returns the green image and
        /// Reset returns the red one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value shows the gray UnKnown image.
            string stateString = connectionStateMapping[ConnectionStates.UnKnown];
            if (value != null)
            {
                ConnectionStates state = (ConnectionStates)value;
                stateString = connectionStateMapping[state];
            }

            return stateString;
        }

        /// <summary>
        /// Returns the value's text rather than a ConnectionStates, so it does not undo Convert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }
    }
}

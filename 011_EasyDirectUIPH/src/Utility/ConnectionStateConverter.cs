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
        /// Only Connected shows green; NoConnection shows gray and every other state shows red.
        /// </summary>
        private readonly Dictionary<ConnectionStates, string> connectionStateMapping = new Dictionary<ConnectionStates, string>
        {
            { ConnectionStates.Connected, @"pack://application:,,,/Images/GreenLED.png" },
            { ConnectionStates.DisConnected, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.Invalid, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.Reset, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.Unreachable, @"pack://application:,,,/Images/RedLED.png" },
            { ConnectionStates.NoConnection, @"pack://application:,,,/Images/GrayLED.png" }
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value shows the gray NoConnection image.
            string stateString = connectionStateMapping[ConnectionStates.NoConnection];
            if (value != null)
            {
                // A non-null value must be a ConnectionStates; any other type makes the cast
                // throw, and a state missing from the map makes the lookup throw.
                ConnectionStates state = (ConnectionStates)value;
                stateString = connectionStateMapping[state];
            }

            return stateString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }
    }
}

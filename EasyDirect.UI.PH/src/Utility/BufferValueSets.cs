/*
 * Holds one buffer standard value and one cell-constant millivolt reading, each with its unit, as
 * bindable properties that raise PropertyChanged on every set. The constructor takes both numbers
 * as text and parses them with the invariant culture; text that does not parse becomes 0.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace EasyDirect.UI.PH.Utility
{
    public class BufferValueSets : INotifyPropertyChanged
    {
        private double bufferStandardValue;
        private string bufferStandardUnit;

        public BufferValueSets(string bufferStandardValue, string bufferStandardUnit, string cellConstanstResultmV, string cellConstanstResultmVUnit)
        {
            BufferStandardUnit = bufferStandardUnit;
            // On success TryParse writes the field directly, so no change notification is raised
            // for a parsed value. NumberStyles.Any lets the invariant comma act as a group
            // separator, so "1,5" parses as 15 and "7.00" as 7.
            if (!double.TryParse(bufferStandardValue, NumberStyles.Any, CultureInfo.InvariantCulture, out this.bufferStandardValue))
            {
                // TryParse has already left 0 in the field; assigning through the property also
                // raises the notification.
                BufferStandardValue = 0;
            }

            CellConstanstResultmVUnit = cellConstanstResultmVUnit;
            // The millivolt reading follows the same parse-or-zero rule as the buffer value.
            if (!double.TryParse(cellConstanstResultmV, NumberStyles.Any, CultureInfo.InvariantCulture, out this.cellConstanstResultmV))
            {
                CellConstanstResultmV = 0;
            }
        }

        public string BufferStandardUnit
        {
            get
            {
                return bufferStandardUnit;
            }

            set
            {
                bufferStandardUnit = value;
                OnPropertyChanged("BufferStandardUnit");
            }
        }

        public double BufferStandardValue
        {
            get
            {
                return bufferStandardValue;
            }

            set
            {
                bufferStandardValue = value;
                OnPropertyChanged("BufferStandardValue");
            }
        }

        private double cellConstanstResultmV;
        public double CellConstanstResultmV
        {
            get { return cellConstanstResultmV; }
            set
            {
                cellConstanstResultmV = value;
                OnPropertyChanged("CellConstanstResultmV");
            }
        }

        private string cellConstanstResultmVUnit;
        public string CellConstanstResultmVUnit
        {
            get { return cellConstanstResultmVUnit; }
            set
            {
                cellConstanstResultmVUnit = value;
                OnPropertyChanged("CellConstanstResultmVUnit");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local so that a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

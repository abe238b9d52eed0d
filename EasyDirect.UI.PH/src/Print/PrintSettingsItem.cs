/*
 * Describes one print header or footer slot: which item to show, its text and its bold or italic
 * style, raising PropertyChanged on changes. Value is excluded from XML serialization; text set
 * while the slot is FreeText is mirrored into FreeText, which is serialized. Clone copies the
 * settings into a new instance.
 */
using EasyDirect.UI.PH.Enums;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EasyDirect.UI.PH.Print
{
    [Serializable]
    public class PrintSettingsItem:INotifyPropertyChanged
    {
        private PrintHeaderFooterItem selectedItem;

        private string value;
        private string freeText;
        private bool isBold;
        private bool isItalic;

        public PrintHeaderFooterItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Compares before assigning, so a notification fires only on an actual change; the
                // other setters notify on every set.
                if (!selectedItem.Equals(value))
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        [XmlIgnore]
        public string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
                // Mirroring depends on SelectedItem at the moment Value is set, so SelectedItem
                // has to be assigned first.
                if (SelectedItem == PrintHeaderFooterItem.FreeText)
                {
                    FreeText = value;
                }
                OnPropertyChanged(nameof(Value));
            }
        }

        public string FreeText
        {
            get { return freeText; }
            set { freeText = value; OnPropertyChanged(nameof(FreeText)); }
        }

        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; OnPropertyChanged(nameof(IsBold)); }
        }

        public bool IsItalic
        {
            get { return isItalic; }
            set { isItalic = value; OnPropertyChanged(nameof(IsItalic)); }
        }

        public PrintSettingsItem Clone()
        {
            // SelectedItem is set before Value here, so for a FreeText slot the copied Value is
            // mirrored into FreeText again; the clone starts with no PropertyChanged subscribers.
            return new PrintSettingsItem()
            {
                FreeText = this.FreeText,
                SelectedItem = this.SelectedItem,
                IsBold = this.IsBold,
                IsItalic = this.IsItalic,
                Value = this.Value,
            };
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Fire when a property value chagnes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fire propertychanged event for a given property
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

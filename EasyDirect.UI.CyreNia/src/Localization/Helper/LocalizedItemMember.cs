/*
 * Exposes one localized string, chosen by resource id, as both a WPF dependency property and an
 * INotifyPropertyChanged property. The constructor binds Value to the matching Resource property
 * of the shared resources object when it exists, and otherwise sets it empty. Each change to
 * Value, whether from the binding or a direct set, passes through the property-changed callback,
 * which raises PropertyChanged for "Value".
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace EasyDirect.UI.CyreNia.Localization.Helper
{
    public class LocalizedItemMember : DependencyObject, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Registering the callback here is what ties dependency-property changes to the
        /// INotifyPropertyChanged event.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
                                                                                                "Value",
                                                                                                typeof(string),
                                                                                                typeof(LocalizedItemMember),
                                                                                                new PropertyMetadata(null, ValuePropertyChangedCallback));

        private readonly int resourceId;

        #endregion Fields

        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion Events

        #region Constructors

        public LocalizedItemMember(int resourceId)
        {
            this.resourceId = resourceId;
            // Id 5 gives "Resource0005", the same naming LocalizationService uses.
            var resourceIdentifier = String.Format(CultureInfo.InvariantCulture, "Resource{0:D4}", resourceId);
            var localizationService = LocalizationService.Instance;
            if (localizationService.Resources.GetType().GetProperty(resourceIdentifier) != null)
            {
                var binding = new System.Windows.Data.Binding(resourceIdentifier) { Source = localizationService.Resources };
                BindingOperations.SetBinding(this, ValueProperty, binding);
            }
            else
            {
                // With no such property the member stays unbound and shows nothing, while
                // ResourceId still records the id.
                this.Value = string.Empty;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The cast guards against other objects, and the old and new values are not inspected.
        /// </summary>
        private static void ValuePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            LocalizedItemMember member = dependencyObject as LocalizedItemMember;
            if (member != null)
            {
                member.RaisePropertyChanged("Value");
            }
        }

        #endregion Methods

        #region Properties

        public string Value
        {
            get { return (String)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public int ResourceId
        {
            get { return this.resourceId; }
        }

        #endregion Properties

        #region Events

        private void RaisePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }
        #endregion Events
    }
}

/*
 * Wraps a value with the text to show for it, so lists of enum values or cultures can be bound
 * with a display member. The id constructor checks the shared resources object for a property
 * named Resource plus the four-digit id. If that property exists, DisplayValue is bound to it;
 * otherwise the supplied function computes a fixed text from the value. The plain constructor
 * takes ready text and leaves ResourceId at zero.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Exceptions;

using EasyDirect.UI.CyreNia.Localization.Utility;

namespace EasyDirect.UI.CyreNia.Localization.Helper
{
    public class LocalizedEnumItemMember : DependencyObject
    {
        #region Fields

        public static readonly DependencyProperty DisplayValueProperty = DependencyProperty.Register(
                                                                                                "DisplayValue",
                                                                                                typeof(object),
                                                                                                typeof(LocalizedEnumItemMember),
                                                                                                new PropertyMetadata(null));

        private readonly object value;

        private readonly int resourceId;

        #endregion Fields

        #region Constructors

        public LocalizedEnumItemMember(
            object value, int resourceId, Func<object, String> defaultStringFunction)
        {
            // The fallback function is required even when a resource property exists, because the
            // check happens before it is known which branch runs.
            ContractChecks.Requires<EasyDirectFatalException>(defaultStringFunction != null, "defaultStringFunction is null");

            this.value = value;
            this.resourceId = resourceId;
            // Id 42 gives "Resource0042"; ids of five or more digits are not padded, such as
            // "Resource12345".
            var resourceIdentifier = string.Format(CultureInfo.InvariantCulture, "Resource{0:D4}", resourceId);
            var localizationService = LocalizationService.Instance;
            if (localizationService.Resources.GetType().GetProperty(resourceIdentifier) != null)
            {
                // A binding rather than a copied string, so DisplayValue reads the shared property
                // through WPF and picks up later values if that object reports changes.
                var binding = new System.Windows.Data.Binding(resourceIdentifier) { Source = localizationService.Resources };
                BindingOperations.SetBinding(this, DisplayValueProperty, binding);
            }
            else
            {
                this.DisplayValue = defaultStringFunction(value);
            }
        }

        public LocalizedEnumItemMember(object value, string displayValue)
        {
            this.value = value;
            this.DisplayValue = displayValue;
        }
        #endregion Constructors

        #region Properties
        public object DisplayValue
        {
            get { return this.GetValue(DisplayValueProperty); }
            set { this.SetValue(DisplayValueProperty, value); }
        }

        public object Value
        {
            get { return this.value; }
        }

        public int ResourceId
        {
            get { return this.resourceId; }
        }

        #endregion Properties
    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;

using EasyDirect.UI.CyreNia.Localization.Attributes;

namespace EasyDirect.UI.CyreNia.Localization.Utility
{
    /// <summary>
    /// Maps enum members to display text through their LocalizableDescription or Description
    /// attribute.
    /// </summary>
    public static class EnumExtension
    {
        #region Methods

        /// <summary>
        /// Gets the text for a corresponding enum value from the resource file.
        /// </summary>
        /// <param name="enumValue">
        /// The enum value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/> for an enum value in the current culture.
        /// </returns>
        public static string GetLocalizedString(this Enum enumValue)
        {
            ContractChecks.Requires<EasyDirectFatalException>(enumValue != null, "enumValue is null");

            string localizedString = string.Empty;
            // Get the enum field name for the value.
            FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            if (fieldInfo != null)
            {
                // Get the values from the attribute.
                LocalizableDescriptionAttribute attribute = fieldInfo.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), true).OfType<LocalizableDescriptionAttribute>().FirstOrDefault();
                if (attribute != null)
                {
                    // An empty text from the current culture also falls back to the member name.
                    localizedString = LocalizationService.Instance.GetLocalizedString((int)attribute.ResourceId);
                }
            }

            return string.IsNullOrEmpty(localizedString) ? enumValue.ToString() : localizedString;
        }

        public static string GetInvariantString(this Enum enumValue)
        {
            ContractChecks.Requires<EasyDirectFatalException>(enumValue != null, "enumValue is null");

            string localizedString = string.Empty;
            // Get the enum field name for the value.
            FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            if (fieldInfo != null)
            {
                // Get the values from the attribute.
                LocalizableDescriptionAttribute attribute = fieldInfo.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), true).OfType<LocalizableDescriptionAttribute>().FirstOrDefault();
                if (attribute != null)
                {
                    // Uses the configured default culture without English fallback, so a missing
                    // text there throws instead of returning the member name.
                    localizedString = LocalizationService.Instance.GetLocalizedResourceString((int)attribute.ResourceId, ConfigurationHelper.ApplicationDefaultCulture);
                }
            }

            return string.IsNullOrEmpty(localizedString) ? enumValue.ToString() : localizedString;
        }

        /// <summary>
        /// Uses the plain Description attribute, with no localization.
        /// </summary>
        public static string GetDescriptionString(this Enum enumValue)
        {
            ContractChecks.Requires<EasyDirectFatalException>(enumValue != null, "enumValue is null");

            string localizedString = string.Empty;
            // Get the enum field name for the value.
            FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            if (fieldInfo != null)
            {
                // Get the values from the attribute.
                DescriptionAttribute attribute = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>().FirstOrDefault();
                if (attribute != null)
                {
                    localizedString = attribute.Description;
                }
            }

            return string.IsNullOrEmpty(localizedString) ? enumValue.ToString() : localizedString;
        }

        #endregion Methods
    }
}

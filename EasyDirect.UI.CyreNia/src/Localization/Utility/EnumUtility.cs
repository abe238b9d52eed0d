/*
 * Builds the display items for every value of an enum type. Values marked with a
 * LocalizableDescriptionAttribute get a member bound to their resource text, with the value's name
 * as fallback, and the rest get a member showing only their name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EasyDirect.UI.CyreNia.Localization.Attributes;
using EasyDirect.UI.CyreNia.Localization.Helper;

namespace EasyDirect.UI.CyreNia.Localization.Utility
{
    public static class EnumUtility
    {
        public static object[] GetLocalizedDisplayName(Type enumType)
        {
            var localizedItems = new List<LocalizedEnumItemMember>();

            // Enum.GetValues throws for a type that is not an enum, so callers such as the
            // converter check IsEnum first.
            foreach (var enumValue in Enum.GetValues(enumType).Cast<object>())
            {
                // Get the enum field name for the value.
                var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
                if (fieldInfo != null)
                {
                    // Get the values from the attribute.
                    if (fieldInfo.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), false).FirstOrDefault() is LocalizableDescriptionAttribute attribute)
                    {
                        // The fallback uses ToString, so a value whose resource property does not
                        // exist shows its enum name.
                        localizedItems.Add(new LocalizedEnumItemMember(enumValue, (int)attribute.ResourceId, obj => obj.ToString()));
                    }
                    else
                    {
                        localizedItems.Add(new LocalizedEnumItemMember(enumValue, enumValue.ToString()));
                    }
                }
            }
            return localizedItems.ToArray<object>();
        }
    }
}

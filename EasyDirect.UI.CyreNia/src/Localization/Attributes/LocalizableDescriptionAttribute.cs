/*
 * Carries a ResourceIdentifier on an enum field or any other target, so reflection code can cast
 * it to int and look up that string in the shared localized resources.
 */
using System;

namespace EasyDirect.UI.CyreNia.Localization.Attributes
{
    /// <summary>
    /// Single, non-inherited use keeps the FirstOrDefault lookups on this attribute unambiguous.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    public sealed class LocalizableDescriptionAttribute : Attribute
    {
        #region Fields

        private readonly ResourceIdentifier resourceId;

        #endregion Fields

        #region Constructors

        public LocalizableDescriptionAttribute(ResourceIdentifier resourceId)
        {
            this.resourceId = resourceId;
        }

        #endregion Constructors

        #region Properties

        public ResourceIdentifier ResourceId
        {
            get { return this.resourceId; }
        }

        #endregion Properties
    }
}

/*
 * Keeps localized string tables loaded from a resource directory, plus one LocalizedResources
 * object whose properties named Resource plus a number hold the text for the current culture. The
 * constructor loads the tables from the static path, so SetResourcePath has to run before Instance
 * is first read. Assigning a loaded culture to CurrentCulture switches the table, rewrites those
 * properties with English as fallback and raises PropertyChanged. The item members and converters
 * then read or bind those properties by name, while lookups by id go either through the properties
 * or straight to the tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

using EasyDirect.UI.CyreNia.Localization.LocalizationFiles;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;

using TELVANOR.Localization.WPF;

namespace EasyDirect.UI.CyreNia.Localization
{
    public class LocalizationService : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Base name of the resource files, handed to the manager together with the directory.
        /// </summary>
        private const string ResourceFileName = "Resources";

        private const string ResourceRelativePath = "Localization\\LocalizationFiles";

        /// <summary>
        /// Read only by the constructor, so changes made after the instance exists have no effect
        /// on it.
        /// </summary>
        private static string resourcePath = ResourceRelativePath;

        private static LocalizationService instance;

        private readonly TELVANORResourceManager resourceManager;

        /// <summary>
        /// Snapshot of the cultures found when loading; CurrentCulture accepts only these.
        /// </summary>
        private readonly List<CultureInfo> availableCulture;

        /// <summary>
        /// One object for the service's lifetime; its properties are overwritten in place, so
        /// bindings created against it keep referring to the same source.
        /// </summary>
        private readonly LocalizedResources localizedResources;

        #endregion Fields

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Methods

        /// <summary>
        /// For example, a path of C:\App yields C:\App\Localization\LocalizationFiles through
        /// Path.Combine.
        /// </summary>
        public static void SetResourcePath(string path)
        {
            resourcePath = Path.Combine(path, ResourceRelativePath);
        }

        /// <summary>
        /// The resource properties are not filled here; UpdateResources writes them only when
        /// CurrentCulture is assigned.
        /// </summary>
        public LocalizationService()
        {
            this.resourceManager = new TELVANORResourceManager();
            this.resourceManager.LoadResources(resourcePath, ResourceFileName, EnumResourceType.Combined);

            this.availableCulture = new List<CultureInfo>(this.resourceManager.GetAvailableCultures());
            this.localizedResources = new LocalizedResources();
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Created on first read and then cached; a service placed in the WPF application's
        /// resources is preferred over a new one.
        /// </summary>
        public static LocalizationService Instance
        {
            get
            {
                if (instance == null)
                {
                    // When an application exists, its stored entry is taken as is and no new
                    // service is built.
                    if (!TryGetApplicationInstance(out instance))
                    {
                        instance = new LocalizationService();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Reads the instance from the running application's resources; false when there is no
        /// application. A host without WPF (the service under Mono has no PresentationFramework)
        /// cannot compile this method and counts as having no application.
        /// </summary>
        private static bool TryGetApplicationInstance(out LocalizationService service)
        {
            service = null;
            try
            {
                return TryGetWpfApplicationInstance(out service);
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>
        /// Kept out of line so that the WPF types are resolved when this method is compiled on its
        /// first call, which happens inside the caller's try block, not when the caller itself is
        /// compiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetWpfApplicationInstance(out LocalizationService service)
        {
            service = null;
            if (Application.Current == null)
            {
                return false;
            }

            service = Application.Current.Resources["LocalizationServiceInstance"] as LocalizationService;
            return true;
        }

        public CultureInfo CurrentCulture
        {
            get { return this.resourceManager.CurrentCulture; }
            set
            {
                // Contains uses CultureInfo equality, so a culture created from the same name,
                // such as new CultureInfo("de-DE"), is accepted.
                if (this.availableCulture != null && this.availableCulture.Contains(value))
                {
                    // Assigning the culture already active does nothing, so there is no rewrite
                    // and no event.
                    if (this.resourceManager != null && !this.resourceManager.CurrentCulture.Equals(value))
                    {
                        this.resourceManager.CurrentCulture = value;
                        this.UpdateResources();
                        this.OnPropertyChanged();
                    }
                }
                else
                {
                    // A culture that was not loaded, or null, leaves the culture unchanged but
                    // still rewrites the properties from the current table, without raising
                    // PropertyChanged.
                    this.UpdateResources();
                }
            }
        }

        public LocalizedResources Resources
        {
            get { return this.localizedResources; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Walks every public property of the resources object and writes the text for those whose
        /// name ends in a number, taking the current table first, then English, then an empty
        /// string.
        /// </summary>
        private void UpdateResources()
        {
            var propertyInfos = Resources.GetType().GetProperties();
            var localResource = this.resourceManager[this.CurrentCulture];
            var fallbackResource = this.resourceManager[new CultureInfo("en")];
            foreach (var propertyInfo in propertyInfos)
            {
                // TrimStart removes any leading characters among the letters of "Resource", so
                // "Resource0042" leaves "0042", parsed as 42; properties whose remainder is not a
                // number are skipped.
                if (int.TryParse(propertyInfo.Name.TrimStart("Resource".ToCharArray()), out var resourceId))
                {
                    // Table keys are the plain number, so id 42 is looked up as "42", not "0042".
                    var resourceIdentifier = resourceId.ToString(CultureInfo.InvariantCulture);
                    string value = string.Empty;
                    if (localResource != null && localResource.Contains(resourceIdentifier) && localResource[resourceIdentifier] != null)
                    {
                        value = localResource[resourceIdentifier].Value as string;
                    }
                    else if (fallbackResource != null && fallbackResource.Contains(resourceIdentifier) && fallbackResource[resourceIdentifier] != null)
                    {
                        value = fallbackResource[resourceIdentifier].Value as string;
                    }

                    // A null from the as-cast, as for a non-string entry, also ends up as an empty
                    // string.
                    if (String.IsNullOrEmpty(value))
                    {
                        value = string.Empty;
                    }

                    propertyInfo.SetValue(this.Resources, value, null);
                }
            }
        }

        /// <summary>
        /// Builds one display item per loaded culture; each shows the current table's text for the
        /// culture's resource id, or a language name when no matching property exists.
        /// </summary>
        public IEnumerable<Helper.LocalizedEnumItemMember> GetLocalizedAvailableCultures()
        {
            var localizedItems = new List<Helper.LocalizedEnumItemMember>();

            foreach (var culture in this.availableCulture)
            {
                // The current table maps the culture name, such as "de-DE", to a resource id; when
                // that does not parse, resourceId stays 0 and the member looks for Resource0000.
                int.TryParse(this.resourceManager[this.CurrentCulture].GetResourceIdByIdentifier(culture.Name), out var resourceId);
                // Fallback text is the native name from ResourceFileMap, such as "Deutsch" for
                // "de-DE", else the culture's DisplayName; an object that is not a CultureInfo
                // gives null.
                var member = new Helper.LocalizedEnumItemMember(culture, resourceId, obj =>
                                                                                          {
                                                                                              CultureInfo info = obj as CultureInfo;
                                                                                              if (info == null)
                                                                                              {
                                                                                                  return null;   
                                                                                              }

                                                                                              if (ResourceFileMap.ResourceTagToLanguageMap.ContainsKey(info.Name))
                                                                                              {
                                                                                                  return ResourceFileMap.ResourceTagToLanguageMap[info.Name];
                                                                                              }
                                                                                              return info.DisplayName;
                                                                                          });
                localizedItems.Add(member);
            }

            return localizedItems;
        }

        /// <summary>
        /// Returns the table text for an id directly, without going through the resource
        /// properties.
        /// </summary>
        public string GetLocalizedResourceString(int resourceId, CultureInfo culture = null)
        {
            var resourceIdentifier = resourceId.ToString(CultureInfo.InvariantCulture);
            var fallbackResource = this.resourceManager[new CultureInfo("en")];
            string value;
            // Without an explicit culture the current table is tried first and English second; an
            // id found in neither throws.
            if (culture == null)
            {
                var localResource = this.resourceManager[this.CurrentCulture];
                if (localResource != null && localResource.Contains(resourceIdentifier) && localResource[resourceIdentifier] != null)
                {
                    value = localResource[resourceIdentifier].Value as string;
                }
                else if (fallbackResource != null && fallbackResource.Contains(resourceIdentifier) && fallbackResource[resourceIdentifier] != null)
                {
                    value = fallbackResource[resourceIdentifier].Value as string;
                }
                else
                {
                    throw new EasyDirectException("Default culture is not supported by EasyDirect.");
                }
            }
            else
            {
                // With an explicit culture only that culture's table is used, with no English
                // fallback, so a missing entry throws with the culture's display name.
                var localResource = this.resourceManager[culture];
                if (localResource != null && localResource[resourceIdentifier] != null)
                {
                    value = localResource[resourceIdentifier].Value as string;
                }
                else
                {
                    throw new EasyDirectException("Passed culture (" + culture.DisplayName + ") is not supported by EasyDirect.");
                }
            }

            return value;
        }

        /// <summary>
        /// Reads the cached property instead of the table, so the result reflects the last
        /// UpdateResources; id 7 reads Resource0007, and an id with no property gives an empty
        /// string.
        /// </summary>
        public string GetLocalizedString(int resourceId)
        {
            var resourceIdentifier = string.Format(CultureInfo.InvariantCulture, "Resource{0:D4}", resourceId);
            var propertyInfo = Resources.GetType().GetProperty(resourceIdentifier);
            return propertyInfo == null ? string.Empty : propertyInfo.GetValue(Resources, null) as String;
        }

        /// <summary>
        /// Takes a property selector such as r =&gt; r.Resource0042 and returns 42, or 0 when the
        /// body is not a property access or its name has no number.
        /// </summary>
        public int GetLocalizationResourceId(Expression<Func<LocalizedResources, object>> exp)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exp != null, "exp is null");

            int resourceId;
            string resourceIdentifier = String.Empty;
            // A lambda returning object wraps a value-type property in a Convert node, so the
            // member sits in the operand; string properties appear directly as the body.
            if (exp.Body is UnaryExpression unaryExpression)
            {
                if (unaryExpression.Operand is MemberExpression memberExpression)
                {
                    resourceIdentifier = memberExpression.Member.Name;
                }
            }
            else if (exp.Body is MemberExpression memberExpression)
            {
                resourceIdentifier = memberExpression.Member.Name;
            }
            resourceIdentifier = resourceIdentifier.TrimStart("Resource".ToCharArray());

            int.TryParse(resourceIdentifier, out resourceId);
            return resourceId;
        }

        #endregion Methods
    }
}

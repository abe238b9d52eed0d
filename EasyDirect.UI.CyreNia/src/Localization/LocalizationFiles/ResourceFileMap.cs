/*
 * Maps culture names to the language names shown for them when no localized resource text exists
 * for a culture.
 */
using System.Collections.Generic;

namespace EasyDirect.UI.CyreNia.Localization.LocalizationFiles
{
    public static class ResourceFileMap
    {
        /// <summary>
        /// Keys are matched against CultureInfo.Name with the dictionary's default case-sensitive
        /// comparison, so "fr-FR" matches but "fr" or "FR-fr" falls through to the culture's own
        /// DisplayName. The setter lets callers replace the whole map, and the dictionary itself
        /// can be edited; either change affects cultures listed afterwards. Names are written in
        /// each language itself, so the choice list reads the same whatever UI culture is active.
        /// </summary>
        public static Dictionary<string, string> ResourceTagToLanguageMap { get; set; } = new Dictionary<string, string>()
                                                                                          {
                                                                                              {"en", "English"},
                                                                                              {"fr-FR", "Français"},
                                                                                              {"it-IT", "Italiano"},
                                                                                              {"de-DE", "Deutsch"},
                                                                                              {"zh-Hans", "中文"},
                                                                                              {"ja-JP", "日本語"},
                                                                                              {"ru-RU", "русский"},
                                                                                              {"pt-PT", "Português"},
                                                                                              {"es-ES", "Español"},
                                                                                              {"ko-KR", "한국어"},
                                                                                              {"th-TH", "ภาษาไทย"},
                                                                                              {"pl-PL", "Polski"}
                                                                                          };
    }
}

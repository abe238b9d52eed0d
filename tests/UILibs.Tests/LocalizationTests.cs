/*
 * Checks the localization service against the resource files beside the test assembly. It reads
 * one resource number in the current culture and in English, expects a failure for a culture with
 * no texts, and checks enum captions taken from their descriptions. The static constructor sets
 * the resource path once, before any test reads LocalizationService.Instance.
 */
using System.Globalization;
using System.IO;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.CyreNia.Localization;
using EasyDirect.UI.CyreNia.Localization.Utility;
using Xunit;

namespace UILibs.Tests
{
    /// <summary>
    /// Texts as the service and the app read them: the resource files next to the program
    /// (Localization\LocalizationFiles), loaded once by the LocalizationService.
    /// </summary>
    public class LocalizationTests
    {
        static LocalizationTests()
        {
            LocalizationService.SetResourcePath(Path.GetDirectoryName(typeof(LocalizationTests).Assembly.Location));
        }

        [Fact]
        public void ResourceId_IsReadFromTheEnglishResourceFile()
        {
            var service = LocalizationService.Instance;

            Assert.Equal(new CultureInfo("en"), service.CurrentCulture);
            Assert.Equal("Today", service.GetLocalizedResourceString(259));
            Assert.Equal("Today", service.GetLocalizedResourceString(259, new CultureInfo("en")));
            // Asking for fr-FR throws EasyDirectException instead of falling back to English.
            Assert.Throws<EasyDirect.Common.Exceptions.EasyDirectException>(() => service.GetLocalizedResourceString(259, new CultureInfo("fr-FR")));
        }

        [Fact]
        public void EnumCaption_ComesFromItsLocalizableDescription()
        {
            Assert.Equal("Period", FilterTypes.BetweenDateTime.GetLocalizedString());
            Assert.Equal("Last No. of Days", FilterTypes.LastNumberOfDays.GetLocalizedString());
            Assert.Equal("Today", FilterTypes.Today.GetLocalizedString());
        }
    }
}

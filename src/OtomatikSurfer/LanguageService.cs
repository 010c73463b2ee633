/*
 * Applies the culture saved under the executable config's Language setting to the current thread,
 * or the given fallback name when that key is missing or empty.
 */
using System.Configuration;
using System.Globalization;
using System.Threading;

namespace OtomatikSurfer
{
    static class LanguageService
    {
        // The saved language is the "Language" key of App.config's appSettings.
        public static void LoadAndApplySavedLanguage(string varsayilan)
        {
            var dil = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["Language"];
            var kultur = new CultureInfo(dil == null || dil.Value == "" ? varsayilan : dil.Value);
            Thread.CurrentThread.CurrentCulture = kultur;
            Thread.CurrentThread.CurrentUICulture = kultur;
            // These defaults also reach threads started later, which the two lines above do not.
            CultureInfo.DefaultThreadCurrentCulture = kultur;
            CultureInfo.DefaultThreadCurrentUICulture = kultur;
        }
    }
}

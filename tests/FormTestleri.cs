/*
 * Checks that a saved culture is applied and a blank one falls back, that LoadHtml writes the
 * markup to a temporary file named harita_ and loads its file address, and that closing the viewer
 * only hides it until SetApplicationClosing is called.
 */
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using CefSharp.WinForms;
using OtomatikSurfer;
using Xunit;

namespace Tests
{
    public class FormTestleri
    {
        [Fact]
        public void KayitliDilUygulanir()
        {
            var ayar = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The indexer gives null when the config has no Language entry, so this line needs one
            // to exist.
            ayar.AppSettings.Settings["Language"].Value = "en-US";
            ayar.Save();
            try
            {
                LanguageService.LoadAndApplySavedLanguage("tr-TR");
                Assert.Equal("en-US", CultureInfo.CurrentUICulture.Name);
                Assert.Equal("en-US", CultureInfo.DefaultThreadCurrentCulture.Name);
            }
            finally
            {
                // Blanked in finally so a failed assertion does not leave en-US saved.
                ayar.AppSettings.Settings["Language"].Value = "";
                ayar.Save();
            }
            LanguageService.LoadAndApplySavedLanguage("tr-TR");
            Assert.Equal("tr-TR", CultureInfo.CurrentCulture.Name);
        }

        [Fact]
        public void LoadHtmlGeciciDosyayiTarayiciyaYukler()
        {
            using (var form = new HtmlViewerForm())
            {
                form.LoadHtml("<p>harita</p>");
                // With the CefSharp stub, Text is the last address given to Load.
                string adres = form.Controls.OfType<ChromiumWebBrowser>().Single().Text;
                Assert.StartsWith("file:///", adres);
                string dosya = adres.Substring("file:///".Length);
                Assert.StartsWith("harita_", Path.GetFileName(dosya));
                Assert.Equal("<p>harita</p>", File.ReadAllText(dosya));
            }
        }

        [Fact]
        public void HaritaXIleGizlenirProgramlaKapanir()
        {
            var form = new HtmlViewerForm();
            form.Show();
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            form.SetApplicationClosing();
            form.Close();
            Assert.True(form.IsDisposed);
        }
    }
}

/*
 * Runs Yardimci's wait helpers against headless Chromium through both the Edge and Chrome drivers,
 * on a temporary page whose div appears and whose button is enabled a second after loading. A
 * refresh before each wait restores the empty, disabled state, so every helper waits afresh. The
 * last test runs a copy of sleep named msedgedriver and expects SayfalariKapatma to end it.
 */
using System.Diagnostics;
using System.IO;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Chromium;
using OpenQA.Selenium.Edge;
using OtomatikSurfer;
using Xunit;

namespace Tests
{
    public class YardimciTestleri
    {
        // A page whose element appears and whose button is enabled a second after loading.
        private static readonly string Sayfa = Yaz("sayfa.html", "<button id='b' disabled>Tamam</button><script>setTimeout(function () {"
            + " var d = document.createElement('div'); d.id = 'g'; d.className = 'gec'; d.textContent = 'geldi';"
            + " document.body.appendChild(d); document.getElementById('b').disabled = false; }, 1000);</script>");

        private static string Yaz(string ad, string icerik)
        {
            string yol = Path.Combine(Path.GetTempPath(), ad);
            File.WriteAllText(yol, icerik);
            return new System.Uri(yol).AbsoluteUri;
        }

        private static T Secenekler<T>(T secenek) where T : ChromiumOptions
        {
            // Edge and Chrome options both start the same Chromium binary.
            secenek.BinaryLocation = "/usr/bin/chromium";
            // Each call makes a new profile folder beside a new empty temporary file, so sessions
            // share no profile.
            secenek.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--user-data-dir=" + Directory.CreateDirectory(Path.GetTempFileName() + ".d").FullName);
            return secenek;
        }

        [Fact]
        public void EdgeBeklemeleri()
        {
            // The Edge driver binary is taken from the repository's stubs folder.
            var servis = EdgeDriverService.CreateDefaultService(Path.Combine(Veritabani.Kok, "stubs"), "msedgedriver");
            using (var driver = new EdgeDriver(servis, Secenekler(new EdgeOptions())))
            {
                driver.Navigate().GoToUrl(Sayfa);
                Yardimci.SayfalariBekleme(driver, "//div[@id='g']");
                driver.Navigate().Refresh();
                Yardimci.SayfalariBeklemecss(driver, "div.gec");
                driver.Navigate().Refresh();
                Yardimci.butonbekle(driver, "//button[@id='b']");
                driver.Navigate().Refresh();
                Yardimci.BeklemeEdgeClick(driver, "//button[@id='b']");
                Assert.True(driver.FindElement(By.Id("b")).Enabled);
            }
        }

        [Fact]
        public void ChromeBeklemeleri()
        {
            var servis = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            using (var driver = new ChromeDriver(servis, Secenekler(new ChromeOptions())))
            {
                driver.Navigate().GoToUrl(Sayfa);
                Yardimci.SayfalariBeklemechrome(driver, "//div[@id='g']");
                driver.Navigate().Refresh();
                Yardimci.BeklemeChromeClick(driver, "//button[@id='b']");
                Assert.True(driver.FindElement(By.Id("b")).Enabled);
                // A locator that never matches must end in WebDriverTimeoutException.
                Assert.Throws<WebDriverTimeoutException>(() => Yardimci.SayfalariBeklemechrome(driver, "//div[@id='yok']"));
            }
        }

        [Fact]
        public void SayfalariKapatmaEdgeSurucusunuKapatir()
        {
            string kopya = Path.Combine(Path.GetTempPath(), "msedgedriver");
            // The name msedgedriver is what SayfalariKapatma is expected to find; overwriting
            // allows reruns.
            File.Copy("/bin/sleep", kopya, true);
            using (var surec = Process.Start(kopya, "60"))
            {
                Yardimci.SayfalariKapatma();
                // This is false if the process is still running after five seconds, which fails
                // the test.
                Assert.True(surec.WaitForExit(5000));
            }
        }
    }
}

/*
 * Login form tests sharing the veritabani fixture. Pencere collects messages in a list instead of
 * message boxes. The last test drives the overlay with real key presses sent by xdotool and checks
 * its rendered pixels.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DefineRotakullanici;
using OtomatikSurfer;
using Xunit;

namespace Tests
{
    [Collection("veritabani")]
    public class GirisTestleri
    {
        private readonly Veritabani vt;
        private readonly List<string> mesajlar = new List<string>();

        public GirisTestleri(Veritabani vt)
        {
            this.vt = vt;
        }

        private giris Pencere(string ad, string sifre)
        {
            // The initializer runs after the constructor, so Mesaj and the text box values replace
            // the defaults and the saved settings.
            var form = new giris { Mesaj = mesajlar.Add };
            // Index order follows the AddRange call: name box first, password box second.
            var kutular = form.Controls.OfType<TextBox>().ToArray();
            kutular[0].Text = ad;
            kutular[1].Text = sifre;
            return form;
        }

        [Fact]
        public void GirisKullaniciyiDenetler()
        {
            vt.Calistir("INSERT INTO dbo.kullanici (kullaniciadi, sifre) VALUES (@p0, @p1)", "mehmet", "1234");
            using (var bos = Pencere("mehmet", ""))
            using (var yanlis = Pencere("mehmet", "4321"))
            using (var dogru = Pencere("mehmet", "1234"))
            {
                Assert.False(bos.GirisYap());
                Assert.False(yanlis.GirisYap());
                Assert.False(yanlis.Controls.OfType<CheckBox>().Single().Enabled);
                // One message comes from the empty-field check and one from the failed lookup.
                Assert.Equal(2, mesajlar.Count);
                Assert.True(dogru.GirisYap());
                Assert.True(dogru.Controls.OfType<CheckBox>().Single().Enabled);
                Assert.Equal("mehmet", Settings1.Default.kullanici);
                Assert.Equal("1234", Settings1.Default.sifre);
            }
        }

        [Fact]
        public void SurumBildirimiYalnizYeniEtkinSurumde()
        {
            vt.Calistir("INSERT INTO dbo.kullanici (kullaniciadi, sifre) VALUES (@p0, @p1)", "zeynep", "abc");
            vt.Calistir("DELETE FROM dbo.versiyon");
            // Row 1 is inactive, so its ver 9 is never compared; only row 2 decides, giving no
            // notice at ver 1 and one at ver 2.
            vt.Calistir("INSERT INTO dbo.versiyon (ID, ver, aktiflik, url) VALUES (@p0, @p1, @p2, @p3)", 1, 9, false, "http://eski");
            vt.Calistir("INSERT INTO dbo.versiyon (ID, ver, aktiflik, url) VALUES (@p0, @p1, @p2, @p3)", 2, 1, true, "http://yeni");
            using (var form = Pencere("zeynep", "abc"))
            {
                Assert.True(form.GirisYap());
                Assert.Empty(mesajlar);
                vt.Calistir("UPDATE dbo.versiyon SET ver = @p0 WHERE ID = @p1", 2, 2);
                Assert.True(form.GirisYap());
                Assert.Contains("http://yeni", Assert.Single(mesajlar));
            }
        }

        [Fact]
        public void TuslarKareyeUlasir()
        {
            vt.Calistir("INSERT INTO dbo.kullanici (kullaniciadi, sifre) VALUES (@p0, @p1)", "kare", "px");
            // Not in a using block: Close in finally disposes the shown form and, through
            // FormClosed, closes the overlay, which the last assertion checks.
            var form = Pencere("kare", "px");
            try
            {
                form.GirisYap();
                form.Show();
                // Raises CheckedChanged, which creates and shows the overlay and focuses the
                // checkbox so the keys reach this form.
                form.Controls.OfType<CheckBox>().Single().Checked = true;
                var kare = Application.OpenForms.OfType<OverlayForm>().Single();
                Bas("F3", 100, 100);
                Bas("F4", 300, 250);
                using (var resim = new Bitmap(kare.Width, kare.Height))
                {
                    kare.DrawToBitmap(resim, new Rectangle(Point.Empty, kare.Size));
                    // With F3 at (100,100) and F4 at (300,250), (100,175) lies on the left edge
                    // and (200,250) on the bottom edge, while (200,175) is inside and must not be
                    // red.
                    Assert.Equal(Color.Red.ToArgb(), resim.GetPixel(100, 175).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), resim.GetPixel(200, 250).ToArgb());
                    Assert.NotEqual(Color.Red.ToArgb(), resim.GetPixel(200, 175).ToArgb());
                }
            }
            finally
            {
                form.Close();
            }
            Assert.Empty(Application.OpenForms.OfType<OverlayForm>());
        }

        /// <summary>
        /// Pumps the message loop ten times, 20 ms apart, so the KeyDown handler runs before the
        /// caller draws the overlay.
        /// </summary>
        private static void Bas(string tus, int x, int y)
        {
            Cursor.Position = new Point(x, y);
            Process.Start("xdotool", "key " + tus).WaitForExit();
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(20);
                Application.DoEvents();
            }
        }
    }
}

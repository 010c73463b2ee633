/*
 * Starts one Python database server per test run and points the program's entity context at it.
 * xUnit shares that fixture among classes in the veritabani collection, and parallel execution is
 * off assembly-wide, so tests never use it at once. Rows added by tests stay until the server is
 * killed, and the tests insert distinct user names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using OtomatikSurfer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the SQL Server stand-in with the program's schema, and sets the connection string
    // the way Program.Main does.
    public sealed class Veritabani : IDisposable
    {
        /// <summary>
        /// Four folders up from the test output; for example, root/tests/bin/Debug/net48 gives
        /// root, where stubs and src are found.
        /// </summary>
        public static readonly string Kok = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private readonly Process sunucu;

        public Veritabani()
        {
            sunucu = Process.Start(new ProcessStartInfo("python3", "stubs/sqlserver.py src/OtomatikSurfer/schema.sql")
            { WorkingDirectory = Kok, UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, which is taken as readiness; the text
            // is discarded.
            sunucu.StandardOutput.ReadLine();
            // Program's method is private static, so it is found by reflection; a renamed method
            // makes GetMethod return null and Invoke throw.
            typeof(giris).Assembly.GetType("OtomatikSurfer.Program")
                .GetMethod("InitializeConnectionString", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        public void Calistir(string sql, params object[] degerler)
        {
            using (var db = new aaa___FrekansEntities())
                db.Database.ExecuteSqlCommand(sql, degerler);
        }

        public void Dispose()
        {
            sunucu.Kill();
        }
    }

    [CollectionDefinition("veritabani")]
    public class VeritabaniKoleksiyonu : ICollectionFixture<Veritabani> { }

    [Collection("veritabani")]
    public class VeritabaniTestleri
    {
        private readonly Veritabani vt;

        public VeritabaniTestleri(Veritabani vt)
        {
            this.vt = vt;
        }

        [Fact]
        public void KullaniciSorgusuSifreyiDenetler()
        {
            vt.Calistir("INSERT INTO dbo.kullanici (kullaniciadi, sifre) VALUES (@p0, @p1)", "ayse", "gizli");
            using (var db = new aaa___FrekansEntities())
            {
                string ad = "ayse", dogru = "gizli", yanlis = "yanlis";
                Assert.NotNull(db.kullanici.FirstOrDefault(k => k.kullaniciadi == ad && k.sifre == dogru));
                Assert.Null(db.kullanici.FirstOrDefault(k => k.kullaniciadi == ad && k.sifre == yanlis));
            }
        }

        [Fact]
        public void VersiyonOkunur()
        {
            vt.Calistir("INSERT INTO dbo.versiyon (ID, ver, aktiflik, url) VALUES (@p0, @p1, @p2, @p3)", 7, 3, true, "http://ornek/indir");
            using (var db = new aaa___FrekansEntities())
            {
                var v = db.versiyon.Single(x => x.ID == 7);
                Assert.Equal(3, v.ver);
                Assert.True(v.aktiflik);
                Assert.Equal("http://ornek/indir", v.url);
            }
        }
    }
}

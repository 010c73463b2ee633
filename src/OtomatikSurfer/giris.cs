/*
 * Checks the typed name and password against the kullanici table. On success it saves both to user
 * settings, enables the size, square and map controls, and reports a newer active version. The
 * square checkbox creates one OverlayForm and shows or hides it; with KeyPreview on, F2 to F4 and
 * Escape are passed to it with the screen cursor position. The map button loads a chosen HTML file
 * into one reused HtmlViewerForm, and closing this form saves settings and closes both.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DefineRotakullanici;

namespace OtomatikSurfer
{
    public class giris : Form
    {
        private TextBox txtKullanici;
        private TextBox txtSifre;
        private Button btnGiris;
        private NumericUpDown numPx;
        private CheckBox chkKare;
        private Button btnHarita;
        private OverlayForm overlay;
        private HtmlViewerForm harita;
        /// <summary>
        /// True after F2 froze the overlay centre, so the next F2 clears it instead.
        /// </summary>
        private bool kareDonduruldu = false;

        // Mesajlar buradan gösterilir.
        public Action<string> Mesaj = m => MessageBox.Show(m);

        public giris()
        {
            InitializeComponent();
            txtKullanici.Text = Settings1.Default.kullanici;
            txtSifre.Text = Settings1.Default.sifre;
            // A saved value outside 0 to 2000 throws here; assigning also raises ValueChanged,
            // which writes the same value back.
            numPx.Value = Settings1.Default.px;
        }

        public bool GirisYap()
        {
            string ad = txtKullanici.Text;
            string sifre = txtSifre.Text;
            if (ad == "" || sifre == "")
            {
                Mesaj("Kullanıcı adı ve şifre boş bırakılamaz.");
                return false;
            }

            using (var db = new aaa___FrekansEntities())
            {
                // Null means no row matches both name and password, and the three controls stay
                // disabled.
                if (db.kullanici.FirstOrDefault(k => k.kullaniciadi == ad && k.sifre == sifre) == null)
                {
                    Mesaj("Kullanıcı adı veya şifre hatalı.");
                    return false;
                }

                Settings1.Default.kullanici = ad;
                Settings1.Default.sifre = sifre;
                Settings1.Default.Save();
                numPx.Enabled = chkKare.Enabled = btnHarita.Enabled = true;

                // Yeni sürüm bildirimi; girişi engellemez.
                var surum = db.versiyon.FirstOrDefault(v => v.aktiflik == true);
                // Only the first active row is compared, and only against the assembly's major
                // version: with major 1, ver 2 gives the notice and ver 1 does not.
                if (surum != null && surum.ver > Assembly.GetExecutingAssembly().GetName().Version.Major)
                {
                    Mesaj("Yeni sürüm var: " + surum.url);
                }
            }
            return true;
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            GirisYap();
        }

        private void numPx_ValueChanged(object sender, EventArgs e)
        {
            // Only the in-memory setting changes; the overlay's SizeProvider lambda reads it
            // whenever invoked, and it reaches disk at login or close.
            Settings1.Default.px = (int)numPx.Value;
        }

        private void chkKare_CheckedChanged(object sender, EventArgs e)
        {
            if (overlay == null)
            {
                overlay = new OverlayForm { SizeProvider = () => Settings1.Default.px };
            }
            overlay.Visible = chkKare.Checked;
            chkKare.Focus(); // F2-F4 ve Esc bu pencereye gelsin
        }

        private void giris_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys do nothing until the checkbox has been toggled once, since that toggle creates
            // the overlay.
            if (overlay == null) return;
            var nokta = Cursor.Position;
            switch (e.KeyCode)
            {
                case Keys.F2:
                    if (kareDonduruldu) overlay.ClearFrozenCenter();
                    else overlay.SetFrozenCenter(nokta);
                    kareDonduruldu = !kareDonduruldu;
                    break;
                case Keys.F3:
                    overlay.StartAreaSelection(nokta);
                    break;
                case Keys.F4:
                    overlay.CompleteAreaSelection(nokta);
                    break;
                case Keys.Escape:
                    overlay.ClearAreaSelection();
                    break;
            }
        }

        private void btnHarita_Click(object sender, EventArgs e)
        {
            using (var dosya = new OpenFileDialog { Filter = "HTML dosyaları|*.html;*.htm" })
            {
                if (dosya.ShowDialog(this) != DialogResult.OK) return;
                if (harita == null) harita = new HtmlViewerForm();
                harita.LoadHtmlFile(dosya.FileName);
                harita.WindowState = FormWindowState.Normal;
                harita.Show();
            }
        }

        private void giris_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Persists px changes made after login.
            Settings1.Default.Save();
            if (harita != null)
            {
                // Needed first, since the viewer's Close otherwise only hides it.
                harita.SetApplicationClosing();
                harita.Close();
            }
            overlay?.Close();
        }

        private void InitializeComponent()
        {
            var lblKullanici = new Label { Text = "Kullanıcı adı", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            var lblSifre = new Label { Text = "Şifre", Location = new System.Drawing.Point(12, 45), AutoSize = true };
            var lblPx = new Label { Text = "Kare (px)", Location = new System.Drawing.Point(12, 115), AutoSize = true };
            this.txtKullanici = new TextBox { Location = new System.Drawing.Point(100, 12), Width = 160 };
            this.txtSifre = new TextBox { Location = new System.Drawing.Point(100, 42), Width = 160, PasswordChar = '*' };
            this.btnGiris = new Button { Text = "Giriş", Location = new System.Drawing.Point(100, 72) };
            this.numPx = new NumericUpDown { Location = new System.Drawing.Point(100, 112), Maximum = 2000, Enabled = false };
            this.chkKare = new CheckBox { Text = "Kare", Location = new System.Drawing.Point(100, 142), Enabled = false };
            this.btnHarita = new Button { Text = "Harita", Location = new System.Drawing.Point(100, 172), Enabled = false };
            this.btnGiris.Click += new System.EventHandler(this.btnGiris_Click);
            this.numPx.ValueChanged += new System.EventHandler(this.numPx_ValueChanged);
            this.chkKare.CheckedChanged += new System.EventHandler(this.chkKare_CheckedChanged);
            this.btnHarita.Click += new System.EventHandler(this.btnHarita_Click);
            // 
            // giris
            // 
            this.ClientSize = new System.Drawing.Size(280, 210);
            this.Controls.AddRange(new Control[] { lblKullanici, lblSifre, lblPx, txtKullanici, txtSifre, btnGiris, numPx, chkKare, btnHarita });
            this.AcceptButton = this.btnGiris;
            this.KeyPreview = true;
            this.Name = "giris";
            this.Text = "Giriş";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.giris_KeyDown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.giris_FormClosed);
        }
    }
}

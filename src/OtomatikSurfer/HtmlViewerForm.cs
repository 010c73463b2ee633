/*
 * Hosts a Chromium browser control that fills the window and shows HTML in it, either from a file
 * path or from a string written to a temporary .html file. The constructor builds the control
 * first, then initializes CEF only if it is not yet initialized. Closing the window through its
 * close box hides and minimizes it instead, until SetApplicationClosing has been called; after
 * that, closing proceeds normally. The path of the current temporary file is kept in tempFile,
 * replaced on each LoadHtml call and deleted on disposal.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CefSharp;
using CefSharp.WinForms;

namespace OtomatikSurfer
{
    public class HtmlViewerForm : Form
    {
        private ChromiumWebBrowser chromiumBrowser;
        /// <summary>
        /// Set only by SetApplicationClosing; while it is false, FormClosing cancels every close
        /// request.
        /// </summary>
        private bool isApplicationClosing = false;
        private string tempFile;

        public HtmlViewerForm()
        {
            InitializeComponent();
            InitializeCef();
            
            // X butonuna basınca minimize et
            this.FormClosing += HtmlViewerForm_FormClosing;
            this.MinimizeBox = true;
            this.ControlBox = true;
            
            this.FormClosed += (s, e) => { }; // Normal kapanma
        }

        private void HtmlViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Eğer uygulama kapanıyorsa normal kapat
            if (isApplicationClosing)
            {
                return;
            }

            // X butonuna basınca minimize et
            e.Cancel = true;
            // A close request on a window that is already minimized is still cancelled but changes
            // nothing else.
            if (this.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                this.Hide();
                this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            }
        }

        public void SetApplicationClosing()
        {
            isApplicationClosing = true;
        }

        void InitializeCef()
        {
            // Cef.Initialize must run once per process, so a second form built later skips this
            // block.
            if (Cef.IsInitialized != true)
            {
                var settings = new CefSettings();
                settings.CachePath = Path.Combine(Path.GetTempPath(), "CefCache");

                Cef.Initialize(settings);
            }
        }

        public void LoadHtmlFile(string filePath)
        {
            if (chromiumBrowser != null)
            {
                chromiumBrowser.Load(new Uri(filePath).AbsoluteUri);
            }
        }

        public void LoadHtml(string html)
        {
            // Geçici HTML dosyası oluştur
            if (tempFile != null) System.IO.File.Delete(tempFile);
            // A new GUID in each name means every call writes to a distinct file.
            tempFile = Path.Combine(Path.GetTempPath(), "harita_" + Guid.NewGuid().ToString() + ".html");
            System.IO.File.WriteAllText(tempFile, html);
        
            if (chromiumBrowser != null)
            {
                chromiumBrowser.Load("file:///" + tempFile.Replace("\\", "/"));
            }
        }

        private void InitializeComponent()
        {
            this.chromiumBrowser = new CefSharp.WinForms.ChromiumWebBrowser();
            this.SuspendLayout();
            // 
            // chromiumBrowser
            // 
            this.chromiumBrowser.ActivateBrowserOnCreation = false;
            this.chromiumBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chromiumBrowser.Location = new System.Drawing.Point(0, 0);
            this.chromiumBrowser.Name = "chromiumBrowser";
            this.chromiumBrowser.Size = new System.Drawing.Size(1000, 700);
            this.chromiumBrowser.TabIndex = 0;
            // 
            // HtmlViewerForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.chromiumBrowser);
            this.Name = "HtmlViewerForm";
            this.Text = "DefineRota Map ";
            this.Load += new System.EventHandler(this.HtmlViewerForm_Load);
            this.ResumeLayout(false);
        }

        private void HtmlViewerForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Only the file from the last LoadHtml call is deleted here, because earlier ones were
            // deleted as they were replaced.
            if (disposing && tempFile != null) System.IO.File.Delete(tempFile);
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
    }
}

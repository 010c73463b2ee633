// Stand-in for CefSharp (Chromium browser control, Windows-only native code): only the members
// HtmlViewerForm uses. It renders no HTML; the browser shows the address it was last given.
namespace CefSharp
{
    public class CefSettings
    {
        public string CachePath { get; set; }
    }

    public static class Cef
    {
        public static bool? IsInitialized { get; private set; }

        public static void Initialize(CefSettings settings)
        {
            IsInitialized = true;
        }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : System.Windows.Forms.Label
    {
        public bool ActivateBrowserOnCreation { get; set; }

        public void Load(string url)
        {
            Text = url;
        }
    }
}

/*
 * Static helpers for Selenium browser automation. One kills running Edge and Edge driver
 * processes; the others block until an element, found by XPath or CSS selector, is visible,
 * enabled or clickable, using an Edge or Chrome driver. Each wait polls for up to 10 seconds and,
 * on timeout, lets WebDriverTimeoutException reach the caller.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using ExcelDataReader;
using System.Net.Http;
using System.Net.Http.Headers;
using LibVLCSharp.Shared;
using System.Diagnostics;
using System.Management;
using Newtonsoft.Json;
using OpenQA.Selenium.Edge;
using OpenQA.Selenium;
using System.IO.Compression;
using OpenQA.Selenium.DevTools.V137.Page;
using SeleniumExtras.WaitHelpers;
using OpenQA.Selenium.Support.UI;
using OpenQA.Selenium.Chrome;

namespace OtomatikSurfer
{
    class Yardimci
    {
        public static void SayfalariKapatma()
        {
            try
            {
                // Names must match exactly; a Kill failure on one process, such as access denied
                // or an already exited process, is ignored so the loop continues.
                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
                {
                    try { if (process.ProcessName == "msedgedriver") process.Kill();
                    if (process.ProcessName == "msedge") process.Kill(); }
                    catch (Exception) {}
                }
            }
            catch (Exception)
            {}
        }
        public static void SayfalariBekleme(EdgeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            // The element must be both present and displayed; while it is absent, the wait keeps
            // retrying until the timeout.
            wait.Until(ExpectedConditions.ElementIsVisible(By.XPath(yol)));
        }

        public static void butonbekle(EdgeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            // Succeeds once the element has no disabled attribute; WebDriverWait ignores
            // NotFoundException, so a missing element is retried rather than ending the wait.
            wait.Until(drv => driver.FindElement(By.XPath(yol)).GetAttribute("disabled") == null);
        }

        public static void SayfalariBeklemecss(EdgeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            wait.Until(ExpectedConditions.ElementIsVisible(By.CssSelector(yol)));
        }
        public static void SayfalariBeklemechrome(ChromeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            wait.Until(ExpectedConditions.ElementIsVisible(By.XPath(yol)));
        }

        public static void BeklemeChromeClick(ChromeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            // Clickable means visible and enabled.
            wait.Until(ExpectedConditions.ElementToBeClickable(By.XPath(yol)));
        }
        public static void BeklemeEdgeClick(EdgeDriver driver, string yol)
        {
            WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(10));
            wait.Until(ExpectedConditions.ElementToBeClickable(By.XPath(yol)));
        }
    }
}

/*
 * Starts the WinForms application. It first rewrites the Entity Framework connection string in the
 * loaded configuration, then applies a saved UI language with "tr-TR" as the argument, then runs
 * the giris form on an STA thread. Both setup steps swallow their exceptions, so a failure leaves
 * the configured connection string or the current language in place. The rewrite has to come first
 * because aaa___FrekansEntities looks its connection string up by name when a context is created.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using System.Text;

namespace OtomatikSurfer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Initialize connection string before program runs
            InitializeConnectionString();

            try
            {
                // Any exception from loading the language is ignored, and startup continues.
                LanguageService.LoadAndApplySavedLanguage("tr-TR");
            }
            catch
            {
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new giris());
        }

        static void InitializeConnectionString()
        {
            try
            {
                // Base64 encoded connection values
                string encodedServer = "";
                string encodedDatabase = "";
                string encodedUser = "";
                string encodedPassword = "";
                
                // Each value is decoded from Base64 as UTF-8 text; invalid Base64 throws
                // FormatException, which the catch below absorbs, leaving the configured string
                // unchanged.
                string server = Encoding.UTF8.GetString(Convert.FromBase64String(encodedServer));
                string database = Encoding.UTF8.GetString(Convert.FromBase64String(encodedDatabase));
                string user = Encoding.UTF8.GetString(Convert.FromBase64String(encodedUser));
                string password = Encoding.UTF8.GetString(Convert.FromBase64String(encodedPassword));

                // Build Entity Framework connection string
                string ef_connection = $"metadata=res://*/Model1.csdl|res://*/Model1.ssdl|res://*/Model1.msl;" +
                    $"provider=System.Data.SqlClient;" +
                    $"provider connection string=\"" +
                    $"data source={server};" +
                    $"initial catalog={database};" +
                    $"user id={user};" +
                    $"password={password};" +
                    $"MultipleActiveResultSets=True;" +
                    $"App=EntityFramework\"";

                // Update connection string settings
                var settings = ConfigurationManager.ConnectionStrings["aaa___FrekansEntities"];
                // If the configuration has no entry with this name, nothing is changed.
                if (settings != null)
                {
                    // Remove read-only protection
                    var readOnly = typeof(ConfigurationElement).GetField(
                        "_bReadOnly", 
                        BindingFlags.Instance | BindingFlags.NonPublic
                    );
                    // Connection string entries loaded from configuration are read-only, so
                    // setting ConnectionString would throw; clearing the private flag allows the
                    // assignment. If the field is not found, readOnly is null, SetValue is skipped
                    // and the assignment below throws into the catch.
                    readOnly?.SetValue(settings, false);

                    // Set connection string
                    settings.ConnectionString = ef_connection;
                }
            }
            catch (Exception)
            {
                // Silent fail - uygulama devam edebilir web.config ile
            }
        }
    }
}

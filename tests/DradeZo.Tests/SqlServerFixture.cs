using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer, built with the solution) on the test port of App.config's
    /// "Connection String", with a fresh database made from App_Data/SQLServer2005.sql in a temporary folder.
    /// Test classes that use the database take it with [Collection(SqlServerCollection.Name)].
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        readonly Process m_Server;
        readonly string m_Folder;

        public SqlServerFixture()
        {
            string top = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(top, "DradeZo.sln")))
            {
                top = Path.GetDirectoryName(top.TrimEnd(Path.DirectorySeparatorChar));
            }
            string server = Directory.GetFiles(Path.Combine(top, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            string script = Path.Combine(top, "DradeZoSiteFactoryWebSite", "src", "App_Data", "SQLServer2005.sql");
            ConnectionString = KeepConnectionString();
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(ConnectionString);
            string port = builder.DataSource.Split(',')[1];
            m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-sql-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" {3} \"{4}\"", server, port, m_Folder, builder.InitialCatalog, script))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            m_Server = Process.Start(start);
            string line;
            while ((line = m_Server.StandardOutput.ReadLine()) != null && !line.Contains("listening"))
            {
            }
            if (line == null)
            {
                throw new InvalidOperationException("The SQL Server stand-in did not start: " + m_Server.StandardError.ReadToEnd());
            }
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// App.config's "Connection String", kept where ConfigurationManager finds it. Mono's System.Web, once used in
        /// a domain of its own such as xunit's, puts its web configuration in place of App.config, and that holds
        /// only the machine's web.config; the entry is added there as the site's web.config gives it.
        /// </summary>
        static string KeepConnectionString()
        {
            var file = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            ConnectionStringSettings setting = ConfigurationManager.OpenMappedExeConfiguration(file, ConfigurationUserLevel.None)
                .ConnectionStrings.ConnectionStrings["Connection String"];
            GC.KeepAlive(HttpRuntime.AppDomainAppVirtualPath);
            ConnectionStringSettingsCollection settings = ConfigurationManager.ConnectionStrings;
            if (settings[setting.Name] == null)
            {
                FieldInfo readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic);
                readOnly.SetValue(settings, false);
                settings.Add(new ConnectionStringSettings(setting.Name, setting.ConnectionString, setting.ProviderName));
                readOnly.SetValue(settings, true);
            }
            return setting.ConnectionString;
        }

        public void Dispose()
        {
            if (!m_Server.HasExited)
            {
                m_Server.Kill();
            }
            m_Server.WaitForExit();
            Directory.Delete(m_Folder, true);
        }
    }

    [CollectionDefinition(Name)]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
    {
        public const string Name = "SQL Server stand-in";
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>The setup custom action (DradeZoInstall), run by installutil (the stand-in of stubs/InstallUtil) on a copy of web.config.</summary>
    public class InstallTests
    {
        private static int InstallUtil(string arguments)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "InstallUtil.exe") + "\" " + arguments + " \"" + Path.Combine(bin, "DradeZo.Install.dll") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                process.StandardError.ReadToEnd();
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void InstallWritesTheConnectionStringIntoWebConfigAndUninstallRuns()
        {
            string dir = Path.Combine(Path.GetTempPath(), "install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string webConfig = Path.Combine(dir, "web.config");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "DradeZoSiteFactoryWebSite", "src", "web.config"), webConfig);

            Assert.Equal(0, InstallUtil("/targetdir=\"" + dir + "/\" /isvirtualdir=0"));

            XmlDocument config = new XmlDocument();
            config.Load(webConfig);
            Assert.Equal("server=(local);database=DradeZo2007;uid=DradeZo;pwd=<database-password>",
                config.SelectSingleNode("/configuration/connectionStrings/add[@name='Connection String']/@connectionString").Value);
            Assert.NotNull(config.SelectSingleNode("/configuration/appSettings/add[@key='Version']"));
            Assert.Equal(0, InstallUtil("/u"));
            Directory.Delete(dir, true);
        }
    }
}

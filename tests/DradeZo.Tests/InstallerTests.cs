using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using DradeZo.SiteFactory.Bll.Upgrade;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The site for the installer and the upgrader, which write web.config, Config/, App_Data/ and API/: in a web root of
    /// its own where those are copies and the rest links to the site's, with the SQL Server stand-in on port 14335 (data in
    /// Data/; the database made from the script, a path in the repository, where one is given). web.config names the
    /// database and the version.
    /// </summary>
    public abstract class InstallerSite : XspWebRoot
    {
        public readonly string Data;
        readonly Process m_Database;

        protected InstallerSite(string database, string script, string version)
        {
            // Mono unloads the application when web.config changes and aborts the request in flight (IIS lets it
            // finish); the installer and the upgrader save web.config in the middle of their requests, so this site
            // runs without file watching and reads the saved settings from the configuration Mono refreshes on save.
            FileWatcher = "disabled";
            Data = Directory.CreateDirectory(Path.Combine(Root, "Data")).FullName;
            string top = Path.GetFullPath(Path.Combine(WebRoot, "..", ".."));
            string server = Directory.GetFiles(Path.Combine(top, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            m_Database = SiteFixture.Start("dotnet", string.Format("\"{0}\" 14335 \"{1}\" {2}", server, Data, script == null ? string.Empty : database + " \"" + Path.Combine(top, script) + "\""), Data, "listening");
            foreach (string entry in Directory.GetFileSystemEntries(WebRoot).Select(Path.GetFileName).Except(new[] { "web.config", "Config", "App_Data", "API", "Include" }))
            {
                Link(string.Empty, entry);
            }
            foreach (string folder in new[] { "Config", "App_Data", "API", "Include" })
            {
                Directory.CreateDirectory(Path.Combine(Root, folder));
                foreach (string file in Directory.GetFiles(Path.Combine(WebRoot, folder), folder == "App_Data" ? "*.sql" : "*"))
                {
                    File.Copy(file, Path.Combine(Root, folder, Path.GetFileName(file)));
                }
            }
            var config = new XmlDocument();
            config.Load(Path.Combine(WebRoot, "web.config"));
            config.SelectSingleNode("/configuration/connectionStrings/add[@name='Connection String']/@connectionString").Value = ConnectionString(database);
            config.SelectSingleNode("/configuration/appSettings/add[@key='Version']/@value").Value = version;
            config.Save(Path.Combine(Root, "web.config"));
        }

        /// <summary>The site's address, http://127.0.0.1:port.</summary>
        public string Site
        {
            get { return Url(string.Empty).TrimEnd('/'); }
        }

        public static string ConnectionString(string database)
        {
            return "Data Source=127.0.0.1,14335;Initial Catalog=" + database + ";User ID=sa;Password=sa;Pooling=false";
        }

        /// <summary>A file of the web root (the copies: web.config, Config/, App_Data/, API/).</summary>
        public string Read(string path)
        {
            return File.ReadAllText(Path.Combine(Root, path));
        }

        /// <summary>Runs a statement on a database; its rows, each as its values joined by '|'.</summary>
        public List<string> Rows(string database, string sql)
        {
            var rows = new List<string>();
            using (var conn = new SqlConnection(ConnectionString(database)))
            using (var command = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader[i]))));
                    }
                }
            }
            return rows;
        }

        public override void Dispose()
        {
            if (!m_Database.HasExited)
            {
                m_Database.Kill();
            }
            m_Database.WaitForExit();
            base.Dispose();
        }
    }

    /// <summary>The install wizard (Install/Default.aspx) on a site whose web.config has no version yet.</summary>
    public class InstallerTests : IClassFixture<InstallerTests.FreshSite>
    {
        readonly FreshSite m_Site;

        public InstallerTests(FreshSite site)
        {
            m_Site = site;
        }

        [Fact]
        public void TheWizardInstallsIntoAnEmptyDatabase_ItsAdministratorSignsInWithTheNewPassword_ThenTheWizardIsClosed()
        {
            File.Create(Path.Combine(m_Site.Data, "Fresh.db")).Dispose();
            string html = m_Site.Get("Install/Default.aspx");
            Assert.Contains("安装DradeZo SiteFactory 2.9", html);
            html = m_Site.PostBack("Install/Default.aspx", html, "WzdInstall$BtnLicenseNext", "同意");
            Assert.Contains("程序集文件完整性验证通过！", html);
            Assert.DoesNotContain("images/error.gif", html);
            html = m_Site.PostBack("Install/Default.aspx", html, "WzdInstall$BtnFileCheckNext", "下一步");

            // SQL Server 2000's script does not ship: the database step says so and stays.
            string refused = m_Site.PostBack("Install/Default.aspx", html, "WzdInstall$DropSqlVersion", "2000",
                "WzdInstall$TxtConnectionString", InstallerSite.ConnectionString("Fresh"), "WzdInstall$BtnDataBaseNext", "创建数据库");
            Assert.Contains("创建数据库失败", refused);
            Assert.Empty(m_Site.Rows("Fresh", "SELECT name FROM sqlite_master WHERE name = 'PE_Admin'"));

            html = m_Site.PostBack("Install/Default.aspx", refused, "WzdInstall$DropSqlVersion", "2005",
                "WzdInstall$TxtConnectionString", InstallerSite.ConnectionString("Fresh"), "WzdInstall$BtnDataBaseNext", "创建数据库");
            Assert.Contains("WzdInstall$TxtAdminPassword", html);
            string home = m_Site.PostBack("Install/Default.aspx", html, "WzdInstall$TxtSiteTitle", "新网站",
                "WzdInstall$TxtSiteUrl", "http://127.0.0.1", "WzdInstall$TxtManageDir", "Admin", "WzdInstall$TxtSiteManageCode", string.Empty,
                "WzdInstall$TxtAdminName", "boss", "WzdInstall$TxtAdminPassword", "n3w-pass", "WzdInstall$BtnInstall", "完成安装");
            Assert.Contains("<title>新网站</title>", home);

            Assert.Equal(new[] { "2|9|0|0" }, m_Site.Rows("Fresh", "SELECT Major, Minor, Build, Revision FROM PE_Version"));
            string webConfig = m_Site.Read("web.config");
            Assert.Contains(InstallerSite.ConnectionString("Fresh"), webConfig);
            Assert.Contains("<add key=\"Version\" value=\"2.9.0.0\" />", webConfig);
            Assert.Contains("<SiteTitle>新网站</SiteTitle>", m_Site.Read("Config/SiteInfo.config"));
            Assert.Contains("<li>管理员名或密码错误！</li>", SiteFixture.SignIn(m_Site.Site, new CookieContainer(), "boss", "admin", "/").Body);
            SiteFixture.Reply signedIn = SiteFixture.SignIn(m_Site.Site, new CookieContainer(), "boss", "n3w-pass", "/Admin/Shop/PriceHelp.aspx");
            Assert.Equal(HttpStatusCode.Found, signedIn.Status);
            Assert.EndsWith("/Admin/Shop/PriceHelp.aspx", signedIn.Location);

            Assert.Equal("/", SiteFixture.Send(m_Site.Site, "/Install/Default.aspx", new CookieContainer()).Location);
        }

        public sealed class FreshSite : InstallerSite
        {
            public FreshSite() : base("DradeZo", null, string.Empty)
            {
                Start();
            }
        }
    }

    /// <summary>
    /// The upgrader (Install/Upgrade.aspx) on a site at 2.0.0.0: its database (Database2.0.sql, without PE_Advertisement
    /// at first), its combined Config/Site.config, web.config's version 2.0.0.0, and the administrator's upgrade code 2468
    /// in Config/SiteOption.config.
    /// </summary>
    public class UpgradeTests : IClassFixture<UpgradeTests.OldSite>
    {
        readonly OldSite m_Site;

        public UpgradeTests(OldSite site)
        {
            m_Site = site;
        }

        string Upgrade(string code)
        {
            string html = m_Site.Get("Install/Upgrade.aspx");
            Assert.Contains("当前数据库版本：2.0.0.0", html);
            return m_Site.PostBack("Install/Upgrade.aspx", html, "DropSqlVersion", "2005", "TxtUpgradeIdentifyingCode", code, "BtnUpgrade", "开始升级");
        }

        [Fact]
        public void AWrongCodeIsRefused_AFailedStepKeepsTheStepsBeforeIt_TheNextRunEndsAt2900_ThenNothingIsLeftToDo()
        {
            Assert.Contains("升级验证码不正确！", Upgrade("1357"));
            Assert.Equal(new[] { "2|0|0|0" }, m_Site.Rows("Old20", "SELECT Major, Minor, Build, Revision FROM PE_Version"));

            string failed = Upgrade("2468");
            Assert.Contains("更新订单数据字典成功。", failed);
            Assert.Contains("PE_Advertisement", failed);
            Assert.StartsWith("ExeScripts2.0.0.0-2.5.0.0||DeleteBaseFieldControl||UpgradeOrderHistory\r\n", m_Site.Read("App_Data/UpgradeLog2.9.0.0.txt"));

            m_Site.Rows("Old20", "CREATE TABLE PE_Advertisement (ADID int NOT NULL PRIMARY KEY, ImgUrl nvarchar(255) NULL)");
            m_Site.Rows("Old20", "INSERT INTO PE_Advertisement (ADID, ImgUrl) VALUES (1, N'banner.gif')");
            m_Site.Rows("Old20", "INSERT INTO PE_Advertisement (ADID, ImgUrl) VALUES (2, N'Other/logo.gif')");
            // Splitting Site.config, which each run from 2.0.0.0 does, gave SiteOption.config the code 9999.
            string done = Upgrade("9999");
            Assert.Contains("更新订单数据字典已升级，跳过。", done);
            Assert.Contains("更新版本号&nbsp;2.9.0.0", done);
            Assert.DoesNotContain("出错", done);

            Assert.Equal(new[] { "2|0|0|0", "2|5|0|0", "2|5|1|0", "2|5|2|0", "2|5|3|0", "2|9|0|0" },
                m_Site.Rows("Old20", "SELECT Major, Minor, Build, Revision FROM PE_Version ORDER BY VersionID"));
            Assert.Single(m_Site.Rows("Old20", "SELECT Title FROM PE_Dictionary WHERE TableName = 'PE_ClientAnnal'"));
            Assert.Equal(new[] { "AD/banner.gif", "Other/logo.gif" }, m_Site.Rows("Old20", "SELECT ImgUrl FROM PE_Advertisement ORDER BY ADID"));
            Assert.Equal(m_Site.Rows("Old20", "SELECT CreateTime FROM PE_Client"), m_Site.Rows("Old20", "SELECT LastContactedTime FROM PE_Client"));
            Assert.Equal(new[] { "False", "True" }, m_Site.Rows("Old20", "SELECT IsConsume FROM PE_UserExpLog ORDER BY LogID"));
            Assert.Contains("<add key=\"Version\" value=\"2.9.0.0\" />", m_Site.Read("web.config"));
            Assert.Contains("<Product>SiteFactory</Product>", m_Site.Read("Config/SiteInfo.config"));
            Assert.StartsWith("ExeScripts2.0.0.0-2.5.0.0||DeleteBaseFieldControl||UpgradeOrderHistory||UpgradeADFilePath||UpgradeClient||UpgradeMergeClient||",
                m_Site.Read("App_Data/UpgradeLog2.9.0.0.txt"));
            // The user centre's settings moved from API/ to Config/, where the site reads them.
            Assert.False(File.Exists(Path.Combine(m_Site.Data, "..", "API", "API_UC.config")));
            Assert.Equal("False", m_Site.Get("UserCentre.aspx"));

            Assert.Equal("/", SiteFixture.Send(m_Site.Site, "/Install/Upgrade.aspx", new CookieContainer()).Location);
        }

        [Fact]
        public void VersionsAreComparedPartByPart()
        {
            Assert.True(VerHelper.Compare("2.10.0.0", "3.0.0.0") < 0);
        }

        [Fact]
        public void ASubConfigElementIsAddedWhereMissing_KeptOrUpdatedWhereItIs_AndWrittenAsCDataWhereAsked()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<SiteOption><SiteStatus>false</SiteStatus><Note>old</Note></SiteOption>");
            ConfigHelper.WriteSubConfigElement(file, "SiteOption", "SiteStatus", "true", false);
            ConfigHelper.WriteSubConfigElement(file, "SiteOption", "RefreshQueueSize", "100", false);
            ConfigHelper.WriteSubConfigElement(file, "SiteOption", "Note", "<p>new</p>", true, true);
            var config = new XmlDocument();
            config.Load(file);
            File.Delete(file);
            Assert.Equal("false", config.SelectSingleNode("/SiteOption/SiteStatus").InnerText);
            Assert.Equal("100", config.SelectSingleNode("/SiteOption/RefreshQueueSize").InnerText);
            Assert.Equal("<p>new</p>", ((XmlCDataSection)config.SelectSingleNode("/SiteOption/Note").FirstChild).Value);
        }

        public sealed class OldSite : InstallerSite
        {
            public OldSite() : base("Old20", Path.Combine("tests", "DradeZo.Tests", "Database2.0.sql"), "2.0.0.0")
            {
                File.WriteAllText(Path.Combine(Root, "Config", "Site.config"), "<SiteConfigInfo><SiteInfo><ProductEdition>CMS</ProductEdition>"
                    + "<SiteName>旧网站</SiteName></SiteInfo><SiteOption><ManageDir>Admin</ManageDir><AdvertisementDir>AD</AdvertisementDir>"
                    + "<IncludeFilePath>Include</IncludeFilePath></SiteOption></SiteConfigInfo>");
                string option = Path.Combine(Root, "Config", "SiteOption.config");
                File.WriteAllText(option, File.ReadAllText(option).Replace("<UpgradeIdentifyingCode>9999<", "<UpgradeIdentifyingCode>2468<"));
                // Before 2.9 the user centre's settings stood in API/.
                File.Move(Path.Combine(Root, "Config", "API_UC.config"), Path.Combine(Root, "API", "API_UC.config"));
                File.WriteAllText(Path.Combine(Root, "UserCentre.aspx"),
                    "<%@ Page Language=\"C#\" %><% Response.Write(DradeZo.Api.API_UC.IsAPiEnable()); %>");
                Start();
            }
        }
    }
}

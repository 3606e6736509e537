using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using DradeZo.SiteGroup.WebService.Common;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The site group: articles pushed to the hub (stubs/SiteGroupHub on SiteGroup.config's 127.0.0.1:14332) by
    /// ShareData when they are saved, mapped by ShareData.config, and read back from the hub; the hub's signed calls into
    /// the site's WebServices/SiteGroupService.asmx.
    /// </summary>
    public class SiteGroupTests : IClassFixture<SiteGroupTests.Site>
    {
        readonly Site m_Site;

        public SiteGroupTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void AnArticleAMemberSavesInASharedNodeReachesTheHub_MappedByShareDataConfig()
        {
            var member = new CookieContainer();
            m_Site.SignInMember(member, "alice", "secret");
            int before = Site.HubTotal();
            const string add = "/User/Contents/Content.aspx?Action=Add&ModelID=1&NodeID=1";
            string page = m_Site.Send(add, member).Body;
            Assert.Contains("成功", m_Site.Send(add, member, ContentsTests.Form(page, "Field$DradeZo2007$TxtSingleLine", "共享的文章", "ctl04$Field$DradeZo2007$TxtContent", "<p>正文</p>", "BtnSave", "保存")).Body);
            XmlElement article = Site.HubArticle(before + 1);
            Assert.Equal("共享的文章", article["Title"].InnerText);
            Assert.Equal("<p>正文</p>", article["Content"].InnerText);
        }

        [Fact]
        public void TheHubAddsAMemberAndAnAdministratorOfARoleAndReadsTheCounts_WhoThenSignsIn()
        {
            string error = "";
            Assert.True(Site.HubCommand("AddSiteUser", "<username>hubuser</username><password>secret</password><email>hubuser@example.com</email><Errmes />", ref error), error);
            Assert.False(Site.HubCommand("AddSiteUser", "<username>hubuser</username><password>secret</password><email>other@example.com</email><Errmes />", ref error));
            Assert.Equal("用户名已经存在!", error);
            Assert.False(Site.HubCommand("AddSiteUser", "<username>hubuser2</username><password>secret</password><email>hubuser@example.com</email><Errmes />", ref error));
            Assert.Equal("Email已被他人注册，请输入不同的Email！", error);

            string admin = "<AdminInfo><AdminName>hubadmin</AdminName><AdminPassword>5ebe2294ecd0e0f08eab7690d2a6ee69</AdminPassword><UserName>hubuser</UserName>"
                + "<EnableModifyPassword>true</EnableModifyPassword><EnableMultiLogOn>false</EnableMultiLogOn><IsLock>false</IsLock></AdminInfo>";
            Assert.True(Site.HubCommand("AddSiteAdmin", admin + "<Purview>false</Purview><BelongToRole>5</BelongToRole><ErrMess />", ref error), error);
            Assert.False(Site.HubCommand("AddSiteAdmin", admin + "<Purview>false</Purview><BelongToRole>5</BelongToRole><ErrMess />", ref error));
            Assert.Equal("已经存在同样的管理员名！", error);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleMembers m JOIN PE_Admin a ON a.AdminID = m.AdminID WHERE a.AdminName = @Value AND m.RoleID = 5", "hubadmin"));

            XmlElement counts = Site.Hub("GetSiteSummaryStatInfo", "<SiteID>1</SiteID>");
            Assert.Equal(m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName <> @Value", ""), int.Parse(counts["UsersCount"].InnerText));
            Assert.Equal(m_Site.Scalar("SELECT COUNT(*) FROM PE_CommonModel WHERE Title <> @Value", ""), int.Parse(counts["ArticleCount"].InnerText));

            Assert.Equal("/Admin/Default.aspx", m_Site.SignIn(new CookieContainer(), "hubadmin", "secret", "/Admin/Default.aspx").Location);
        }

        [Fact]
        public void ACallSignedWithAnotherKeyIsRefused()
        {
            var info = new AuthenticationInfo { Appid = 1, Username = "SiteGroupHub", UserIp = "", Method = "AddUser" };
            string header = "<soap:Header><AuthSoapHeader xmlns=\"http://tempuri.org/\"><AuthString>" + SecurityElement.Escape(SignHelper.FormatAuthKey(info, "AnotherKey"))
                + "</AuthString></AuthSoapHeader></soap:Header>";
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" + header
                + "<soap:Body><AddUser xmlns=\"http://tempuri.org/\"><username>intruder</username><password>x</password><email>intruder@example.com</email></AddUser></soap:Body></soap:Envelope>";
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"http://tempuri.org/AddUser\"";
                var refused = Assert.Throws<WebException>(() => client.UploadString("http://127.0.0.1:" + m_Site.Port + "/WebServices/SiteGroupService.asmx", envelope));
                Assert.Contains("站群认证失败", new StreamReader(refused.Response.GetResponseStream()).ReadToEnd());
            }
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName = @Value", "intruder"));
        }

        [Fact]
        public void ANodeWithoutAnEntryIsNotShared_DonotimportLeavesTheAuthorOut()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            int before = Site.HubTotal();
            Assert.Contains("shared: False", m_Site.Send("/ShareArticle.aspx?NodeID=3&Title=Kept", cookies).Body);
            Assert.Contains("shared: True", m_Site.Send("/ShareArticle.aspx?NodeID=2&Title=NoAuthor", cookies).Body);
            XmlElement article = Site.HubArticle(before + 1);
            Assert.Equal("NoAuthor", article["Title"].InnerText);
            Assert.Null(article["Author"]);
        }

        /// <summary>
        /// The site with the site group on (a Config folder of links to the site's settings beside its own
        /// SiteGroup.config and ShareData.config), ShareArticle.aspx, which hands a content row to ShareData as the
        /// content's save does, the member alice (password secret) who may publish in node 1, and the hub stand-in,
        /// served from a folder of links beside a web.config that names this site as its site 1.
        /// </summary>
        public sealed class Site : SiteFixture, IDisposable
        {
            const string Page = @"<%@ Page Language=""C#"" %>
<%@ Import Namespace=""System.Data"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Bll.SiteGroup"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        var data = new DataTable();
        data.Columns.Add(""FieldName"");
        data.Columns.Add(""FieldValue"");
        data.Rows.Add(""Title"", Request.QueryString[""Title""]);
        data.Rows.Add(""Author"", ""Wang"");
        data.Rows.Add(""Intro"", ""Short"");
        data.Rows.Add(""Content"", ""<p>Body</p>"");
        data.Rows.Add(""PassedTime"", ""2010-05-01"");
        Response.Write(""shared: "" + ShareData.AddSharingData(data, 1, int.Parse(Request.QueryString[""NodeID""])));
    }
</script>";

            const string ShareDataConfig = @"<ShareData>
  <ShartItem NodeID=""1"" ModeID=""1"">
    <Field><Target>Title</Target><Origin>Title</Origin></Field>
    <Field><Target>Author</Target><Origin>Author</Origin></Field>
    <Field><Target>Intro</Target><Origin>Intro</Origin></Field>
    <Field><Target>Content</Target><Origin>Content</Origin></Field>
  </ShartItem>
  <ShartItem NodeID=""2"" ModeID=""1"">
    <Field><Target>Title</Target><Origin>Title</Origin></Field>
    <Field><Target>Author</Target><Origin>Donotimport</Origin></Field>
    <Field><Target>Content</Target><Origin>Content</Origin></Field>
  </ShartItem>
</ShareData>";

            readonly Process m_Hub;
            readonly string m_HubRoot = Path.Combine(Path.GetTempPath(), "dradezo-hub-" + Guid.NewGuid().ToString("N"));

            public Site() : base("ShareArticle.aspx", Page)
            {
                string top = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(top, "DradeZo.sln")))
                {
                    top = Path.GetDirectoryName(top.TrimEnd(Path.DirectorySeparatorChar));
                }
                string config = Path.Combine(Root, "Config");
                File.Delete(config);
                Directory.CreateDirectory(config);
                foreach (string file in Directory.GetFiles(Path.Combine(top, "DradeZoSiteFactoryWebSite", "src", "Config")))
                {
                    Run("ln", "-s \"" + file + "\" \"" + config + "\"");
                }
                File.Delete(Path.Combine(config, "SiteGroup.config"));
                File.WriteAllText(Path.Combine(config, "SiteGroup.config"), File.ReadAllText(Path.Combine(top, "DradeZoSiteFactoryWebSite", "src", "Config", "SiteGroup.config"))
                    .Replace("<SiteGroup_Enable>false</SiteGroup_Enable>", "<SiteGroup_Enable>true</SiteGroup_Enable>"));
                File.Delete(Path.Combine(config, "ShareData.config"));
                File.WriteAllText(Path.Combine(config, "ShareData.config"), ShareDataConfig);
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, Email) VALUES (1, 1, 'alice', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 'alice@example.com')");
                Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (1, 1, 1, N'微会员_发布信息')");
                string hub = Path.Combine(top, "stubs", "SiteGroupHub");
                Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(hub, "bin") + "\"");
                Directory.CreateDirectory(m_HubRoot);
                Run("ln", "-s \"" + Path.Combine(hub, "bin") + "\" \"" + Path.Combine(hub, "ShareData.asmx") + "\" \"" + m_HubRoot + "\"");
                File.WriteAllText(Path.Combine(m_HubRoot, "web.config"), File.ReadAllText(Path.Combine(hub, "web.config")).Replace("http://127.0.0.1:8080/", "http://127.0.0.1:" + Port + "/"));
                var start = new ProcessStartInfo("mono", "bin/xsp4.exe --address 127.0.0.1 --port 14332 --root . --nonstop") { WorkingDirectory = m_HubRoot, UseShellExecute = false, RedirectStandardOutput = true };
                m_Hub = Process.Start(start);
                while (!m_Hub.StandardOutput.ReadLine().Contains("Listening on port"))
                {
                }
            }

            static void Run(string file, string arguments)
            {
                using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
                {
                    p.WaitForExit();
                }
            }

            /// <summary>The hub's answer to a call, as its client sends it (SOAP 1.1, http://tempuri.org/).</summary>
            public static XmlElement Hub(string method, string body)
            {
                string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>";
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                    client.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
                    var answer = new XmlDocument();
                    answer.LoadXml(client.UploadString("http://127.0.0.1:14332/ShareData.asmx", envelope));
                    return (XmlElement)answer.GetElementsByTagName(method + "Result")[0];
                }
            }

            /// <summary>
            /// A call of the hub that commands this site (site 1), with the value of its ref parameter (the error) after it.
            /// </summary>
            public static bool HubCommand(string method, string body, ref string error)
            {
                XmlElement result = Hub(method, "<SiteID>1</SiteID>" + body);
                error = result.NextSibling == null ? "" : result.NextSibling.InnerText;
                return result.InnerText == "true";
            }

            public static int HubTotal()
            {
                return int.Parse(Hub("GetTotal", "")["Data"].InnerText);
            }

            /// <summary>The article with the given ID, once the site's asynchronous push has reached the hub.</summary>
            public static XmlElement HubArticle(int id)
            {
                for (int i = 0; i < 100 && HubTotal() < id; i++)
                {
                    Thread.Sleep(100);
                }
                XmlElement result = Hub("GetShareDataByID", "<DataID>" + id + "</DataID>");
                Assert.Equal("true", result["IsSuccess"].InnerText);
                return result["Data"];
            }

            public new void Dispose()
            {
                if (!m_Hub.HasExited)
                {
                    m_Hub.Kill();
                }
                m_Hub.WaitForExit();
                Directory.Delete(m_HubRoot, true);
                base.Dispose();
            }
        }
    }
}

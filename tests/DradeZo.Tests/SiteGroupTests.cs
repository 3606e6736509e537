using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The site group: articles pushed to the hub (stubs/SiteGroupHub on SiteGroup.config's 127.0.0.1:14332) by
    /// ShareData, mapped by ShareData.config, and read back from the hub.
    /// </summary>
    public class SiteGroupTests : IClassFixture<SiteGroupTests.Site>
    {
        readonly Site m_Site;

        public SiteGroupTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void AnArticleOfASharedNodeReachesTheHub_MappedByShareDataConfig()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            int before = Site.HubTotal();
            Assert.Contains("shared: True", m_Site.Send("/ShareArticle.aspx?NodeID=1&Title=Hello", cookies).Body);
            XmlElement article = Site.HubArticle(before + 1);
            Assert.Equal("Hello", article["Title"].InnerText);
            Assert.Equal("Wang", article["Author"].InnerText);
            Assert.Equal("Short", article["Intro"].InnerText);
            Assert.Equal("<p>Body</p>", article["Content"].InnerText);
            Assert.StartsWith("2010-05-01T00:00:00", article["DateCreate"].InnerText);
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
        /// content's save does, and the hub stand-in.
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
                foreach (string file in Directory.GetFiles(Path.Combine(top, "018_DradeZoSiteFactoryWebSite", "src", "Config")))
                {
                    Run("ln", "-s \"" + file + "\" \"" + config + "\"");
                }
                File.Delete(Path.Combine(config, "SiteGroup.config"));
                File.WriteAllText(Path.Combine(config, "SiteGroup.config"), File.ReadAllText(Path.Combine(top, "018_DradeZoSiteFactoryWebSite", "src", "Config", "SiteGroup.config"))
                    .Replace("<SiteGroup_Enable>false</SiteGroup_Enable>", "<SiteGroup_Enable>true</SiteGroup_Enable>"));
                File.Delete(Path.Combine(config, "ShareData.config"));
                File.WriteAllText(Path.Combine(config, "ShareData.config"), ShareDataConfig);
                string hub = Path.Combine(top, "stubs", "SiteGroupHub");
                Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(hub, "bin") + "\"");
                var start = new ProcessStartInfo("mono", "bin/xsp4.exe --address 127.0.0.1 --port 14332 --root . --nonstop") { WorkingDirectory = hub, UseShellExecute = false, RedirectStandardOutput = true };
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
                base.Dispose();
            }
        }
    }
}

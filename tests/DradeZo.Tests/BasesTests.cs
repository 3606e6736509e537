using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The template pages, the field control base and the compressed view state, through XSP4 on a web root
    /// that shares the site's bin/, web.config, Controls/ and Shop/ and has a front template list of its own.
    /// </summary>
    public class BasesTests : IClassFixture<BasesTests.Site>
    {
        private readonly Site m_Site;

        public BasesTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void TemplatePage_AnswersWithItsParsedTemplate()
        {
            using (HttpWebResponse response = m_Site.Get("GoogleMap.aspx"))
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Assert.StartsWith("text/xml", response.ContentType);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<urlset", reader.ReadToEnd());
            }
        }

        [Fact]
        public void DynamicPage_TakesTheTemplateListedForItsName_AndFillsRequestValuesButNoOtherLabel()
        {
            string html = m_Site.Text("Shop/ShowProducerList.aspx?id=7x&name=a");
            Assert.Equal("id=0 name=a {PE.Label id=\"\" /}", html);
        }

        [Fact]
        public void FieldControls_KeepTheirValuesAndSettingsOverAPostBack_InTheCompressedViewState()
        {
            string html = m_Site.Text("Field.aspx");
            Assert.Contains("name=\"__VSTATE\"", html);
            Assert.Contains("checked=\"checked\"", html);

            Assert.Contains("[v1|s0|True|False]", m_Site.PostBack(html));
            Assert.Contains("[v1|s0|True|True]", m_Site.PostBack(html, "Bool$ChkBoolean", "on"));

            string state = Regex.Match(html, "name=\"__VSTATE\" id=\"__VSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string altered = (state[10] == 'A' ? "B" : "A");
            var ex = Assert.Throws<WebException>(() => m_Site.PostBack(html, "__VSTATE", state.Substring(0, 10) + altered + state.Substring(11)));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)ex.Response).StatusCode);
        }

        /// <summary>XSP4 on a free port, serving a temporary web root.</summary>
        public sealed class Site : IDisposable
        {
            private const string FieldPage = @"<%@ Page Language=""C#"" Inherits=""DradeZo.SiteFactory.Web.UI.BasePage"" %>
<%@ Register TagPrefix=""f"" Namespace=""DradeZo.SiteFactory.WebSite.Controls.FieldControl"" Assembly=""DradeZo.SiteFactory.WebSite"" %>
<%@ Register TagPrefix=""f"" TagName=""Bool"" Src=""~/Controls/FieldControl/BoolType.ascx"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Info.FieldValue = ""v1"";
            Info.Settings.Add(""s0"");
            Info.EnableNull = true;
            Bool.Settings.Add(""true"");
            Bool.FieldValue = """";
        }
        else
        {
            Result.Text = ""["" + Info.FieldValue + ""|"" + Info.Settings[0] + ""|"" + Info.EnableNull + ""|"" + Bool.FieldValue + ""]"";
        }
    }
</script>
<html><body><form id=""form1"" runat=""server""><f:InfoType ID=""Info"" runat=""server"" /><f:Bool ID=""Bool"" runat=""server"" /><asp:Label ID=""Result"" runat=""server"" /></form></body></html>";

            private readonly string m_Root = Path.Combine(Path.GetTempPath(), "bases-" + Guid.NewGuid().ToString("N"));
            private readonly Process m_Xsp;
            private readonly int m_Port;

            public Site()
            {
                string top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
                string webRoot = Path.Combine(top, "018_DradeZoSiteFactoryWebSite", "src");
                Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(webRoot, "bin") + "\"");
                Directory.CreateDirectory(Path.Combine(m_Root, "Config"));
                Directory.CreateDirectory(Path.Combine(m_Root, "Template"));
                foreach (string name in new[] { "bin", "web.config", "Controls", "Shop", "GoogleMap.aspx" })
                {
                    Run("ln", "-s \"" + Path.Combine(webRoot, name) + "\" \"" + m_Root + "\"");
                }
                foreach (string file in Directory.GetFiles(Path.Combine(webRoot, "Config")))
                {
                    Run("ln", "-s \"" + file + "\" \"" + Path.Combine(m_Root, "Config") + "\"");
                }
                Run("ln", "-s \"" + Path.Combine(webRoot, "Template", "其他模板") + "\" \"" + Path.Combine(m_Root, "Template") + "\"");
                File.Delete(Path.Combine(m_Root, "Config", "FrontTemplateList.config"));
                File.WriteAllText(Path.Combine(m_Root, "Config", "FrontTemplateList.config"),
                    "<FrontTemplateList><zh-cn><FrontTemplate Key=\"showproducerlist\" Value=\"/Producers.html\" /></zh-cn></FrontTemplateList>");
                File.WriteAllText(Path.Combine(m_Root, "Template", "Producers.html"), "id=@RequestInt_id name=@Request_name {PE.Label id=\"@Request_x\" /}");
                File.WriteAllText(Path.Combine(m_Root, "Field.aspx"), FieldPage);

                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                m_Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(m_Root, "bin", "xsp4.exe") + "\" --address 127.0.0.1 --port " + m_Port + " --root \"" + m_Root + "\" --nonstop")
                {
                    WorkingDirectory = m_Root,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                m_Xsp = Process.Start(start);
                m_Xsp.OutputDataReceived += (o, e) => { };
                m_Xsp.ErrorDataReceived += (o, e) => { };
                m_Xsp.BeginOutputReadLine();
                m_Xsp.BeginErrorReadLine();
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        using (new TcpClient("127.0.0.1", m_Port))
                        {
                            return;
                        }
                    }
                    catch (SocketException)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            public HttpWebResponse Get(string page)
            {
                return (HttpWebResponse)WebRequest.Create(Url(page)).GetResponse();
            }

            public string Text(string page)
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(Url(page));
                }
            }

            /// <summary>Posts Field.aspx's hidden fields back with the given name/value pairs.</summary>
            public string PostBack(string html, params string[] fields)
            {
                var form = new NameValueCollection();
                foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                {
                    form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
                }
                for (int i = 0; i < fields.Length; i += 2)
                {
                    form[fields[i]] = fields[i + 1];
                }
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return Encoding.UTF8.GetString(client.UploadValues(Url("Field.aspx"), form));
                }
            }

            private string Url(string page)
            {
                return "http://127.0.0.1:" + m_Port + "/" + page;
            }

            private static void Run(string file, string arguments)
            {
                using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
                {
                    p.WaitForExit();
                }
            }

            public void Dispose()
            {
                if (!m_Xsp.HasExited)
                {
                    m_Xsp.Kill();
                }
                m_Xsp.WaitForExit();
                Directory.Delete(m_Root, true);
            }
        }
    }
}

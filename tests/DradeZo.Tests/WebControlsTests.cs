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
    /// The extended controls, FloatDivDialog and the toolkit stand-in, rendered and posted back
    /// by XSP4 on pages of a web root that shares the site's bin/, web.config and Config/.
    /// </summary>
    public class WebControlsTests : IClassFixture<WebControlsTests.Site>
    {
        private readonly Site m_Site;

        public WebControlsTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void TemplateSelectControl_KeepsThePostedPath_AndShowsItReadOnlyWhereItMayNotBeEdited()
        {
            string html = m_Site.Get("Template.aspx");
            Assert.Contains("value=\"Default/Index.html\"", html);
            Assert.Contains("/Admin/Accessories/ShowTemplates.aspx?OpenerText=Home_TxtTemplate", html);
            Assert.Contains("value=\"Default/List.html\" size=\"50\" readonly=\"ReadOnly\" name=\"ReadOnly$TxtTemplate\"", html);
            Assert.DoesNotContain("ReadOnly_BtnSelect", html);

            string posted = m_Site.PostBack("Template.aspx", html, "Home$TxtTemplate", "Shop/Item.html");
            Assert.Contains("[Shop/Item.html|Default/List.html]", posted);
        }

        [Fact]
        public void ControlsThatCheckAnOperateCode_AreReadOnlyDisabledOrHiddenForOneWithoutIt()
        {
            string html = m_Site.Get("Template.aspx");
            Assert.Contains("readonly=\"ReadOnly\" name=\"Checked$TxtTemplate\"", html);
            Assert.DoesNotContain("Checked_BtnSelect", html);
            Assert.Contains("name=\"Disabled\" value=\"D\" disabled=\"disabled\"", html);
            Assert.DoesNotContain("H.aspx", html);
            Assert.Contains("name=\"Plain\" value=\"P\" id=\"Plain\" />", html);
        }

        [Fact]
        public void FloatDivDialog_RendersItsOptions_AndADisabledOneOpensNothing()
        {
            string html = m_Site.Get("Dialog.aspx");
            Assert.Contains("value=\"Inner.aspx?a=1&BackControlId=Box&floatingDialog=floatingDialogFdd\"", html);
            Assert.Contains("width: 413px; height: 300px;", html);
            Assert.Contains("jQuery(\"#floatingDialogFdd\").floatForm({controlTag:\"#Fdd__LitID\"});", html);
            Assert.Contains("<li class=\"title\">Pay</li>", html);
            Assert.Contains("id='Off__LitID'  class='' value='Off' disabled='disabled'", html);
            Assert.DoesNotContain("floatForm({controlTag:\"#Off__LitID\"})", html);
        }

        [Fact]
        public void CrmSelectControl_OpensThePickerWithItsFieldIds_AndKeepsThePickedValue()
        {
            string html = m_Site.Get("Tabs.aspx");
            Assert.Contains("ClientList.aspx?a=1&amp;OpenerText=Client_TxtText&amp;OpenerKey=Client_HdnDataKey&amp;DefaultValue=x", html);

            string posted = m_Site.PostBack("Tabs.aspx", html, "Client$TxtText", "Client B", "Client$HdnDataKey", "9", "Tabs", "1");
            Assert.Contains("[Client B|9]", posted);
        }

        [Fact]
        public void TabContainer_ShowsThePostedTab_AndModalPopupShowsWhenTheServerAsks()
        {
            string html = m_Site.Get("Tabs.aspx");
            Assert.Contains("<div id=\"TabB\" class=\"ajax__tab_panel\" data-tab=\"1\" style=\"display:none;\">", html);
            Assert.Contains("AjaxControlToolkitModal.init('BtnPop','PnlPopup','','BtnCancel','bg',false);", html);

            string posted = m_Site.PostBack("Tabs.aspx", html, "Tabs", "1", "BtnShow", "Show");
            Assert.Contains("<div id=\"TabA\" class=\"ajax__tab_panel\" data-tab=\"0\" style=\"display:none;\">", posted);
            Assert.Contains("<div id=\"TabB\" class=\"ajax__tab_panel\" data-tab=\"1\">", posted);
            Assert.Contains("AjaxControlToolkitModal.init('BtnPop','PnlPopup','','BtnCancel','bg',true);", posted);
        }

        /// <summary>XSP4 on a free port, serving a temporary web root with the pages below.</summary>
        public sealed class Site : IDisposable
        {
            private readonly string m_Root = Path.Combine(Path.GetTempPath(), "controls-" + Guid.NewGuid().ToString("N"));
            private readonly Process m_Xsp;
            private readonly int m_Port;

            public Site()
            {
                string top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
                string webRoot = Path.Combine(top, "018_DradeZoSiteFactoryWebSite", "src");
                Directory.CreateDirectory(m_Root);
                Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(webRoot, "bin") + "\"");
                Run("ln", "-s \"" + Path.Combine(webRoot, "bin") + "\" \"" + Path.Combine(webRoot, "Config") + "\" \"" + Path.Combine(webRoot, "web.config") + "\" \"" + m_Root + "\"");
                foreach (string page in new[] { "Template", "Dialog", "Tabs" })
                {
                    using (Stream s = typeof(Site).Assembly.GetManifestResourceStream("WebControls." + page + ".aspx"))
                    using (var file = File.Create(Path.Combine(m_Root, page + ".aspx")))
                    {
                        s.CopyTo(file);
                    }
                }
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

            public string Get(string page)
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(Url(page));
                }
            }

            /// <summary>Posts the page's hidden fields back with the given name/value pairs.</summary>
            public string PostBack(string page, string html, params string[] fields)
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
                    return Encoding.UTF8.GetString(client.UploadValues(Url(page), form));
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

using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The template pages, the field control base and the compressed view state, through XSP4 on a web root
    /// that shares the site's bin/, web.config, resources, Controls/ and Shop/ and has a front template list of its own.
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
            using (HttpWebResponse response = m_Site.Response("GoogleMap.aspx"))
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Assert.StartsWith("text/xml", response.ContentType);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<urlset", reader.ReadToEnd());
            }
        }

        [Fact]
        public void TemplatePage_ChecksItsRequest_ThenAnswersWithTheTemplateListedForIt()
        {
            Assert.Equal("mood 3", m_Site.Get("MoodList.aspx?moodId=3"));
            Assert.Contains("<ul>缺少 moodId 参数</ul>", m_Site.Get("MoodList.aspx"));
        }

        [Fact]
        public void DynamicPage_TakesTheTemplateListedForItsName_AndFillsItsRequestValues()
        {
            string html = m_Site.Get("Shop/ShowProducerList.aspx?id=7x&name=a");
            Assert.Equal("id=0 name=a", html);
            // A key that begins another key's name leaves that name to its own key.
            Assert.Equal("id=0 name=a", m_Site.Get("Shop/ShowProducerList.aspx?i=5&id=7x&name=a"));
        }

        [Fact]
        public void FieldControls_KeepTheirValuesAndSettingsOverAPostBack_InTheCompressedViewState()
        {
            string html = m_Site.Get("Field.aspx");
            Assert.Contains("name=\"__VSTATE\"", html);
            Assert.Contains("checked=\"checked\"", html);

            Assert.Contains("[v1|s0|True|False]", m_Site.PostBack("Field.aspx", html));
            Assert.Contains("[v1|s0|True|True]", m_Site.PostBack("Field.aspx", html, "Bool$ChkBoolean", "on"));

            string state = Regex.Match(html, "name=\"__VSTATE\" id=\"__VSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string altered = (state[10] == 'A' ? "B" : "A");
            var ex = Assert.Throws<WebException>(() => m_Site.PostBack("Field.aspx", html, "__VSTATE", state.Substring(0, 10) + altered + state.Substring(11)));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)ex.Response).StatusCode);
        }

        /// <summary>The web root: the site's bin/, web.config, Controls/, Shop/, GoogleMap.aspx and Config/ files, with a front template list and templates of its own, and Field.aspx.</summary>
        public sealed class Site : XspWebRoot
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

            public Site()
            {
                Directory.CreateDirectory(Path.Combine(Root, "Config"));
                Directory.CreateDirectory(Path.Combine(Root, "Template"));
                Link(string.Empty, "bin", "web.config", "App_GlobalResources", "Controls", "Shop", "GoogleMap.aspx", "MoodList.aspx", "ShowError.aspx");
                Link("Template", Path.Combine("Template", "其他模板"));
                foreach (string file in Directory.GetFiles(Path.Combine(WebRoot, "Config")))
                {
                    if (Path.GetFileName(file) != "FrontTemplateList.config")
                    {
                        Link("Config", file);
                    }
                }
                File.WriteAllText(Path.Combine(Root, "Config", "FrontTemplateList.config"),
                    "<FrontTemplateList><zh-cn><FrontTemplate Key=\"showproducerlist\" Value=\"/Producers.html\" /><FrontTemplate Key=\"MoodList\" Value=\"/Mood.html\" /></zh-cn></FrontTemplateList>");
                File.WriteAllText(Path.Combine(Root, "Template", "Mood.html"), "mood @RequestInt_moodId");
                File.WriteAllText(Path.Combine(Root, "Template", "Producers.html"), "id=@RequestInt_id name=@Request_name");
                File.WriteAllText(Path.Combine(Root, "Field.aspx"), FieldPage);
                Start();
            }

            public HttpWebResponse Response(string page)
            {
                return (HttpWebResponse)WebRequest.Create(Url(page)).GetResponse();
            }
        }
    }
}

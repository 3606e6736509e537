/*
 * Drives the site's custom web controls through real HTTP requests to pages served by XSP4, and
 * tests two more controls directly in memory. ControlsSite, shared as a fixture by every test in
 * the class, builds a web root from the site's bin, web.config, sitemap and Config, writes three
 * small .aspx pages that use the controls, and starts the server. FormClient acts as a browser: it
 * GETs a page, then posts the form back with the page's hidden fields plus the fields the test
 * supplies, keeping cookies so the session survives. GridRows is the data source that the grid
 * page loads by type name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;
using DradeZo.Framework.Controls;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>DradeZo.Framework.Controls: pages of the controls driven through XSP4, and the tree XML and pager.</summary>
    public class FrameworkControlsTests : IClassFixture<ControlsSite>
    {
        private readonly ControlsSite m_Site;

        /// <summary>
        /// xUnit passes in the one ControlsSite it builds for this class, so the server starts once
        /// for all of its tests.
        /// </summary>
        public FrameworkControlsTests(ControlsSite site)
        {
            m_Site = site;
        }

        [Fact]
        public void ValidatorsStopABadPostAndLetAGoodOneThrough()
        {
            // The dictionary keys are control IDs, which double as post names because these
            // controls sit directly in the page's form.
            var client = new FormClient(m_Site.Url("Admin/Ssms/Student.aspx"));
            var good = new Dictionary<string, string>
            {
                { "TxtName", "张三" }, { "DpkDate", "2021-02-15" }, { "TxtEmail", "a.b@c.com.cn" }, { "TxtMobile", "13912345678" },
                { "TxtMoney", "12.50" }, { "TxtNumber", "-3" }, { "TxtPositive", "7" }, { "TxtPhone", "010-12345678" },
                { "TxtUrl", "http://www.example.com/a.aspx?id=1" }, { "TxtZip", "100080" }, { "BtnSubmit", "x" }
            };
            // A valid post runs the click handler, which writes 'saved' and the picked date, and
            // no validator message is visible.
            string page = client.Post(good);
            Assert.Contains("saved 2021-02-15", page);
            Assert.Empty(ControlsSite.ShownValidators(page));

            // Each bad value breaks exactly one validator, and ShownValidators returns ids in page
            // order, so the expected list follows the order of the page. For example, the empty
            // name trips the required validator and '0' fails the positive-number check.
            var bad = new Dictionary<string, string>
            {
                { "TxtName", "" }, { "DpkDate", "2021-13-01" }, { "TxtEmail", "a@" }, { "TxtMobile", "1391234" },
                { "TxtMoney", "1.2.3" }, { "TxtNumber", "3a" }, { "TxtPositive", "0" }, { "TxtPhone", "12-34" },
                { "TxtUrl", "www.example.com" }, { "TxtZip", "10008" }, { "BtnSubmit", "x" }
            };
            // A new client GETs the page afresh, so this post does not build on the result of the
            // good post.
            page = new FormClient(m_Site.Url("Admin/Ssms/Student.aspx")).Post(bad);
            Assert.DoesNotContain("saved", page);
            Assert.Equal(new[] { "ValrName", "Vdate", "Vemail", "Vmobile", "Vmoney", "Vnum", "Vpnum", "Vtel", "Vurl", "Vzip" }, ControlsSite.ShownValidators(page));
        }

        [Fact]
        public void FormTitleAndButtonFollowTheActionAndTheTrailComesFromTheSiteMap()
        {
            // Without Action the alternate controls show their Text; with Action=Modify both the
            // title and the button show AlternateText.
            string add = new FormClient(m_Site.Url("Admin/Ssms/Student.aspx")).Page;
            string modify = new FormClient(m_Site.Url("Admin/Ssms/Student.aspx?Action=Modify")).Page;
            Assert.Contains("<h3>添加学生</h3>", add);
            Assert.Contains("<h3>修改学生</h3>", modify);
            Assert.Contains("value=\"修改\"", modify);
            // The trail is cut out of the SiteMapPath span and its tags stripped. The first six
            // steps come from Web.sitemap, and the last two are the CurrentNode and AdditionalNode
            // set in Page_Load.
            string trail = Regex.Replace(Regex.Match(add, "<span id=\"SmpNavigator\">(.*?)</span><br", RegexOptions.Singleline).Groups[1].Value, "<[^>]+>", "");
            Assert.Equal("后台管理 &gt; 学校管理系统 &gt; 学校管理 &gt; 年级管理 &gt; 班级管理 &gt; 学生管理 &gt; 学生 张三 &gt; 第 1 页", trail);
        }

        [Fact]
        public void GridPagesThroughItsDataSourceAndSelectListHoldsTheCheckedKeysOfThePageShown()
        {
            var client = new FormClient(m_Site.Url("Admin/Ssms/SchoolManager.aspx"));
            // {$Field} in RowDblclickUrl is replaced by each row's data key, so the row keyed 101
            // links to presentId=101.
            Assert.Contains("ondblclick=\"window.location.href=&#39;PresentView.aspx?presentId=101&#39;;\"", client.Page);
            // With no box checked, SelectList is empty.
            Assert.Contains("Selected=[]", client.Post(new Dictionary<string, string> { { "BtnSelected", "x" } }));
            // Row controls are numbered from ctl02 after the header's ctl01, so ctl03 and ctl05
            // are the second and fourth rows of page one, keys 101 and 103.
            Assert.Contains("Selected=[101,103]", client.Post(new Dictionary<string, string>
            {
                { "Egv$ctl03$CheckBoxButton", "on" }, { "Egv$ctl05$CheckBoxButton", "on" }, { "BtnSelected", "x" }
            }));
            // Paging is posted as the grid's own postback event with 1-based numbers. With 12 rows
            // at 5 per page, page 3 holds indexes 10 and 11, keys 110 and 111.
            string last = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "Egv" }, { "__EVENTARGUMENT", "Page$3" } });
            Assert.Contains("<td>110</td>", last);
            Assert.Contains("<td>111</td>", last);
            Assert.DoesNotContain("<td>109</td>", last);
            // On page three ctl03 is the second row, key 111. The result holds only that key, so
            // SelectList reads just the rows now shown and nothing checked earlier is carried
            // over.
            Assert.Contains("Selected=[111]", client.Post(new Dictionary<string, string> { { "Egv$ctl03$CheckBoxButton", "on" }, { "BtnSelected", "x" } }));
        }

        [Fact]
        public void ValidateCodeAcceptsOnlyTheCodeOfTheLastImage()
        {
            var client = new FormClient(m_Site.Url("Admin/Ssms/Code.aspx"));
            // The image URL is HTML-encoded in the page, so it is decoded and then resolved
            // against the page's folder. Fetching it with the session cookie is what makes the
            // code that the post is checked against.
            string image = HttpUtility.HtmlDecode(Regex.Match(client.Page, "<img src=\"([^\"]+)\"").Groups[1].Value);
            client.Get(new Uri(new Uri(m_Site.Url("Admin/Ssms/")), image).ToString());
            // A wrong guess fails, and the label echoes the expected code after 'value=', which
            // the test reads back as four word characters.
            string code = Regex.Match(client.Post(new Dictionary<string, string> { { "TxtCode", "x" }, { "Btn", "x" } }), "bad value=(\\w{4})<").Groups[1].Value;
            Assert.Equal(4, code.Length);
            // The code is accepted with a leading space and in lower case, so the check trims the
            // input and ignores case.
            Assert.Contains("ok value=" + code, client.Post(new Dictionary<string, string> { { "TxtCode", " " + code.ToLowerInvariant() }, { "Btn", "x" } }));
        }

        [Fact]
        public void TreeXmlCarriesEachItemAndEscapesItsText()
        {
            // The first item fills every property with text that needs escaping; the second sets
            // only Text, to show that unset properties produce no attribute.
            var list = new XTreeCollection
            {
                new XTreeItem { Text = "A&B <学校>", NodeId = "SchoolId=3|7", XmlSrc = "SsmsClassTree.aspx?GradeId=7&x=1", Expand = "1", AnchorType = "2" },
                new XTreeItem { Text = "C" }
            };
            var xml = new XmlDocument();
            // Loading the output into an XmlDocument proves it is well-formed. The attribute
            // values read back unchanged, which shows '&', '<' and '>' were escaped.
            xml.LoadXml(list.ToString());
            XmlNodeList items = xml.DocumentElement.SelectNodes("tree");
            Assert.Equal(2, items.Count);
            Assert.Equal("A&B <学校>", items[0].Attributes["text"].Value);
            Assert.Equal("SchoolId=3|7", items[0].Attributes["nodeId"].Value);
            Assert.Equal("SsmsClassTree.aspx?GradeId=7&x=1", items[0].Attributes["src"].Value);
            Assert.Null(items[1].Attributes["src"]);
        }

        [Fact]
        public void PagerRaisesPageChangedWithThePageAskedForWithinTheRange()
        {
            // 20 records at 3 per page make 7 pages.
            var pager = new AspNetPager { PageSize = 3, RecordCount = 20 };
            var pages = new List<int>();
            pager.PageChanged += (src, e) => pages.Add(e.NewPageIndex);
            // '2' is in range and is raised as 2. '9' is past the last page and is raised as 7,
            // '0' is raised as 1, and 'x' is not a number and raises no event, giving [2, 7, 1].
            foreach (string argument in new[] { "2", "9", "0", "x" })
            {
                pager.RaisePostBackEvent(argument);
            }
            Assert.Equal(new[] { 2, 7, 1 }, pages);
        }
    }

    /// <summary>Rows for the grid page's ObjectDataSource: 12 rows, keys 100..111.</summary>
    public class GridRows
    {
        /// <summary>
        /// Serves ObjectDataSource paging by returning indexes from startRowIndex up to
        /// startRowIndex + maximumRows, stopping at GetCount, each keyed 100 plus its index. A
        /// start of 10 with 5 rows gives indexes 10 and 11, keys 110 and 111.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetList(int startRowIndex, int maximumRows)
        {
            var list = new List<KeyValuePair<int, string>>();
            for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, GetCount()); i++)
            {
                list.Add(new KeyValuePair<int, string>(100 + i, "学校 " + (i + 1)));
            }
            return list;
        }

        /// <summary>
        /// This fixed total sets the grid's page count: 12 rows at 5 per page is 3 pages.
        /// </summary>
        public static int GetCount()
        {
            return 12;
        }
    }

    /// <summary>A copy of the site's bin, web.config, Config and Web.sitemap with two pages of the controls, served by XSP4.</summary>
    public sealed class ControlsSite : XspWebRoot
    {

        /// <summary>
        /// Every validator id starts with V, which is what ShownValidators matches on.
        /// Display=Dynamic renders a passing validator hidden, so its span can still be told apart.
        /// The click handler writes its result only when IsValid.
        /// </summary>
        private const string FormPage = @"<%@ Page Language=""C#"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e) { SmpNavigator.CurrentNode = ""学生 张三""; SmpNavigator.AdditionalNode = ""第 1 页""; }
    protected void BtnSubmit_Click(object sender, EventArgs e) { if (IsValid) { LblResult.Text = ""saved "" + DpkDate.Date.ToString(""yyyy-MM-dd""); } }
</script>
<html><head runat=""server""><title>form</title></head><body><form id=""form1"" runat=""server"">
<pe:ExtendedSiteMapPath ID=""SmpNavigator"" runat=""server"" /><br />
<h3><pe:AlternateLiteral ID=""AltrTitle"" runat=""server"" Text=""添加学生"" AlternateText=""修改学生"" /></h3>
<asp:TextBox ID=""TxtName"" runat=""server"" /><pe:RequiredFieldValidator ID=""ValrName"" runat=""server"" ControlToValidate=""TxtName"" ErrorMessage=""请输入姓名"" Display=""Dynamic"" />
<pe:DatePicker ID=""DpkDate"" runat=""server"" /><pe:DateValidator ID=""Vdate"" runat=""server"" ControlToValidate=""DpkDate"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtEmail"" runat=""server"" /><pe:EmailValidator ID=""Vemail"" runat=""server"" ControlToValidate=""TxtEmail"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtMobile"" runat=""server"" /><pe:MobileValidator ID=""Vmobile"" runat=""server"" ControlToValidate=""TxtMobile"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtMoney"" runat=""server"" /><pe:MoneyValidator ID=""Vmoney"" runat=""server"" ControlToValidate=""TxtMoney"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtNumber"" runat=""server"" /><pe:NumberValidator ID=""Vnum"" runat=""server"" ControlToValidate=""TxtNumber"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtPositive"" runat=""server"" /><pe:PositiveNumValidator ID=""Vpnum"" runat=""server"" ControlToValidate=""TxtPositive"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtPhone"" runat=""server"" /><pe:TelephoneValidator ID=""Vtel"" runat=""server"" ControlToValidate=""TxtPhone"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtUrl"" runat=""server"" /><pe:UrlValidator ID=""Vurl"" runat=""server"" ControlToValidate=""TxtUrl"" Display=""Dynamic"" />
<asp:TextBox ID=""TxtZip"" runat=""server"" /><pe:ZipCodeValidator ID=""Vzip"" runat=""server"" ControlToValidate=""TxtZip"" Display=""Dynamic"" />
<pe:AlternateButton ID=""BtnSubmit"" runat=""server"" Text=""添加"" AlternateText=""修改"" OnClick=""BtnSubmit_Click"" />
<asp:Label ID=""LblResult"" runat=""server"" />
</form></body></html>";

        /// <summary>
        /// The ObjectDataSource names GridRows together with its assembly, which is why the
        /// constructor copies this test assembly into bin. EnablePaging makes it call GetList with
        /// a start index and a row count, and GetCount for the total.
        /// </summary>
        private const string GridPage = @"<%@ Page Language=""C#"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e) { Egv.RowDblclickUrl = ""PresentView.aspx?presentId={$Field}""; }
    protected void BtnSelected_Click(object sender, EventArgs e) { LblResult.Text = ""Selected=["" + Egv.SelectList + ""]""; }
</script>
<html><head runat=""server""><title>grid</title></head><body><form id=""form1"" runat=""server"">
<pe:ExtendedGridView ID=""Egv"" runat=""server"" DataSourceID=""Ods"" DataKeyNames=""Key"" AllowPaging=""true"" PageSize=""5""
    AutoGenerateColumns=""false"" AutoGenerateCheckBoxColumn=""true"">
    <Columns><asp:BoundField DataField=""Key"" HeaderText=""ID"" /><asp:BoundField DataField=""Value"" HeaderText=""名称"" /></Columns>
</pe:ExtendedGridView>
<asp:ObjectDataSource ID=""Ods"" runat=""server"" TypeName=""DradeZo.Tests.GridRows, DradeZo.Tests"" EnablePaging=""true"" SelectMethod=""GetList"" SelectCountMethod=""GetCount"" />
<asp:Button ID=""BtnSelected"" runat=""server"" Text=""显示勾选"" OnClick=""BtnSelected_Click"" />
<asp:Label ID=""LblResult"" runat=""server"" />
</form></body></html>";

        /// <summary>
        /// The label shows whether validation passed and the code the ValidateCode control holds,
        /// which the test reads to learn the expected code.
        /// </summary>
        private const string CodePage = @"<%@ Page Language=""C#"" %>
<script runat=""server"">
    protected void Btn_Click(object sender, EventArgs e) { LblResult.Text = (IsValid ? ""ok"" : ""bad"") + "" value="" + Vcode.ValidateCodeValue; }
</script>
<html><head runat=""server""><title>code</title></head><body><form id=""form1"" runat=""server"">
<asp:TextBox ID=""TxtCode"" runat=""server"" /><pe:ValidateCode ID=""Vcode"" runat=""server"" />
<pe:ValidCodeValidator ID=""Vvc"" runat=""server"" ControlToValidate=""TxtCode"" ErrorMessage=""验证码不正确"" />
<asp:Button ID=""Btn"" runat=""server"" Text=""登录"" OnClick=""Btn_Click"" /><asp:Label ID=""LblResult"" runat=""server"" />
</form></body></html>";

        public ControlsSite()
        {
            // bin receives the site's assemblies, and then this test assembly, so the pages can
            // use both the controls and GridRows.
            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            foreach (string file in Directory.GetFiles(Path.Combine(WebRoot, "bin")))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            File.Copy(typeof(GridRows).Assembly.Location, Path.Combine(bin, "DradeZo.Tests.dll"));
            File.Copy(Path.Combine(WebRoot, "web.config"), Path.Combine(Root, "web.config"));
            File.Copy(Path.Combine(WebRoot, "Web.sitemap"), Path.Combine(Root, "Web.sitemap"));
            Link("", "Config");
            Directory.CreateDirectory(Path.Combine(Root, "Admin", "Ssms"));
            File.WriteAllText(Path.Combine(Root, "Admin", "Ssms", "Student.aspx"), FormPage);
            File.WriteAllText(Path.Combine(Root, "Admin", "Ssms", "SchoolManager.aspx"), GridPage);
            File.WriteAllText(Path.Combine(Root, "Admin", "Ssms", "Code.aspx"), CodePage);
            Directory.CreateDirectory(Path.Combine(Root, "Controls"));
            // The validate-code image page is copied from the site so that the image on Code.aspx
            // can be served.
            File.Copy(Path.Combine(WebRoot, "Controls", "ValidateCodeImage2.aspx"), Path.Combine(Root, "Controls", "ValidateCodeImage2.aspx"));
            // Start comes last, once every file the server will serve is in place.
            Start();
        }

        /// <summary>The ids of the validators whose message the page shows.</summary>
        public static string[] ShownValidators(string page)
        {
            var shown = new List<string>();
            // A match needs an id starting with V and some message text in the span. A span is
            // counted only if its attributes contain neither display:none nor visibility:hidden,
            // and matches come in page order.
            foreach (Match m in Regex.Matches(page, "<span id=\"(V\\w+)\"([^>]*)>[^<]+</span>"))
            {
                if (!m.Groups[2].Value.Contains("display:none") && !m.Groups[2].Value.Contains("visibility:hidden"))
                {
                    shown.Add(m.Groups[1].Value);
                }
            }
            return shown.ToArray();
        }
    }

    /// <summary>GETs a page, then posts its form back with the hidden fields it holds; keeps the session cookie.</summary>
    public sealed class FormClient
    {
        private readonly string m_Url;
        /// <summary>
        /// One container lives as long as the client and carries the session cookie from the first
        /// GET into every later request.
        /// </summary>
        private readonly CookieContainer m_Cookies = new CookieContainer();
        /// <summary>
        /// Page holds the response to the first GET or to the last Post, and Post reads its hidden
        /// fields from it, so each post builds on the page before it.
        /// </summary>
        public string Page;

        public FormClient(string url)
        {
            m_Url = url;
            Page = Get(url);
        }

        /// <summary>
        /// Get does not touch Page, so a side request such as the image fetch leaves the form to
        /// post back intact.
        /// </summary>
        public string Get(string url)
        {
            using (var web = new Web(m_Cookies))
            {
                return web.DownloadString(url);
            }
        }

        public string Post(Dictionary<string, string> fields)
        {
            var form = new StringBuilder();
            // The regex relies on hidden inputs written in the order type, name, id, value. Values
            // are HTML-decoded from the page and then URL-encoded for the body. A hidden field the
            // caller also supplies is skipped, so the caller's value wins, as with __EVENTTARGET
            // for paging.
            foreach (Match m in Regex.Matches(Page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                if (!fields.ContainsKey(m.Groups[1].Value))
                {
                    form.Append(HttpUtility.UrlEncode(m.Groups[1].Value)).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value))).Append('&');
                }
            }
            // Inputs not listed here are left out of the body, as a browser leaves out an
            // unchecked box.
            foreach (KeyValuePair<string, string> field in fields)
            {
                form.Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value)).Append('&');
            }
            using (var web = new Web(m_Cookies))
            {
                // The form content type is what lets ASP.NET read the body as posted fields.
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                Page = web.UploadString(m_Url, form.ToString());
            }
            return Page;
        }

        private sealed class Web : WebClient
        {
            private readonly CookieContainer m_Cookies;

            public Web(CookieContainer cookies)
            {
                m_Cookies = cookies;
                // UTF-8 is used both to encode posted text and to decode pages, so Chinese text in
                // fields and responses survives the round trip.
                Encoding = Encoding.UTF8;
            }

            protected override WebRequest GetWebRequest(Uri address)
            {
                // Every request made through this client gets the shared container, which is how
                // the session cookie from one call reaches the next.
                var request = (HttpWebRequest)base.GetWebRequest(address);
                request.CookieContainer = m_Cookies;
                return request;
            }
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The template engine and the template pages, through XSP4 on a web root whose Template/, Config/, CommonTemplate/ and
    /// Include/ are folders of its own: the shipped label library, pagers and templates linked in beside the labels and
    /// templates below.
    /// PE_Author holds 25 passed authors (作者1 … 作者25, hits 10 × ID) and one not passed.
    /// </summary>
    public class TemplatesTests : IClassFixture<TemplatesTests.Site>
    {
        readonly Site m_Site;

        public TemplatesTests(Site site)
        {
            m_Site = site;
        }

        string Get(string path)
        {
            return m_Site.Send(path, new CookieContainer()).Body;
        }

        [Fact]
        public void TheAuthorListPage_ShowsTheSiteNameAndAPageOfAuthors_WithAPagerToTheOthers()
        {
            string first = Get("/ShowAuthorList.aspx");
            Assert.Contains("<h1>DradeZo SiteFactory</h1>", first);
            Assert.Contains("<a href=\"/ShowAuthor.aspx?id=20\">作者20</a>", first);
            Assert.DoesNotContain("作者21<", first);
            Assert.Contains("共 25 位作者", first);
            Assert.Contains("<b>1</b> <a href=\"/ShowAuthorList.aspx?page=2\">2</a>", first);

            string second = Get("/ShowAuthorList.aspx?page=2");
            Assert.Contains("<a href=\"/ShowAuthor.aspx?id=21\">作者21</a>", second);
            Assert.Contains("<a href=\"/ShowAuthor.aspx?id=25\">作者25</a>", second);
            Assert.DoesNotContain("作者20<", second);
            Assert.DoesNotContain("作者26", second);
            Assert.Contains("<a href=\"/ShowAuthorList.aspx\">1</a> <b>2</b>", second);
        }

        [Fact]
        public void TheHomePage_ShowsTheSiteNameAndTheLatestPassedItemsOfANode()
        {
            string html = Get("/");
            Assert.Contains("<h1>DradeZo SiteFactory</h1>", html);
            Assert.Contains("<a href=\"/Category_1/index.aspx\">新闻中心</a></h2>", html);
            Assert.Contains("<a href=\"/Item/25.aspx\">新闻25</a> <span>2024-05-25</span>", html);
            Assert.Contains(">新闻16</a> <span>2024-05-16</span>", html);
            Assert.DoesNotContain("新闻15<", html);
            Assert.DoesNotContain("新闻26", html);
            Assert.True(html.IndexOf("新闻25") < html.IndexOf("新闻24"));
        }

        [Fact]
        public void TheCopyFromPage_ListsOnlyItsArticles_PageByPage()
        {
            string first = Get("/ShowCopyFrom.aspx?copyfrom=" + HttpUtility.UrlEncode("新华社"));
            Assert.Contains(">新闻25</a>", first);
            Assert.DoesNotContain("商品1", first);
            string second = Get("/ShowCopyFrom.aspx?copyfrom=" + HttpUtility.UrlEncode("新华社") + "&page=2");
            Assert.Contains("<h1>来源：新华社</h1>", second);
            Assert.Contains(">新闻5</a> <span>2024-05-05</span>", second);
            Assert.Contains(">新闻1</a>", second);
            Assert.DoesNotContain("新闻6<", second);
            Assert.Contains("共 25 条信息", second);
            Assert.Contains("<b>2</b>", second);
        }

        [Fact]
        public void ModelTemplatesAndContentLabels_AreMadeForACustomModel_AndShowAnItem()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            SiteFixture.Reply page = m_Site.Send("/Admin/Template/ModelTemplateCreate.aspx", cookies);
            Assert.Contains("<option value=\"102\">文章二</option>", page.Body);
            string check = Regex.Match(page.Body, "name=\"([^\"]*CheckBoxButton)\"[^>]*>\\s*</td><td>内容页.html").Groups[1].Value;
            Assert.Contains("生成<font style='color:red'>文章二_内容页.html</font>成功！", m_Site.PostBack(page, "/Admin/Template/ModelTemplateCreate.aspx", cookies,
                "LstModels", "102", check, "on", "TBtnBacthCreate", "生成").Body);
            Assert.Contains("刷新<font style='color:red'>文章二_内容页</font>成功！", m_Site.PostBack("/Admin/Template/ModelTemplateCreate.aspx", cookies,
                "LstModels", "102", "LBtnBacthCreate", "刷新").Body);

            // The label library is watched: the new category folder is seen once its change arrives.
            string html = Get("/Article.aspx?id=3");
            for (int i = 0; i < 50 && html.Contains("[err:"); i++)
            {
                System.Threading.Thread.Sleep(100);
                html = Get("/Article.aspx?id=3");
            }
            Assert.Contains("<h2>新闻3</h2>", html);
            Assert.Contains("<p>作者：记者</p>", html);
            Assert.Contains("<p>内容：正文3</p>", html);
        }

        [Fact]
        public void AVisitorSubmitsTheFormBoundToAWorkCategory_WithTheCodeOfTheCaptcha()
        {
            var visitor = new CookieContainer();
            const string form = "/WebForm.aspx?customformid=103&workcategoryid=1";
            SiteFixture.Reply page = m_Site.Send(form, visitor);
            Assert.Contains("事由：", page.Body);
            m_Site.Send("/Controls/ValidateCodeImage2.aspx", visitor);
            string code = m_Site.Send("/Code.aspx", visitor).Body;
            Assert.Equal(4, code.Length);
            Assert.Contains("验证码错误", m_Site.PostBack(page, form, visitor, "RepModel$ctl00$Field$DradeZo2007$TxtSingleLine", "有事",
                "RepModel$ctl01$Field$DradeZo2007$TxtSingleLine", "请假", "TxtValCode", "X" + code, "BtnSubmit", "提交").Body);
            Assert.Contains("提交表单信息成功", m_Site.PostBack(page, form, visitor, "RepModel$ctl00$Field$DradeZo2007$TxtSingleLine", "有事",
                "RepModel$ctl01$Field$DradeZo2007$TxtSingleLine", "请假", "TxtValCode", code, "BtnSubmit", "提交").Body);
            Assert.Equal("请假|有事", m_Site.Send("/Code.aspx?work=1", visitor).Body);
        }

        [Fact]
        public void Labels_TakeTheirParametersAndData_IntoXsltOrLoopTemplates_WithNestedLabelsAndSiteTags()
        {
            string html = Get("/Labels.aspx?id=3");
            Assert.Contains("[作者：作者3，点击三十次]", html);
            Assert.Contains("[作者1，点击十次]", html);
            Assert.Contains("[A作者1A作者2|2]", html);
            Assert.Contains("[十|一百零五|一万零一十|壹仟零伍元零柒分|伍角|星期一|**乙丙]", html);
            Assert.Contains("[webmaster|{PE.SiteConfig.nothing/}]", html);
        }

        [Fact]
        public void WrongLabelsAreReported_WithTheEnginesOwnMessages()
        {
            string html = Get("/WrongLabels.aspx");
            Assert.Contains("[err:标签\"没有的标签\"不存在！]", html);
            Assert.Contains("[err:标签\"错误类型\"的数据类型\"Nothing\"无法识别！]", html);
            Assert.Contains("[err:标签\"错误查询\"数据源读取错，原因：", html);
            Assert.Contains("[err:数据源标签\"{PE.DataSource id=\"d\" /}\"没有设置datasource属性！]", html);
            Assert.Contains("[err:数据源标签\"{PE.DataSource datasource=\"正文\" /}\"没有设置id属性！]", html);
            Assert.Contains("[err:标签\"{PE.Label id=\"作者名单\" count=3 /}\"格式错误", html);
        }

        [Fact]
        public void DataSourceFields_ShowTheFirstRecord_AndAPagedFieldOnlyTheCurrentPage()
        {
            string first = Get("/Fields.aspx");
            Assert.Contains("[作者1]", first);
            Assert.Contains("<p>乙</p>", first);
            Assert.DoesNotContain("<p>丙</p>", first);
            Assert.Contains("<option selected=\"true\" value=\"/Fields.aspx?page={$pageid/}\">第1页： 一</option><option value=\"/Fields.aspx?page=2\">第2页： 二</option>", first);

            string second = Get("/Fields.aspx?page=2");
            Assert.Contains("<p>丙</p>", second);
            Assert.DoesNotContain("<p>乙</p>", second);

            // A page below 1 is the first page.
            Assert.Contains("<p>乙</p>", Get("/Fields.aspx?page=0"));
        }

        [Fact]
        public void AnAjaxLabel_LeavesAPlaceholder_ThatAjaxAspxFills()
        {
            string html = Get("/AjaxLabel.aspx");
            Assert.DoesNotContain("[作者", html);
            Match body = Regex.Match(html, "x.send\\(\"([^\"]*)\"\\)");
            Assert.True(body.Success, html);
            string answer = m_Site.Send("/Ajax.aspx", new CookieContainer(), body.Groups[1].Value).Body;
            Assert.Equal("[作者1][作者2]", answer);
        }

        [Fact]
        public void AnAdministratorAddsACodeSnippet_UsesItInATemplate_AndTheFrontPageChanges()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            Assert.Contains("添加代码段成功！", m_Site.PostBack("/Admin/Template/CodeSnippet.aspx", cookies, "TxtName", "Footer", "TxtCategory", "通用",
                "TxtDescription", "页脚", "TxtContent", "<p>{PE.SiteConfig.sitename/} 版权所有</p>", "Button1", "保存").Body);
            Assert.Contains("目标分类中已经存在", m_Site.PostBack("/Admin/Template/CodeSnippet.aspx", cookies, "TxtName", "Footer", "TxtCategory", "通用",
                "TxtContent", "<p>x</p>", "Button1", "保存").Body);
            string editor = m_Site.Send("/Admin/Template/ModelTemplateEdit.aspx", cookies).Body;
            Match snippet = Regex.Match(editor, "outype=\"4\" alt=\"页脚\" onclick=\"cit\\(\\)\" code=\"([^\"]*)\">Footer<");
            Assert.True(snippet.Success, editor);
            Assert.Contains("outype=\"21\" title=\"已审核的作者，按 ID 排列，分页\">作者列表<", editor);

            string template = "<h2>首页</h2>{PE.Label id=\"作者名单\" count=\"1\" /}" + HttpUtility.HtmlDecode(snippet.Groups[1].Value);
            Assert.Contains("保存模型模板数据成功！", m_Site.PostBack("/Admin/Template/ModelTemplateEdit.aspx", cookies, "TxtFileName", "首页.html",
                "TxtTemplate", template, "BtnSubmit", "保存").Body);
            Assert.Contains("前台动态页面模板配置保存成功！", m_Site.PostBack("/Admin/Template/FrontPageTemplateConfig.aspx", cookies,
                "ctl00$CphContent$TemplateShowCopyFromList$TxtTemplate", "../CommonTemplate/首页.html", "ctl00$CphContent$BtnSubmit", "保存设置").Body);
            Assert.Equal("<h2>首页</h2>[A作者1|1]<p>DradeZo SiteFactory 版权所有</p>", Get("/ShowCopyFromList.aspx"));

            SiteFixture.Reply list = m_Site.Send("/Admin/Template/CodeSnippetManage.aspx", cookies);
            Assert.Contains("<td>页脚</td>", list.Body);
            string check = Regex.Match(list.Body, "name=\"([^\"]*CheckBoxButton)\"").Groups[1].Value;
            Assert.Contains("批量删除成功！", m_Site.PostBack(list, "/Admin/Template/CodeSnippetManage.aspx", cookies, check, "on", "BtnDel", "删除选定的代码段").Body);
            Assert.DoesNotContain("Footer", m_Site.Send("/Admin/Template/ModelTemplateEdit.aspx", cookies).Body);
        }

        [Fact]
        public void IncludeFiles_AreTheirTemplatesParsed_IntoTheIncludeFolder()
        {
            Assert.Equal("done", Get("/MakeIncludes.aspx"));
            Assert.Equal("<p>DradeZo SiteFactory</p>[A作者1|1]", Get("/Include/Footer.html"));
        }

        [Fact]
        public void LabelLevelAnalay_ListsTheLabelsOfATemplate_WithTheLabelsTheirTemplatesHold()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            string html = m_Site.Send("/Admin/Template/LabelLevelAnalay.aspx?name=" + HttpUtility.UrlEncode("/Nested.html"), cookies).Body;
            Assert.Contains("var labels = [\"0.0.1..|||外层\",\"1.0.0..SqlQuery|||作者名单\",\"0.0.0.False.DataSource|||正文\",];", html);
        }

        [Fact]
        public void FrontPageTemplateConfig_FlagsOnlyATemplateThatIsMissing()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            string html = m_Site.Send("/Admin/Template/FrontPageTemplateConfig.aspx", cookies).Body;
            Assert.Matches("id=\"ctl00_CphContent_LabelShowAuthor\"[^>]*>当前指定的模板页不存在！<", html);
            Assert.Single(Regex.Matches(html, "当前指定的模板页不存在！"));
        }

        [Fact]
        public void ACommonTemplateIsCopiedAndDeleted_AndACopyOutsideTheFolderIsRefused()
        {
            const string Manage = "/Admin/Template/ModelTemplateManage.aspx";
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            SiteFixture.Reply page = m_Site.Send(Manage, cookies);
            string copy = Regex.Match(page.Body, "内容页\\.html</td>(?:(?!</tr>).)*?__doPostBack\\(&#39;([^&]*LbtnCopy)&#39;", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("复制文件成功。", m_Site.PostForm(page, Manage, cookies, "__EVENTTARGET", copy).Body);
            page = m_Site.Send(Manage, cookies);
            string delete = Regex.Match(page.Body, "复件内容页\\.html</td>(?:(?!</tr>).)*?__doPostBack\\(&#39;([^&]*LbtnDel)&#39;", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("删除文件成功。", m_Site.PostForm(page, Manage, cookies, "__EVENTTARGET", delete).Body);
            Assert.DoesNotContain("复件内容页.html", m_Site.Send(Manage, cookies).Body);

            Assert.Contains("文件路径不正确！", m_Site.PostForm(page, Manage, cookies, "HdnCopyFile", "内容页.html", "TxtCopyFile", "../复件.html", "EBtnCopyFile", "复制").Body);
            Assert.Equal(HttpStatusCode.NotFound, m_Site.Send("/复件.html", cookies).Status);
        }

        [Fact]
        public void ACommonTemplateOpensInTheEditor_WhenTheBrowserSendsNoReferrer()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            SiteFixture.Reply page = m_Site.Send("/Admin/Template/ModelTemplateEdit.aspx?Action=Modify&Type=UrlReferrer&Dir=" + HttpUtility.UrlEncode("/内容页.html"), cookies);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("/内容页.html", page.Body);
        }

        [Fact]
        public void TheFieldPickerShowsTheParsersMessage_ForADataSourceTagThatIsNotWellFormed()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            SiteFixture.Reply page = m_Site.Send("/Admin/Template/Template_addField.aspx?match=" + HttpUtility.UrlEncode("{PE.DataSource id=d datasource=\"正文\" /}"), cookies);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Matches("id=\"lblMsg\"[^>]*>[^<]+<", page.Body);
        }

        /// <summary>The web root with Template/, CommonTemplate/ and Config/ of its own.</summary>
        public sealed class Site : SiteFixture
        {
            const string Xslt = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:pe=\"urn:DradeZo.TemplateEngine.InsideStaticLabel\" exclude-result-prefixes=\"pe\"><xsl:output method=\"html\" />";

            static readonly string[] Labels =
            {
                "作者详情", "<root><LabelType>测试</LabelType><LabelDataType>SqlQuery</LabelDataType><LabelSqlString>SELECT Name, Hits FROM PE_Author WHERE ID = @authorid</LabelSqlString>"
                    + "<attributes><attribute name=\"authorid\" default=\"1\" type=\"sql.int\" /><attribute name=\"prefix\" default=\"作者：\" type=\"\" /></attributes><LabelTemplate><![CDATA[" + Xslt
                    + "<xsl:param name=\"prefix\" /><xsl:template match=\"/\"><xsl:for-each select=\"NewDataSet/Table\">[<xsl:value-of select=\"$prefix\" /><xsl:value-of select=\"Name\" />，点击<xsl:value-of select=\"pe:Int2Chinese(Hits)\" />次]</xsl:for-each></xsl:template></xsl:stylesheet>]]></LabelTemplate></root>",
                "作者名单", "<root><LabelType>测试</LabelType><LabelDataType>SqlQuery</LabelDataType><LabelSqlString>SELECT TOP @count Name FROM PE_Author WHERE Passed = 1 ORDER BY ID</LabelSqlString>"
                    + "<attributes><attribute name=\"count\" default=\"10\" type=\"supersql\" /></attributes><LabelTemplate>[{$loop}A{$Name/}{$/loop}|{$count/}]</LabelTemplate></root>",
                "数字", "<root><LabelType>测试</LabelType><LabelTemplate><![CDATA[" + Xslt + "<xsl:template match=\"/\">[<xsl:value-of select=\"pe:Int2Chinese('10')\" />|<xsl:value-of select=\"pe:Int2Chinese('105')\" />|"
                    + "<xsl:value-of select=\"pe:Int2Chinese('10010')\" />|<xsl:value-of select=\"pe:Int2CMoney('1005.07')\" />|<xsl:value-of select=\"pe:Int2CMoney('0.5')\" />|"
                    + "<xsl:value-of select=\"pe:ConverToWeek('2024-05-06')\" />|<xsl:value-of select=\"pe:FiltText('甲乙丙')\" />]</xsl:template></xsl:stylesheet>]]></LabelTemplate></root>",
                "外层", "<root><LabelType>测试</LabelType><LabelTemplate>{PE.Label id=\"作者名单\" count=\"2\" /}</LabelTemplate></root>",
                "错误类型", "<root><LabelType>测试</LabelType><LabelDataType>Nothing</LabelDataType></root>",
                "错误查询", "<root><LabelType>测试</LabelType><LabelDataType>SqlQuery</LabelDataType><LabelSqlString>SELECT Name FROM PE_NoSuchTable</LabelSqlString></root>",
                "正文", "<root><LabelType>测试</LabelType><LabelDataType>SqlQuery</LabelDataType><LabelSqlString>SELECT Name, '&lt;p&gt;甲&lt;/p&gt;[NextPage 一]&lt;p&gt;乙&lt;/p&gt;[NextPage 二]&lt;p&gt;丙&lt;/p&gt;' AS Body FROM PE_Author WHERE ID = 1</LabelSqlString></root>",
                "Ajax作者", "<root><LabelType>测试</LabelType><EnabelAjax>true</EnabelAjax><LabelDataType>SqlQuery</LabelDataType><LabelSqlString>SELECT TOP 2 Name FROM PE_Author ORDER BY ID</LabelSqlString>"
                    + "<LabelTemplate>{$loop}[{$Name/}]{$/loop}</LabelTemplate></root>"
            };

            static readonly string[] Templates =
            {
                "Labels.html", "{PE.Label id=\"作者详情\" authorid=\"@RequestInt_id\" /}{PE.Label id=\"作者详情\" prefix=\"\" /}{PE.Label id=\"外层\" /}{PE.Label id=\"数字\" /}"
                    + "[{PE.SiteConfig.webmaster/}|{PE.SiteConfig.nothing/}]",
                "Wrong.html", "{PE.Label id=\"没有的标签\" /}{PE.Label id=\"错误类型\" /}{PE.Label id=\"错误查询\" /}{PE.DataSource id=\"d\" /}{PE.DataSource datasource=\"正文\" /}"
                    + "{PE.Label id=\"作者名单\" count=3 /}",
                "Fields.html", "{PE.DataSource id=\"d\" datasource=\"正文\" /}[{PE.Field id=\"d\" fieldname=\"Name\" /}]{PE.Field id=\"d\" fieldname=\"Body\" mode=\"manual\" /}",
                "Ajax.html", "{PE.Label id=\"Ajax作者\" /}",
                "Nested.html", "{PE.Label id=\"外层\" /}{PE.DataSource id=\"d\" datasource=\"正文\" /}"
            };

            /// <summary>A template page whose template is the one the front template list gives for its file name.</summary>
            const string Page = "<%@ Page Language=\"C#\" Inherits=\"DradeZo.SiteFactory.WebSite.ShowCopyFromList\" %>";

            public Site() : base("Labels.aspx", Page, "WrongLabels.aspx", Page, "Fields.aspx", Page, "AjaxLabel.aspx", Page, "Article.aspx", Page,
                "Code.aspx", "<%@ Page Language=\"C#\" %><%@ Import Namespace=\"System.Data.SqlClient\" %><% if (Request.QueryString[\"work\"] == null) { Response.Write(Session[\"ValidateCodeSession\"]); } else { "
                    + "using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings[\"Connection String\"].ConnectionString)) { conn.Open(); "
                    + "Response.Write(new SqlCommand(\"SELECT w.WorkName + '|' + n.Reason FROM PE_Work w INNER JOIN PE_U_Note n ON n.ID = w.WorkID\", conn).ExecuteScalar()); } } %>",
                "MakeIncludes.aspx", "<%@ Page Language=\"C#\" %><% DradeZo.SiteFactory.Bll.Templates.IncludeFile.CreateAllIncludeFile(); Response.Write(\"done\"); %>")
            {
                string shipped = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(shipped, "DradeZo.sln")))
                {
                    shipped = Path.GetDirectoryName(shipped.TrimEnd(Path.DirectorySeparatorChar));
                }
                shipped = Path.Combine(shipped, "DradeZoSiteFactoryWebSite", "src");
                string web = Path.Combine(Root, "Template");
                File.Delete(web);
                Directory.CreateDirectory(Path.Combine(web, "标签库", "测试"));
                foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(shipped, "Template")))
                {
                    if (Path.GetFileName(entry) != "标签库")
                    {
                        Link(entry, web);
                    }
                }
                foreach (string category in Directory.GetDirectories(Path.Combine(shipped, "Template", "标签库")))
                {
                    Link(category, Path.Combine(web, "标签库"));
                }
                for (int i = 0; i < Labels.Length; i += 2)
                {
                    File.WriteAllText(Path.Combine(web, "标签库", "测试", Labels[i] + ".config"), Labels[i + 1]);
                }
                for (int i = 0; i < Templates.Length; i += 2)
                {
                    File.WriteAllText(Path.Combine(web, Templates[i]), Templates[i + 1]);
                }
                string config = Path.Combine(Root, "Config");
                File.Delete(config);
                Directory.CreateDirectory(config);
                foreach (string file in Directory.GetFiles(Path.Combine(shipped, "Config")))
                {
                    if (Path.GetFileName(file) != "FrontTemplateList.config" && Path.GetFileName(file) != "CodeSnippet.config")
                    {
                        Link(file, config);
                    }
                }
                // The shipped list, with the test pages' templates and one that is missing (ShowAuthor).
                File.WriteAllText(Path.Combine(config, "FrontTemplateList.config"), File.ReadAllText(Path.Combine(shipped, "Config", "FrontTemplateList.config")).Replace("</zh-cn>",
                    "<FrontTemplate Key=\"Labels\" Value=\"/Labels.html\" /><FrontTemplate Key=\"WrongLabels\" Value=\"/Wrong.html\" /><FrontTemplate Key=\"Fields\" Value=\"/Fields.html\" />"
                    + "<FrontTemplate Key=\"AjaxLabel\" Value=\"/Ajax.html\" /><FrontTemplate Key=\"Article\" Value=\"/文章二/文章二_内容页.html\" />"
                    + "<FrontTemplate Key=\"ShowAuthor\" Value=\"/没有的模板.html\" /></zh-cn>"));
                string common = Path.Combine(Root, "CommonTemplate");
                File.Delete(common);
                Directory.CreateDirectory(common);
                foreach (string file in Directory.GetFiles(Path.Combine(shipped, "CommonTemplate")))
                {
                    Link(file, common);
                }
                File.Delete(Path.Combine(Root, "Include"));
                Directory.CreateDirectory(Path.Combine(web, "Include"));
                File.WriteAllText(Path.Combine(web, "Include", "Footer.html"), "<p>{PE.SiteConfig.sitename/}</p>{PE.Label id=\"作者名单\" count=\"1\" /}");
                for (int i = 1; i <= 25; i++)
                {
                    Execute("INSERT INTO PE_Author (Name, Passed, Hits) VALUES (@Value, 1, " + (i * 10) + ")", "作者" + i);
                }
                Execute("INSERT INTO PE_Author (Name, Passed, Hits) VALUES (N'作者26', 0, 0)");
                for (int i = 1; i <= 26; i++)
                {
                    Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, InputTime, UpdateTime, Status) VALUES ("
                        + i + ", 1, 1, " + i + ", 'PE_U_Article', @Value, '2024-05-" + i.ToString("00") + " 10:00:00', '2024-05-" + i.ToString("00") + " 10:00:00', " + (i == 26 ? 0 : 99) + ")", "新闻" + i);
                    Execute("INSERT INTO PE_U_Article (ID, Author, CopyFrom, Content) VALUES (" + i + ", N'记者', N'新华社', @Value)", "正文" + i);
                }
                // A passed product whose ItemID is an article's.
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, InputTime, UpdateTime, Status) VALUES (27, 2, 2, 1, 'PE_U_Product', N'商品1', '2024-05-27 10:00:00', '2024-05-27 10:00:00', 99)");
                Execute("INSERT INTO PE_U_Product (ID) VALUES (1)");
                Execute("INSERT INTO PE_Source (Name, Passed) VALUES (N'新华社', 1)");
                Execute("INSERT INTO PE_Model (ModelID, ModelName, ModelType, TableName, Field) SELECT 102, N'文章二', ModelType, TableName, Field FROM PE_Model WHERE ModelID = 1");
                Execute("INSERT INTO PE_Model (ModelID, ModelName, ModelType, TableName, ItemName, ItemUnit, ItemIcon, Disabled, Field) VALUES (103, N'留言单', 7, 'PE_U_Note', N'留言', N'份', 'Default.gif', 0, @Value)",
                    "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfFieldInfo><FieldInfo><Id>Reason</Id><FieldName>Reason</FieldName><FieldAlias>事由</FieldAlias><FieldType>SingleLine</FieldType>"
                    + "<FieldLevel>1</FieldLevel><Settings><string>255</string><string>50</string><string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue>"
                    + "<EnableNull>true</EnableNull><OrderId>1</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo></ArrayOfFieldInfo>");
                Execute("CREATE TABLE [PE_U_Note] ([ID] int NOT NULL PRIMARY KEY, [Reason] nvarchar(255) NULL)");
                Execute("INSERT INTO PE_WorkCategory (ID, ParentID, OrderID, Name, FlowID) VALUES (1, 0, 0, N'留言', 1)");
                Execute("INSERT INTO PE_WorkCategoryCustomForm (ID, WorkCategoryID, CustomFormID) VALUES (1, 1, 103)");
                Execute("INSERT INTO PE_WordReplaceItem (ItemID, SourceWord, TargetWord, ReplaceType, IsEnabled, Priority) VALUES (1, N'甲', N'**', 0, 1, 0)");
                Execute("INSERT INTO PE_WordReplaceItem (ItemID, SourceWord, TargetWord, ReplaceType, IsEnabled, Priority) VALUES (2, N'乙', N'**', 0, 0, 0)");
                Execute("INSERT INTO PE_WordReplaceItem (ItemID, SourceWord, TargetWord, ReplaceType, IsEnabled, Priority) VALUES (3, N'丙', N'<a>丙</a>', 1, 1, 0)");
            }

            static void Link(string target, string folder)
            {
                SiteFixture.Start("ln", "-s \"" + target + "\" \"" + folder + "\"", folder, null).WaitForExit();
            }
        }
    }
}

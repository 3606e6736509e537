using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// Contents through the site: a member adds and edits an article of the seeded article model (node 1) through the
    /// field controls of User/Contents/Content.aspx, the administrator views and deletes it at Admin/Contents/ContentView.aspx,
    /// a member edits their comment, and the mood scheme pages save what they show.
    /// </summary>
    public class ContentsTests : IClassFixture<ContentsTests.Site>
    {
        readonly Site m_Site;

        public ContentsTests(Site site)
        {
            m_Site = site;
        }

        /// <summary>
        /// Posts a page back: its hidden fields, its checked radio buttons, the fields given (name and value in turn; a name is matched as the end of
        /// the control's name) and the button.
        /// </summary>
        internal static string Form(string page, params string[] fields)
        {
            string form = "";
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form += "&" + HttpUtility.UrlEncode(hidden.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(hidden.Groups[2].Value));
            }
            foreach (Match radio in Regex.Matches(page, "<input[^>]*type=\"radio\"[^>]*checked[^>]*>"))
            {
                form += "&" + HttpUtility.UrlEncode(Regex.Match(radio.Value, "name=\"([^\"]*)\"").Groups[1].Value) + "="
                    + HttpUtility.UrlEncode(Regex.Match(radio.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                string name = Regex.Match(page, "name=\"([^\"]*" + Regex.Escape(fields[i]) + ")\"").Groups[1].Value;
                form += "&" + HttpUtility.UrlEncode(name) + "=" + HttpUtility.UrlEncode(fields[i + 1]);
            }
            return form.Substring(1);
        }

        int AddArticle(CookieContainer member, string title)
        {
            const string add = "/User/Contents/Content.aspx?Action=Add&ModelID=1&NodeID=1";
            string page = m_Site.Send(add, member).Body;
            SiteFixture.Reply saved = m_Site.Send(add, member, Form(page, "Field$DradeZo2007$TxtSingleLine", title, "ctl04$Field$DradeZo2007$TxtContent", "正文" + title, "BtnSave", "保存"));
            Assert.Contains("成功", saved.Body);
            return m_Site.Scalar("SELECT MAX(GeneralID) FROM PE_CommonModel WHERE Title = @Value", title);
        }

        [Fact]
        public void AMemberAddsAnArticleThroughTheFieldControlsAndEditsIt_TheAdministratorViewsIt()
        {
            var member = new CookieContainer();
            m_Site.SignInMember(member, "alice", "secret");
            int generalId = AddArticle(member, "第一篇");

            string modify = "/User/Contents/Content.aspx?Action=Modify&ModelID=1&NodeID=1&GeneralID=" + generalId;
            string page = m_Site.Send(modify, member).Body;
            Assert.Contains("value=\"第一篇\"", page);
            Assert.Contains("成功", m_Site.Send(modify, member, Form(page, "ctl00$Field$DradeZo2007$TxtSingleLine", "改过的标题", "BtnSave", "保存")).Body);

            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            string view = m_Site.Send("/Admin/Contents/ContentView.aspx?GeneralID=" + generalId, admin).Body;
            Assert.Contains("改过的标题", view);
            Assert.Contains("正文第一篇", view);
            Assert.Contains("待审核", view);
        }

        [Fact]
        public void AMemberCannotModifyAnotherMembersArticle()
        {
            var alice = new CookieContainer();
            m_Site.SignInMember(alice, "alice", "secret");
            int generalId = AddArticle(alice, "alice的文章");
            var bob = new CookieContainer();
            m_Site.SignInMember(bob, "bob", "secret");
            string page = m_Site.Send("/User/Contents/Content.aspx?Action=Modify&ModelID=1&NodeID=1&GeneralID=" + generalId, bob).Body;
            Assert.DoesNotContain("alice的文章", page);
            Assert.Contains("找不到要修改的信息！", page);
        }

        [Fact]
        public void TheAdministratorPutsAnArticleInTheRecycleBinAndDeletesIt()
        {
            var member = new CookieContainer();
            m_Site.SignInMember(member, "alice", "secret");
            int generalId = AddArticle(member, "要删除的");
            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            string url = "/Admin/Contents/ContentView.aspx?GeneralID=" + generalId;
            Assert.Contains("删除成功", m_Site.Send(url, admin, Form(m_Site.Send(url, admin).Body, "EBtnDelete", "删除")).Body);
            Assert.Equal(-3, m_Site.Scalar("SELECT Status FROM PE_CommonModel WHERE GeneralID = @Value", generalId.ToString()));
            Assert.Contains("删除成功", m_Site.Send(url, admin, Form(m_Site.Send(url, admin).Body, "EBtnClear", "彻底删除")).Body);
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_CommonModel WHERE GeneralID = @Value", generalId.ToString()));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_U_Article WHERE ID = @Value", generalId.ToString()));
        }

        [Fact]
        public void AMemberEditsTheirOwnCommentOnly()
        {
            var alice = new CookieContainer();
            m_Site.SignInMember(alice, "alice", "secret");
            const string url = "/User/Contents/CommentModify.aspx?CommentID=1&GeneralID=100&NodeID=1";
            string page = m_Site.Send(url, alice).Body;
            Assert.Contains("写得好", page);
            m_Site.Send(url, alice, Form(page, "TxtCommentTitle", "改过的评论", "TxtCommentContent", "真的写得好", "BtnSubmit", "保存"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Comment WHERE CommentTitle = @Value AND CommentID = 1", "改过的评论"));

            var bob = new CookieContainer();
            m_Site.SignInMember(bob, "bob", "secret");
            Assert.DoesNotContain("真的写得好", m_Site.Send(url, bob).Body);
        }

        [Fact]
        public void AMoodSchemeIsAddedWithItsOptionsListedAndDeleted()
        {
            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            const string url = "/Admin/Contents/Mood.aspx?Action=Add";
            string page = m_Site.Send(url, admin).Body;
            page = m_Site.Send(url, admin, Form(page, "TxtOption", "开心", "TxtIcon", "happy.gif", "BtnAddMoodScheme", "增加选项")).Body;
            Assert.Contains("至少需要两个", m_Site.Send(url, admin, Form(page, "TxtMoodSchemeName", "方案一", "BtnSave", "添加")).Body);
            page = m_Site.Send(url, admin, Form(page, "TxtOption", "难过", "TxtIcon", "sad.gif", "BtnAddMoodScheme", "增加选项")).Body;
            Assert.Contains("添加心情指数方案成功", m_Site.Send(url, admin, Form(page, "TxtMoodSchemeName", "方案一", "ChkMoodStatus", "on", "BtnSave", "添加")).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_MoodScheme WHERE MoodOption = @Value", "开心|happy.gif$$$难过|sad.gif"));

            int moodId = m_Site.Scalar("SELECT MoodID FROM PE_MoodScheme WHERE MoodName = @Value", "方案一");
            string list = m_Site.Send("/Admin/Contents/MoodManage.aspx", admin).Body;
            Assert.Contains("moodId=&quot;" + moodId + "&quot;", list);
            string delete = Regex.Match(list, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">删除").Groups[1].Value;
            m_Site.Send("/Admin/Contents/MoodManage.aspx", admin, Regex.Replace(Form(list), "__EVENTTARGET=[^&]*", "__EVENTTARGET=" + HttpUtility.UrlEncode(delete)));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_MoodScheme WHERE MoodID = @Value", moodId.ToString()));
        }

        [Fact]
        public void TheFrontPagesShowAKnownCopyFromAndAnExistingItemsComments_AndRefuseUnknownOnes()
        {
            var visitor = new CookieContainer();
            Assert.Contains("<h1>来源：新华社</h1>", m_Site.Send("/ShowCopyFrom.aspx?copyfrom=" + HttpUtility.UrlEncode("新华社"), visitor).Body);
            Assert.Contains("访问的来源不存在", m_Site.Send("/ShowCopyFrom.aspx?copyfrom=nobody", visitor).Body);

            var member = new CookieContainer();
            m_Site.SignInMember(member, "alice", "secret");
            int generalId = AddArticle(member, "有评论的");
            m_Site.Execute("INSERT INTO PE_Comment (CommentID, GeneralID, CommentTitle, Content, UpdateDateTime, UserName, Status) VALUES (2, "
                + generalId + ", '好文', @Value, GETDATE(), 'alice', 1)", "支持一下");
            string comments = m_Site.Send("/ShowComment.aspx?id=" + generalId, visitor).Body;
            Assert.Contains("<h1>评论</h1>", comments);
            Assert.Contains("<h3>好文</h3>", comments);
            Assert.Contains("<p>支持一下</p>", comments);
            Assert.Contains("不存在的信息", m_Site.Send("/ShowComment.aspx?id=99999", visitor).Body);
        }

        [Fact]
        public void AVisitorPostsAnArticleIntoTheRequestedNode()
        {
            var visitor = new CookieContainer();
            const string url = "/Common/GuestWrite.aspx?modelId=1&id=1";
            string page = m_Site.Send(url, visitor).Body;
            string saved = m_Site.Send(url, visitor, Form(page, "Field$DradeZo2007$TxtSingleLine", "访客的文章", "$TxtContent", "访客正文", "EBtnSubmit", "提交")).Body;
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_CommonModel WHERE Title = @Value AND NodeID = 1 AND Inputer = 'Anonymous' AND Status = 99", "访客的文章"));
        }

        [Fact]
        public void AMemberPicksARegionLevelByLevelAndATemplate_BothAreSavedAndTheRegionIsShownAndOfferedAgain()
        {
            var member = new CookieContainer();
            m_Site.SignInMember(member, "alice", "secret");
            const string add = "/User/Contents/Content.aspx?Action=Add&ModelID=4&NodeID=1";
            string page = m_Site.Send(add, member).Body;
            string[] levels = { "DropCountry", "中华人民共和国", "DropProvince", "广东省", "DropCity", "广州市" };
            var picked = new System.Collections.Generic.List<string> { "Field$DradeZo2007$TxtSingleLine", "广州的店" };
            for (int i = 0; i < levels.Length; i += 2)
            {
                Assert.Contains("<option value=\"" + levels[i + 1] + "\">", page);
                picked.Add(levels[i]);
                picked.Add(levels[i + 1]);
                string target = Regex.Match(page, "name=\"([^\"]*" + levels[i] + ")\"").Groups[1].Value;
                page = m_Site.Send(add, member, Regex.Replace(Form(page, picked.ToArray()), "__EVENTTARGET=[^&]*", "__EVENTTARGET=" + HttpUtility.UrlEncode(target))).Body;
            }
            picked.AddRange(new[] { "DropArea", "天河区", "FscTemplate$TxtTemplate", "内容页/店铺.html", "BtnSave", "保存" });
            Assert.Contains("成功", m_Site.Send(add, member, Form(page, picked.ToArray())).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_U_Shop WHERE Tpl = '内容页/店铺.html' AND Place_Country = N'中华人民共和国' AND Place_Province = N'广东省' AND Place_City = N'广州市' AND Place_Area = @Value", "天河区"));

            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            int generalId = m_Site.Scalar("SELECT MAX(GeneralID) FROM PE_CommonModel WHERE Title = @Value", "广州的店");
            Assert.Contains("广东省", m_Site.Send("/Admin/Contents/ContentView.aspx?GeneralID=" + generalId, admin).Body);
            string modify = m_Site.Send("/User/Contents/Content.aspx?Action=Modify&ModelID=4&NodeID=1&GeneralID=" + generalId, member).Body;
            Assert.Contains("<option selected=\"selected\" value=\"天河区\">", modify);
        }

        [Fact]
        public void TheAdministratorFindsItemsByTitle()
        {
            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            const string url = "/Admin/Contents/ContentList.aspx";
            string found = m_Site.Send(url, admin, Form(m_Site.Send(url, admin).Body, "TxtKeyword", "播放", "btnSearch", "搜索")).Body;
            Assert.Contains("<td>300</td><td>播放器</td><td>alice</td>", found);
            Assert.Contains("没有内容", m_Site.Send(url, admin, Form(found, "TxtKeyword", "没有这个标题", "btnSearch", "搜索")).Body);
        }

        [Fact]
        public void EachVisitCountsAndShowsTheItemsBrowseTimes()
        {
            var visitor = new CookieContainer();
            int times = m_Site.Scalar("SELECT BrowseTimes FROM PE_CommonModel WHERE GeneralID = @Value", "300");
            Assert.Equal("document.write(" + (times + 1) + ")", m_Site.Send("/Common/GetBrowseTimes.aspx?id=300", visitor).Body);
            Assert.Equal("document.write(" + (times + 2) + ")", m_Site.Send("/Common/GetBrowseTimes.aspx?id=300", visitor).Body);
        }

        [Fact]
        public void TheTitleIndexIsRebuiltForItemsWithoutOne()
        {
            m_Site.Execute("UPDATE PE_CommonModel SET TitleHashKey = NULL WHERE GeneralID = 300");
            string reply = m_Site.Send("/Admin/Contents/GetHashKeyProgressService.asmx/UpdateProgress", new CookieContainer(),
                "startRowIndexId=0&completed=0&count=100&isStop=false&isBeingHase=true").Body;
            Assert.Contains("<Status>2</Status>", reply);
            Assert.Contains("播放器】 更新成功", HttpUtility.HtmlDecode(reply));
            string hash = DradeZo.Framework.Common.StringHelper.GetHashKey("播放器", DradeZo.Framework.Common.FilterOptions.All).ToString();
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_CommonModel WHERE GeneralID = 300 AND TitleHashKey = @Value", hash));
        }

        [Fact]
        public void TheAdministratorViewsASoftwareWithItsSignersAndWithdrawsItsApproval()
        {
            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            string page = m_Site.Send("/Admin/Contents/SoftPreview.aspx?GeneralID=300", admin).Body;
            Assert.Contains("播放器", page);
            Assert.Contains("2 MB", page);
            Assert.Contains("终审通过", page);
            Assert.Matches("alice</td><td>已签收", page);
            Assert.Matches("bob</td><td>未签收", page);
            Assert.Contains("审核操作成功", m_Site.Send("/Admin/Contents/SoftPreview.aspx?GeneralID=300", admin, Form(page, "EBtnCheck", "取消审核")).Body);
            Assert.Equal(0, m_Site.Scalar("SELECT Status FROM PE_CommonModel WHERE GeneralID = @Value", "300"));
        }

        /// <summary>
        /// The site with members alice (who may publish in node 1) and bob, alice's comment 1, the copy-from 新华社, the software 300 (a soft model of its own, with a status field) that alice
        /// has signed and bob not, a shop model (model 4, bound to node 1) with a region and a template field. Both sign in at UserLogOn.aspx with the password secret.
        /// </summary>
        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, Email) VALUES (1, 1, 'alice', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 'alice@example.com')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword) VALUES (2, 2, 'bob', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw')");
                Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (1, 1, 1, N'微会员_发布信息')");
                Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (2, 1, 1, N'微会员_发布信息')");
                Execute("INSERT INTO PE_Source (Type, Name, Passed) VALUES ('', @Value, 1)", "新华社");
                Execute("INSERT INTO PE_Comment (CommentID, GeneralID, CommentTitle, Content, UpdateDateTime, UserID, UserName) VALUES (1, 100, '评论', '写得好', GETDATE(), 1, 'alice')");
                Execute("INSERT INTO PE_Model (ModelID, ModelName, ModelType, TableName, Field) VALUES (4, '店铺模型', 1, 'PE_U_Shop', @Value)",
                    "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfFieldInfo>"
                    + "<FieldInfo><Id>Title</Id><FieldName>Title</FieldName><FieldAlias>标题</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>0</FieldLevel><Settings><string>255</string><string>50</string><string>0</string></Settings><DefaultValue></DefaultValue><EnableNull>true</EnableNull><OrderId>1</OrderId><Disabled>false</Disabled></FieldInfo>"
                    + "<FieldInfo><Id>Place</Id><FieldName>Place</FieldName><FieldAlias>地区</FieldAlias><FieldType>RegionType</FieldType><FieldLevel>1</FieldLevel><Settings><string>false</string><string>3</string><string></string><string>true</string></Settings><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>2</OrderId><Disabled>false</Disabled></FieldInfo>"
                    + "<FieldInfo><Id>Tpl</Id><FieldName>Tpl</FieldName><FieldAlias>模板</FieldAlias><FieldType>Template</FieldType><FieldLevel>1</FieldLevel><Settings /><DefaultValue></DefaultValue><EnableNull>true</EnableNull><OrderId>3</OrderId><Disabled>false</Disabled></FieldInfo>"
                    + "</ArrayOfFieldInfo>");
                Execute("CREATE TABLE PE_U_Shop (ID int NOT NULL PRIMARY KEY, Place_Country nvarchar(50) NULL, Place_Province nvarchar(50) NULL, Place_City nvarchar(50) NULL, Place_Area nvarchar(50) NULL, Tpl nvarchar(255) NULL)");
                Execute("INSERT INTO PE_Nodes_Model_Template (NodeID, ModelID, DefaultTemplateFile) VALUES (1, 4, '')");
                Execute("INSERT INTO PE_Model (ModelID, ModelName, ModelType, TableName, PreviewInfoFilePath, Field) VALUES (3, '软件模型', 1, 'PE_U_Soft', 'SoftPreview.aspx', @Value)",
                    "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfFieldInfo><FieldInfo><Id>Status</Id><FieldName>Status</FieldName><FieldAlias>状态</FieldAlias><FieldType>StatusType</FieldType><FieldLevel>0</FieldLevel><Settings /><DefaultValue>0</DefaultValue><EnableNull>false</EnableNull><OrderId>1</OrderId><Disabled>false</Disabled></FieldInfo></ArrayOfFieldInfo>");
                Execute("CREATE TABLE PE_U_Soft (ID int NOT NULL PRIMARY KEY, SoftSize nvarchar(50) NULL, SoftIntro ntext NULL)");
                Execute("INSERT INTO PE_U_Soft (ID, SoftSize, SoftIntro) VALUES (300, '2 MB', '一个播放器')");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, Inputer, Status) VALUES (300, 1, 3, 300, 'PE_U_Soft', @Value, 'alice', 99)", "播放器");
                Execute("INSERT INTO PE_SigninLog (GeneralID, UserName, IsSignin, SigninTime, IP) VALUES (300, 'alice', 1, GETDATE(), '127.0.0.1')");
                Execute("INSERT INTO PE_SigninLog (GeneralID, UserName, IsSignin, SigninTime, IP) VALUES (300, 'bob', 0, GETDATE(), '')");
            }
        }
    }
}

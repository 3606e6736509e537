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
            Assert.Contains("不存在", page);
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
            Assert.Contains("<h1>评论</h1>", m_Site.Send("/ShowComment.aspx?id=" + generalId, visitor).Body);
            Assert.Contains("不存在的信息", m_Site.Send("/ShowComment.aspx?id=99999", visitor).Body);
        }

        /// <summary>
        /// The site with members alice (who may publish in node 1) and bob, alice's comment 1, the copy-from 新华社. Both sign in at UserLogOn.aspx with the password secret.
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
            }
        }
    }
}

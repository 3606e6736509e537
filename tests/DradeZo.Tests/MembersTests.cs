using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// Members and administrators, the administrator's work table, surveys: the Admin/User, User/Info, Admin/Profile
    /// and Admin/Survey pages against the stand-in's database, on the site with UserExpLogTests' member sign-in page
    /// (alice).
    /// </summary>
    public class MembersTests : IClassFixture<MembersTests.Site>
    {
        readonly Site m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        public MembersTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        SiteFixture.Reply PostBack(string path, CookieContainer cookies, params string[] fields)
        {
            return m_Site.PostForm(path, cookies, fields);
        }

        /// <summary>
        /// Posts a body of the given type to the page as the administrator and returns the answer.
        /// </summary>
        static string Upload(SiteFixture site, CookieContainer admin, string path, string contentType, string body)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.Cookie] = admin.GetCookieHeader(new System.Uri("http://127.0.0.1:" + site.Port + "/"));
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                return client.UploadString("http://127.0.0.1:" + site.Port + path, body);
            }
        }

        /// <summary>
        /// Posts an XML request of the work table to WidSeting.aspx as the administrator.
        /// </summary>
        string WorkTable(string request)
        {
            return WorkTable(m_Site, m_Admin, request);
        }

        internal static string WorkTable(SiteFixture site, CookieContainer admin, string request)
        {
            return Upload(site, admin, "/Admin/Profile/WidSeting.aspx", "text/xml", "<root>" + request + "</root>");
        }

        [Fact]
        public void ThePickerListsTheAdministratorsOfARole_AndTheNameListLeavesOutSuperAdministrators()
        {
            string picker = m_Site.Send("/Admin/User/AdminExport.aspx?Action=functionary", m_Admin).Body;
            Assert.Contains("selectAdmin('editor')", picker);
            Assert.DoesNotContain("writer", picker);
            Assert.Contains("共 1 条记录", picker);
            string names = m_Site.Send("/Admin/User/AdminNameList.aspx", m_Admin).Body;
            Assert.Contains("add('editor')", names);
            Assert.Contains("add('writer')", names);
            Assert.DoesNotContain("add('admin')", names);
        }

        [Fact]
        public void TheNameListKeepsItsSearch_FromPageToPage()
        {
            const string Names = "/Admin/User/AdminNameList.aspx";
            SiteFixture.Reply found = PostBack(Names, m_Admin, "TxtRoleNameNum", "1", "TxtSearchRole", "itor", "BtnSearch", "搜索");
            Assert.Contains("add('editor')", found.Body);
            Assert.DoesNotContain("add('writer')", m_Site.PostForm(found, Names, m_Admin, "__EVENTTARGET", "LbtnNext").Body);
        }

        [Fact]
        public void TheValidityLogIsFilteredByItsTabs_AndOldRecordsAreDeletedOnce()
        {
            m_Site.Execute("INSERT INTO PE_UserValidLog (LogID, UserName, ValidNum, IncomePayOut, LogTime, Remark) VALUES (1, 'alice', 30, 1, '2001-01-01', 'old gift')");
            m_Site.Execute("INSERT INTO PE_UserValidLog (LogID, UserName, ValidNum, IncomePayOut, LogTime, Remark) VALUES (2, 'alice', 5, 2, GETDATE(), 'used')");
            string deducted = PostBack("/Admin/User/ValidLog.aspx", m_Admin, "__EVENTTARGET", "LinkDeduct").Body;
            Assert.Contains("<span style='color:red'> 5天</span>", deducted);
            Assert.DoesNotContain("old gift", deducted);
            string all = PostBack("/Admin/User/ValidLog.aspx", m_Admin, "__EVENTTARGET", "LinkAll").Body;
            Assert.Contains("<span style='color:blue'> +30天</span>", all);
            Assert.Contains("删除有效期记录成功", PostBack("/Admin/User/ValidLog.aspx", m_Admin, "RadlDatepartType", "5", "BtnDelete", "删除").Body);
            Assert.Contains("已经没有1年前的有效期记录", PostBack("/Admin/User/ValidLog.aspx", m_Admin, "RadlDatepartType", "5", "BtnDelete", "删除").Body);
            Assert.Contains("used", m_Site.Send("/Admin/User/ValidLog.aspx", m_Admin).Body);
        }

        [Fact]
        public void AMemberSeesOnlyTheirOwnPointsLog()
        {
            m_Site.Execute("INSERT INTO PE_UserPointLog (LogID, UserName, Point, IncomePayOut, LogTime, Remark) VALUES (1, 'alice', 100, 1, GETDATE(), 'card')");
            m_Site.Execute("INSERT INTO PE_UserPointLog (LogID, UserName, Point, IncomePayOut, LogTime, Remark) VALUES (2, 'bob', 7, 2, GETDATE(), 'bob spent')");
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "alice", "secret");
            string page = m_Site.Send("/User/Info/PointLog.aspx", cookies).Body;
            Assert.Contains("card", page);
            Assert.DoesNotContain("bob spent", page);
            Assert.Contains("bob spent", m_Site.Send("/Admin/User/PointLog.aspx", m_Admin).Body);
        }

        [Fact]
        public void TheUpgradeRuleOfAGroupIsSaved_WithTheGiftInPlaceOfTheCharge()
        {
            Assert.Contains("保存成功", PostBack("/Admin/User/UserGroupUpgradeSetting.aspx?GroupId=1", m_Admin, "TxtPoint", "50", "RadlUpgradePoint", "1", "TxtUpgradeNeedPoint", "20", "BtnSubmit", "保存设置").Body);
            string page = m_Site.Send("/Admin/User/UserGroupUpgradeSetting.aspx?GroupId=1", m_Admin).Body;
            Assert.Contains("value=\"50\" name=\"TxtPoint\"", page);
            Assert.Contains("name=\"RadlUpgradePoint\" value=\"1\" checked=\"checked\"", page);
            Assert.Contains("<option selected=\"selected\" value=\"2\">VIP会员</option>", page);
        }

        [Fact]
        public void AGroupsPublishingRightsAreSaved_AndTheGuestsCannotBeChanged()
        {
            PostBack("/Admin/User/UserPurview.aspx?GroupId=1&TypeId=1&UserType=Group", m_Admin, "TxtMaxPublicInfoOneDay", "7", "ChkSetEditor", "on", "BtnSubmit", "保存设置");
            string page = m_Site.Send("/Admin/User/UserPurview.aspx?GroupId=1&TypeId=1&UserType=Group", m_Admin).Body;
            Assert.Contains("value=\"7\"", page);
            Assert.Contains("id=\"ChkSetEditor\" type=\"checkbox\" name=\"ChkSetEditor\" checked=\"checked\"", page);
            Assert.Contains("游客不能修改权限", m_Site.Send("/Admin/User/UserPurview.aspx?GroupId=-2&TypeId=1&UserType=Group", m_Admin).Body);
        }

        [Fact]
        public void AMembersRightsSavedWhileInheriting_KeepTheGroupsOtherSettings()
        {
            m_Site.Execute("UPDATE PE_UserGroups SET GroupSetting = @Value WHERE GroupID = 2", "<UserPurviewInfo><UploadSize>100</UploadSize></UserPurviewInfo>");
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, IsInheritGroupRole, UserSetting) VALUES (8, 2, 'carol', 1, @Value)",
                "<UserPurviewInfo><UploadSize>1</UploadSize></UserPurviewInfo>");
            PostBack("/Admin/User/UserPurview.aspx?GroupId=8&TypeId=1&UserType=User", m_Admin, "TxtMaxPublicInfoOneDay", "4", "BtnSubmit", "保存设置");
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName = @Value AND IsInheritGroupRole = 0"
                + " AND CAST(UserSetting AS nvarchar(4000)) LIKE '%<MaxPublicInfoOneDay>4<%' AND CAST(UserSetting AS nvarchar(4000)) LIKE '%<UploadSize>100<%'", "carol"));
        }

        [Fact]
        public void WidgetsAreAddedMovedAndRemovedOnTheWorkTable()
        {
            WorkTable("<type>ADD</type><widgetname>AjaxCalendar</widgetname><prosion>right</prosion>");
            string page = m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body;
            string added = Regex.Match(page, "<div id=\"widget_right\".*?<div id=\"([^\"]+)\" class=\"widget\"", RegexOptions.Singleline).Groups[1].Value;
            Assert.NotEqual(string.Empty, added);
            WorkTable("<type>Move</type><order>" + added + ",calendar;</order>");
            page = m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body;
            Assert.Matches("<div id=\"widget_left\".*<div id=\"" + added + "\" class=\"widget\".*<div id=\"calendar\" class=\"widget\".*<div id=\"widget_right\"", Regex.Replace(page, "\\s+", " "));
            WorkTable("<type>removeWidget</type><widgetid>calendar</widgetid>");
            Assert.DoesNotContain("id=\"calendar\"", m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body);
            Assert.Contains("<status>err</status>", WorkTable("<type>hideWidget</type><widgetid>calendar</widgetid>"));
        }

        [Fact]
        public void AWidgetWhoseControlFailsToLoadIsKeptAndShownWithItsCloseLink()
        {
            WorkTable("<type>ADD</type><widgetname>Gone</widgetname><prosion>left</prosion>");
            m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin);
            string page = m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body;
            string id = Regex.Match(page, "Widget Gone not found\\..*?removeWidget\\('([^']+)'", RegexOptions.Singleline).Groups[1].Value;
            Assert.NotEqual(string.Empty, id);
            WorkTable("<type>removeWidget</type><widgetid>" + id + "</widgetid>");
            Assert.DoesNotContain("Widget Gone not found", m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body);
        }

        [Fact]
        public void TheContentWidgetIsEditedOnItsOwnForm_TheWelcomeWidgetGreetsTheAdministrator()
        {
            WorkTable("<type>ADD</type><widgetname>MyInformation</widgetname><prosion>left</prosion>");
            WorkTable("<type>ADD</type><widgetname>Welcome</widgetname><prosion>left</prosion>");
            string page = m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body;
            Assert.Contains("欢迎您，admin！", page);
            string id = Regex.Match(page, "<div id=\"([^\"]+)\" class=\"widget\"((?!class=\"widget\").)*MyInformation-", RegexOptions.Singleline).Groups[1].Value;
            string edit = "/Admin/Profile/WidgetEdit.aspx?widgetid=" + id;
            string form = m_Site.Send(edit, m_Admin).Body;
            Assert.Contains("新闻中心", form);
            string prefix = Regex.Match(form, "name=\"([^\"]*)TXTTitle\"").Groups[1].Value;
            Assert.Equal("/Admin/Profile/MyWorktable.aspx", PostBack(edit, m_Admin, prefix + "TXTTitle", "我的内容", prefix + "TxTPageSize", "5", prefix + "Button1", "保存").Location);
            Assert.Contains("我的内容-", m_Site.Send("/Admin/Profile/MyWorktable.aspx", m_Admin).Body);
        }

        [Fact]
        public void ACompanyIsModified_ANameThatAnotherCompanyUsesIsRefused()
        {
            m_Site.Execute("INSERT INTO PE_Company (CompanyID, ClientID, CompanyName) VALUES (1, 0, N'甲公司')");
            m_Site.Execute("INSERT INTO PE_Company (CompanyID, ClientID, CompanyName) VALUES (2, 0, N'乙公司')");
            const string modify = "/Admin/User/CompanyModify.aspx?CompanyID=1";
            Assert.Contains("value=\"甲公司\"", m_Site.Send(modify, m_Admin).Body);
            Assert.Contains("企业名称已被使用，请重新输入！", PostBack(modify, m_Admin, "Company1$TxtCompanyName", "乙公司", "BtnSave", "保存").Body);
            Assert.Contains("企业信息修改成功！", PostBack(modify, m_Admin, "Company1$TxtCompanyName", "甲股份公司", "Company1$TxtPhone", "010-1234", "BtnSave", "保存").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Company WHERE CompanyID = 1 AND Phone = '010-1234' AND CompanyName = @Value", "甲股份公司"));
        }

        [Fact]
        public void TheSuperAdministratorSwitchesToAnotherAccount_AndReturnsOnlyWithTheirPassword()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            PostBack("/Admin/Profile/ChangeManage.aspx", cookies, "ListBox1", "editor", "Button2", "切换");
            Assert.Contains("超级管理员密码有错", PostBack("/Admin/Profile/ChangeManage.aspx", cookies, "TxTPassWord", "wrong", "Button1", "x").Body);
            Assert.Contains("name=\"Button1\"", m_Site.Send("/Admin/Profile/ChangeManage.aspx", cookies).Body);
            PostBack("/Admin/Profile/ChangeManage.aspx", cookies, "TxTPassWord", "secret", "Button1", "x");
            string page = m_Site.Send("/Admin/Profile/ChangeManage.aspx", cookies).Body;
            Assert.DoesNotContain("name=\"Button1\"", page);
            Assert.Contains("<option value=\"writer\">writer</option>", page);
        }

        [Fact]
        public void ShortcutContentIsSavedLineByLine()
        {
            Assert.Contains("修改快捷录入内容成功", PostBack("/Admin/Profile/ModifyShortCutContent.aspx", m_Admin, "TxtShortCutContent", "first\r\nsecond", "BtnSubmit", "保存").Body);
            Assert.Contains("first\r\nsecond</textarea>", m_Site.Send("/Admin/Profile/ModifyShortCutContent.aspx", m_Admin).Body);
        }

        [Fact]
        public void ASurveysAnswerSheetsShowTheChosenOptions()
        {
            m_Site.Execute("INSERT INTO PE_SurveyField (QuestionID, SurveyID, QuestionContent, QuestionType, Settings, OrderID) VALUES (1, 5, N'颜色', 3, @Value, 1)", "红\n绿\n蓝");
            m_Site.Execute("INSERT INTO PE_SurveyField (QuestionID, SurveyID, QuestionContent, QuestionType, Settings, OrderID) VALUES (2, 5, N'满意', 7, '', 2)");
            m_Site.Execute("INSERT INTO PE_SurveyRecord (RecordID, SurveyID, UserName, SubmitTime) VALUES (1, 5, 'alice', GETDATE())");
            m_Site.Execute("INSERT INTO PE_SurveyAnswer (RecordID, QuestionID, Content) VALUES (1, 1, '0,2')");
            m_Site.Execute("INSERT INTO PE_SurveyAnswer (RecordID, QuestionID, Content) VALUES (1, 2, '1')");
            string page = m_Site.Send("/Admin/Survey/ShowCountData.aspx?SurveyID=5", m_Admin).Body;
            Assert.Contains("<td>alice</td>", page);
            Assert.Contains(">红<br />蓝</td><td>是</td>", page);
        }

        [Fact]
        public void ACollectionItemIsShownWithItsNodeAndModel()
        {
            m_Site.Execute("INSERT INTO PE_CollectionItem (ItemID, ItemName, NodeID, ModelID, Url, Detection) VALUES (1, N'新闻采集', 1, 1, 'http://example.com/news', 1)");
            string page = m_Site.Send("/Admin/Collection/ShowSuccess.aspx?ItemId=1", m_Admin).Body;
            Assert.Contains("新闻中心", page);
            Assert.Contains("文章模型", page);
        }

        [Fact]
        public void QuickLinksShowTheMenusDefaults_UntilTheAdministratorSavesAnOrder()
        {
            Assert.Matches("Links_MyWorktable.*Links_ModifyShortCutContent.*Links_UserExpLog", m_Site.Send("/Admin/Profile/QuickLinksSort.aspx", m_Admin).Body.Replace("\n", " "));
            Assert.Equal("{\"d\":true}", Upload(m_Site, m_Admin, "/Admin/Profile/QuickLinks.asmx/Save", "application/json; charset=utf-8", "{\"order\":\"ValidLog,MyWorktable\"}"));
            string page = m_Site.Send("/Admin/Profile/QuickLinksSort.aspx", m_Admin).Body;
            Assert.Matches("Links_ValidLog.*Links_MyWorktable", page.Replace("\n", " "));
            Assert.DoesNotContain("Links_UserExpLog", page);
        }

        /// <summary>
        /// The site of UserExpLogTests with two more administrators: editor in role 2, writer in none.
        /// </summary>
        public sealed class Site : UserExpLogTests.Site
        {
            public Site()
            {
                Execute("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword, EnableMultiLogin) VALUES (2, 'editor', 'x', 1)");
                Execute("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword, EnableMultiLogin) VALUES (3, 'writer', 'x', 1)");
                Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (2, 2)");
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Crm and User/Crm pages on the site: client 1 甲公司 with its contacter 张三, member alice (group 1,
    /// which Config/Question.Config lets ask) with her question 1 that the administrator has answered, members bob and
    /// carol (100 points each) and carol's open question 2 of the type 1 安装问题.
    /// </summary>
    public class CrmPagesTests : IClassFixture<CrmPagesTests.Site>
    {
        readonly Site m_Site;

        public CrmPagesTests(Site site)
        {
            m_Site = site;
        }

        /// <summary>Posts the page's form as the browser would: its hidden fields with the given fields.</summary>
        SiteFixture.Reply Post(string path, CookieContainer cookies, params string[] fields)
        {
            string page = m_Site.Send(path, cookies).Body;
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(fields.Select(f => HttpUtility.UrlEncode(f.Substring(0, f.IndexOf('='))) + "=" + HttpUtility.UrlEncode(f.Substring(f.IndexOf('=') + 1))));
            return m_Site.Send(path, cookies, string.Join("&", form));
        }

        CookieContainer Admin()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            return cookies;
        }

        [Fact]
        public void AComplaintIsRecordedThenProcessedThenCalledBack()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("恭喜，添加投诉记录成功！", Post("/Admin/Crm/Complain.aspx?ClientID=1", cookies, "TxtDateAndTime=2024-05-01 08:00:00", "TxtTitle=发货太慢",
                "SelectClient$TxtText=甲公司", "DropContacterId=1", "DropComplainType=2", "DropComplainMode=0", "DropMagnitudeOfExigence=1",
                "SelectFirstReceiver$TxtText=admin", "BtnSave=保存").Body);
            Assert.Contains("<td>未处理</td>", m_Site.Send("/Admin/Crm/ComplainManage.aspx", cookies).Body);

            string show = "/Admin/Crm/ComplainShow.aspx?ItemId=" + m_Site.Scalar("SELECT ItemID FROM PE_ComplainItem WHERE Title = @Value", "发货太慢");
            Assert.Contains("恭喜，添加处理记录成功！", Post(show, cookies, "DpkEnd=2024-05-02", "TxtEndTime=10:00:00",
                "TxtProcessor=admin", "TxtProcess=催发", "TxtResult=已发货", "BtnSaveProcess=保存处理记录").Body);
            Assert.Contains("恭喜，添加回访记录成功！", Post(show, cookies, "DpkFeedBack=2024-05-03", "TxtFreeBackTime=09:30:00",
                "TxtConfirmCaller=admin", "DropConfirmScore=0", "BtnSaveFeedBack=保存回访记录").Body);
            string list = m_Site.Send("/Admin/Crm/ComplainManage.aspx", cookies).Body;
            Assert.Contains("<td>已回访</td>", list);
            Assert.Contains("<td>交货延误</td>", list);
        }

        [Fact]
        public void AServiceIsRecordedThenConfirmedWithTheClientsScore()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("恭喜，添加服务成功！", Post("/Admin/Crm/Service.aspx?ClientID=1", cookies, "TxtServiceTitle=上门安装", "SelectClient$TxtText=甲公司",
                "DropContacterID=1", "SelectProcessor$TxtText=李工", "DropServiceType=1", "DropServiceMode=1", "TxtServiceTime=2024-05-01 09:00:00",
                "DropTakeTime=0", "TxtPoint=5", "DropServiceResult=0", "BtnSave=保存").Body);
            Assert.Contains(">上门安装</a>", m_Site.Send("/Admin/Crm/ServiceManage.aspx", cookies).Body);
            string shown = m_Site.Send("/Admin/Crm/ServiceShow.aspx?ItemId=1", cookies).Body;
            Assert.Contains("<td>服务人员：</td><td>李工</td>", shown);
            Assert.Contains("<td>录入者：</td><td colspan=\"3\">admin</td>", shown);

            Assert.Equal("/Admin/Crm/ServiceManage.aspx", Post("/Admin/Crm/ServiceConfirm.aspx?ItemId=1", cookies, "DpkConfirmDate=2024-05-02",
                "TxtConfirmTime=11:00:00", "TxtConfirmCaller=admin", "DropConfirmScore=0", "BtnSave=保存回访记录").Location);
            string list = m_Site.Send("/Admin/Crm/ServiceManage.aspx", cookies).Body;
            Assert.Contains("<td>非常满意</td>", list);
            Assert.Contains("<td>5</td>", list);
        }

        [Fact]
        public void AQuestionTypeWithoutANameIsRefusedWithThePagesMessage()
        {
            CookieContainer cookies = Admin();
            string page = Post("/Admin/Crm/QuestionType.aspx", cookies, "TxtCategoryName=", "BtnSave=保存").Body;
            Assert.Contains("问题类型名称不能为空！", page);
            Assert.DoesNotContain("成功添加问题类型", page);
        }

        [Fact]
        public void AMemberReadsTheAnswerToTheirQuestionAndAsksOn()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "alice", "secret");
            Assert.Contains("管理员回复数量：1", m_Site.Send("/User/Crm/MyQuestions.aspx", cookies).Body);
            string page = m_Site.Send("/User/Crm/ReplyQuestion.aspx?ID=1", cookies).Body;
            Assert.Contains("无法安装", page);
            Assert.Contains("请先重启服务", page);

            page = Post("/User/Crm/ReplyQuestion.aspx?ID=1", cookies, "TxtQuestionContent=重启后仍不行", "BtnReply=回复").Body;
            Assert.Contains("重启后仍不行", page);
            Assert.Contains("alice于", page);
            Assert.Contains("追问：", page);
        }

        [Fact]
        public void AContacterIsAddedToAClient_OneWithoutANameIsRefused()
        {
            CookieContainer cookies = Admin();
            const string add = "/Admin/Crm/Contacter.aspx?Action=Add&ClientID=1";
            Assert.Contains("真实姓名不能为空！", Post(add, cookies, "TxtTrueName=", "RadlUserType=2", "BtnSave=保存联系人").Body);
            Assert.Contains("保存联系人信息成功！", Post(add, cookies, "TxtTrueName=李四", "TxtTitle=经理", "RadlUserType=2", "BtnSave=保存联系人").Body);
            int id = m_Site.Scalar("SELECT ContacterID FROM PE_Contacter WHERE ClientID = 1 AND TrueName = @Value", "李四");
            string shown = m_Site.Send("/Admin/Crm/ContacterShow.aspx?ContacterID=" + id, cookies).Body;
            Assert.Contains("甲公司", shown);
            Assert.Contains("经理", shown);
        }

        [Fact]
        public void AContacterIsRecordedInTheHistoryOfTheClientChosenInTheForm()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("保存联系人信息成功！", m_Site.PostForm("/Admin/Crm/Contacter.aspx?Action=Add", cookies, "ClientSelect$HdnDataKey", "1",
                "TxtTrueName", "赵六", "RadlUserType", "2", "BtnSave", "保存联系人").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT ClientID FROM PE_ClientHistory WHERE CAST(Remark AS nvarchar(100)) = @Value", "添加联系人：赵六"));
        }

        [Fact]
        public void AnIncomeOfAClientRaisesItsBalanceAndIsBooked()
        {
            CookieContainer cookies = Admin();
            int before = m_Site.Scalar("SELECT Balance FROM PE_Client WHERE ClientID = 1 AND ClientName <> @Value", "");
            Assert.Contains("添加客户其它收入成功！", Post("/Admin/Crm/AddIncome.aspx?ClientID=1", cookies, "TxtMoney=100", "TxtRemark=服务费", "BtnSave=保存").Body);
            Assert.Equal(before + 100, m_Site.Scalar("SELECT Balance FROM PE_Client WHERE ClientID = 1 AND ClientName <> @Value", ""));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE ClientID = 1 AND Money = 100 AND Remark = @Value", "服务费"));
        }

        [Fact]
        public void APaymentAboveTheClientsStoredBalanceIsRefusedThoughTheFormShowsMore()
        {
            CookieContainer cookies = Admin();
            const string pay = "/Admin/Crm/AddPayment.aspx?ClientID=1";
            m_Site.Execute("UPDATE PE_Client SET Balance = 50 WHERE ClientID = 1");
            SiteFixture.Reply page = m_Site.Send(pay, cookies);
            // Another payment lowers the balance while the form is open.
            m_Site.Execute("UPDATE PE_Client SET Balance = 20 WHERE ClientID = 1");
            Assert.Contains("支出金额不能大于客户资金余额！", m_Site.PostForm(page, pay, cookies, "TxtMoney", "30", "TxtRemark", "材料费", "TxtSave", "保存").Body);
            Assert.Equal(20, m_Site.Scalar("SELECT Balance FROM PE_Client WHERE ClientID = 1 AND ClientName <> @Value", ""));
        }

        [Fact]
        public void TheClientsMoneyTabSumsThePageUnderTheClientsName()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("添加客户其它收入成功！", Post("/Admin/Crm/AddIncome.aspx?ClientID=1", cookies, "TxtMoney=35", "TxtRemark=咨询费", "BtnSave=保存").Body);
            string page = m_Site.Send("/Admin/Crm/ClientShow.aspx?InfoType=3&ClientID=1", cookies).Body;
            Assert.Contains("<td>甲公司</td><td>现金</td>", page);
            Match sums = Regex.Match(page, "本页合计：<br/>总计金额：</td><td>([^<]*)<br/>([^<]*)</td>");
            Assert.Equal(sums.Groups[2].Value, sums.Groups[1].Value);
            Assert.NotEqual("0.00", sums.Groups[1].Value);
        }

        [Fact]
        public void AMemberListsTheComplaintsOfTheirClient()
        {
            // The member's client as the migration tool copies it (PE_Users.ClientID).
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, ClientID) VALUES (60, 1, 'erin', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 1)");
            m_Site.Execute("INSERT INTO PE_ComplainItem (ItemID, ClientID, ComplainType, DateAndTime, Title, MagnitudeOfExigence, Status) VALUES (60, 1, 1, GETDATE(), N'包装破损', 1, 0)");
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "erin", "secret");
            Assert.Contains("<td>包装破损</td>", m_Site.Send("/User/ComplainList.aspx", cookies).Body);
        }

        [Fact]
        public void AMemberAsksAQuestionOfAType()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "bob", "secret");
            Assert.Contains("添加信息成功！", Post("/User/Crm/Question.aspx", cookies, "DropProductVersion=1.0", "DropDBType=Access", "DropSystemType=Windows XP",
                "DropQuestionType=1", "TxtUrl=http://example.com/", "TxtQuestionTitle=页面打不开", "DropQuestionDiff=0", "TxtQuestionContent=打开首页报错", "ButSubmit=提交").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_SC_Question WHERE QuestionCreator = @Value AND TypeID = 1 AND QuestionTitle = N'页面打不开'", "bob"));
        }

        [Fact]
        public void AMemberOpensTheKnowledgeBaseThoughItsFeedCannotBeReached()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "alice", "secret");
            Assert.Contains("安装问题", m_Site.Send("/User/Crm/Knowledge.aspx", cookies).Body);
        }

        [Fact]
        public void SolvingAQuestionTakesItsScoreFromTheAsker_ReopeningItGivesItBack()
        {
            CookieContainer cookies = Admin();
            const string reply = "/Admin/Crm/ReplyQuestion.aspx?ID=2";
            Assert.Contains("请重新下载", Post(reply, cookies, "TxtQuestionContent=请重新下载", "ChkIsSolved=on", "DropScore=10", "BtnReply=回复").Body);
            Assert.Equal(90, m_Site.Scalar("SELECT UserPoint FROM PE_Users WHERE UserName = @Value", "carol"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_UserPointLog WHERE UserName = @Value AND Point = 10 AND IncomePayOut = 2 AND Inputer = 'admin'", "carol"));

            Assert.Contains("问题设置成功！", Post(reply, cookies, "DropQuestionType=1", "DropScore=10", "BtnSaveSetting=保存").Body);
            Assert.Equal(100, m_Site.Scalar("SELECT UserPoint FROM PE_Users WHERE UserName = @Value", "carol"));
        }

        [Fact]
        public void AQuestionTypeIsAllottedToTheAdministratorChosenFirst()
        {
            CookieContainer cookies = Admin();
            const string allot = "/Admin/Crm/ServiceCenter/QuestionAllot.aspx";
            string page = Post(allot, cookies, "__EVENTTARGET=LstAdmin", "LstAdmin=1").Body;
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)));
            page = m_Site.Send(allot, cookies, string.Join("&", form) + "&LstAdmin=1&LstQuestionType=1&BtnSave=" + HttpUtility.UrlEncode("分配")).Body;
            Assert.Contains("<td>admin</td><td>安装问题</td>", Regex.Replace(page, "\\s+", ""));
        }

        [Fact]
        public void ADueRemindItemIsShownOnTheWorkTable_AndSetDoneThroughTheWidgetsCallback()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_RemindItem (RemindId, Creater, CreateTime, RemindTime, RemindContent, CorrelativeClient) VALUES (1, 'admin', GETDATE(), DATEADD(hh, -1, GETDATE()), N'回访甲公司', 1)");
            MembersTests.WorkTable(m_Site, cookies, "<type>ADD</type><widgetname>DayRemindItems</widgetname><prosion>left</prosion>");
            string page = m_Site.Send("/Admin/Profile/MyWorktable.aspx", cookies).Body;
            Assert.Contains("回访甲公司", page);
            string control = Regex.Match(page, "WebForm_DoCallback\\('([^']*)'").Groups[1].Value;
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)));
            Assert.Contains("OK", m_Site.Send("/Admin/Profile/MyWorktable.aspx", cookies, string.Join("&", form) + "&__CALLBACKID=" + HttpUtility.UrlEncode(control) + "&__CALLBACKPARAM=1").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RemindItem WHERE RemindId = 1 AND Status = 1 AND Creater = @Value", "admin"));
            Assert.DoesNotContain("回访甲公司", m_Site.Send("/Admin/Profile/MyWorktable.aspx", cookies).Body);
        }

        [Fact]
        public void ACompanyWithItsMainContacterAndAPersonAreAddedAsClients_OneWithoutANameIsRefused()
        {
            CookieContainer cookies = Admin();
            const string add = "/Admin/Crm/Client.aspx?Action=Add";
            string page = m_Site.Send(add, cookies).Body;
            Assert.Contains("客户名称不能为空！", m_Site.Send(add, cookies, ContentsTests.Form(page, "TxtShortedForm", "乙", "BtnSave", "保存客户资料")).Body);
            Assert.Contains("请先执行主联系人添加操作！", m_Site.Send(add, cookies, ContentsTests.Form(page, "TxtClientName", "乙公司", "TxtShortedForm", "乙", "BtnSave", "保存客户资料")).Body);

            page = m_Site.Send(add, cookies, ContentsTests.Form(page, "txtTrueName", "李四", "txtMobile", "13800000000", "BtnAddContacter", "新增")).Body;
            Assert.Contains("添加客户资料成功！", m_Site.Send(add, cookies, ContentsTests.Form(page, "TxtClientName", "乙公司", "TxtShortedForm", "乙", "BtnSave", "保存客户资料")).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Client C INNER JOIN PE_Company M ON M.ClientID = C.ClientID INNER JOIN PE_Contacter P ON P.ClientID = C.ClientID WHERE C.ClientType = 0 AND P.TrueName = @Value", "李四"));

            page = m_Site.Send(add + "&ClientType=1", cookies).Body;
            Assert.Contains("请在联络信息选项卡中至少填入", m_Site.Send(add, cookies, ContentsTests.Form(page, "TxtClientName", "王五", "TxtShortedForm", "王", "BtnSave", "保存客户资料")).Body);
            Assert.Contains("添加客户资料成功！", m_Site.Send(add, cookies, ContentsTests.Form(page, "TxtClientName", "王五", "TxtShortedForm", "王", "TxtQQ", "12345", "BtnSave", "保存客户资料")).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Client C INNER JOIN PE_Contacter P ON P.ClientID = C.ClientID WHERE C.ClientType = 1 AND P.QQ = @Value", "12345"));
        }

        [Fact]
        public void TheComplexSearchFindsACompanyByPartOfItsBusinessScope()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (70, N'丙公司', N'丙', 0, GETDATE(), GETDATE(), GETDATE(), 'admin')");
            m_Site.Execute("INSERT INTO PE_Company (CompanyID, ClientID, CompanyName, BusinessScope) VALUES (70, 70, N'丙公司', N'软件开发')");
            Assert.Contains("丙公司", m_Site.PostForm("/Admin/Crm/ClientComplexSearch.aspx", cookies, "ClientType", "RadClientTypeCompany", "TxtBusinessScope", "软件",
                "BtnSearch", "搜索").Body);
        }

        [Fact]
        public void ClientsChosenInTheListAreMovedToAnAdministrator()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (9, N'公共客户', N'公', 0, GETDATE(), GETDATE(), GETDATE(), '')");
            string list = m_Site.Send("/Admin/Crm/ClientManage.aspx", cookies).Body;
            string name = Regex.Match(list, "name=\"([^\"]*CheckBoxButton)\" /></td><td>9</td>").Groups[1].Value;
            string moving = m_Site.Send("/Admin/Crm/ClientManage.aspx", cookies, ContentsTests.Form(list, name, "on", "EBtnBatchMove", "批量设置所有者")).Body;
            Assert.Contains("<option value=\"公共客户\">公共客户</option>", moving);
            m_Site.Send("/Admin/Crm/ClientBatchMove.aspx", cookies, ContentsTests.Form(moving, "LstAdmin", "admin", "EBtnBatchMove", "确定"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Client WHERE ClientID = 9 AND Owner = @Value", "admin"));
        }

        [Fact]
        public void TwoClientsAreMergedUnderTheNameOfTheAdministratorWhoMergedThem()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (80, N'丁公司', N'丁', 0, GETDATE(), GETDATE(), GETDATE(), 'admin')");
            m_Site.Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (81, N'丁分公司', N'丁分', 0, GETDATE(), GETDATE(), GETDATE(), 'zhao')");
            Assert.Contains("合并客户成功!", m_Site.PostForm("/Admin/Crm/MergeClient.aspx", cookies, "PrincipalClient$TxtText", "丁公司", "PrincipalClient$HdnDataKey", "80",
                "SubordinateClient$TxtText", "丁分公司", "SubordinateClient$HdnDataKey", "81", "TxtMergeReason", "重复", "BtnSubmit", "合并").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_ClientHistory WHERE ClientID = 80 AND ActionName = N'合并客户' AND UserName = @Value", "admin"));
        }

        [Fact]
        public void TheClientsPageShowsItsCompanyAndContacters_ItsRemindItemsAndMembersOnTheirTabs()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_Company (CompanyID, ClientID, CompanyName, Phone) VALUES (50, 1, N'甲公司', '020-12345678')");
            m_Site.Execute("INSERT INTO PE_RemindItem (RemindId, Creater, CreateTime, RemindTime, RemindContent, CorrelativeClient, CorrelativeContacter) VALUES (50, 'admin', GETDATE(), GETDATE(), N'寄样品', 1, '1')");
            string page = m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=1", cookies).Body;
            Assert.Contains("020-12345678", page);
            Assert.Contains(">张三</a>", page);
            Assert.DoesNotContain("寄样品", page);
            page = m_Site.Send("/Admin/Crm/ClientShow.aspx?InfoType=8&ClientID=1", cookies).Body;
            Assert.Contains("寄样品", page);
            Assert.Contains(">张三</a>", page);

            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, ClientID, EndTime) VALUES (51, 1, 'dave', 'x', 'pw', 1, DATEADD(d, 30, GETDATE()))");
            Assert.Matches(">dave</a>.*<span[^>]*>30天</span>", Regex.Replace(m_Site.Send("/Admin/Crm/ClientShow.aspx?InfoType=1&ClientID=1", cookies).Body, "\\s+", " "));
        }

        /// <summary>
        /// The site with the rows above; the members' password is "secret".
        /// </summary>
        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (1, N'甲公司', N'甲', 0, GETDATE(), GETDATE(), GETDATE(), 'admin')");
                Execute("INSERT INTO PE_Contacter (ContacterID, ClientID, UserType, TrueName, CreateTime, UpdateTime) VALUES (1, 1, 0, N'张三', GETDATE(), GETDATE())");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, UserPoint) VALUES (1, 1, 'alice', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 100)");
                Execute("INSERT INTO PE_SC_Question (ID, TypeID, QuestionTitle, QuestionContent, QuestionCreator, QuestionCreateTime, Score, IsPublic, IsReply, ReplyCreator, ReplyTime, LastUpdateTime) VALUES (1, 0, N'无法安装', N'安装时报错', 'alice', GETDATE(), 10, 1, 1, 'admin', GETDATE(), GETDATE())");
                Execute("INSERT INTO PE_SC_Reply (ID, QuestionID, ReplyCreator, ReplyTime, ReplyContent) VALUES (1, 1, 'admin', GETDATE(), N'请先重启服务')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, UserPoint) VALUES (2, 1, 'bob', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 100)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, UserPoint) VALUES (3, 1, 'carol', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 100)");
                Execute("INSERT INTO PE_SC_QuestionType (TypeID, TypeName) VALUES (1, N'安装问题')");
                Execute("INSERT INTO PE_SC_Question (ID, TypeID, QuestionTitle, QuestionContent, QuestionCreator, QuestionCreateTime, Score, IsPublic, IsReply, LastUpdateTime) VALUES (2, 1, N'无法登录', N'登录时报错', 'carol', GETDATE(), 10, 1, 0, GETDATE())");
            }
        }
    }
}

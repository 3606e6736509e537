using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The member's shop centre (User/Shop) and the front shop pages: the group 5 may list its orders, mike (balance 500)
    /// has order 1 (120.00 to pay from his funds) and order 3 (a download item, paid), nina (no funds) order 2, and
    /// order 4 was placed without an account.
    /// </summary>
    public class ShopCentreTests : IClassFixture<ShopCentreTests.Site>
    {
        readonly Site m_Site;

        public ShopCentreTests(Site site)
        {
            m_Site = site;
        }

        SiteFixture.Reply Post(string path, CookieContainer cookies, params string[] fields)
        {
            return PostOn(m_Site.Send(path, cookies).Body, path, cookies, fields);
        }

        /// <summary>Posts the form of the given page back with its hidden fields and the given fields.</summary>
        SiteFixture.Reply PostOn(string page, string path, CookieContainer cookies, params string[] fields)
        {
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Where(m => !fields.Any(f => f.StartsWith(m.Groups[1].Value + "=")))
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(fields.Select(f => HttpUtility.UrlEncode(f.Substring(0, f.IndexOf('='))) + "=" + HttpUtility.UrlEncode(f.Substring(f.IndexOf('=') + 1))));
            return m_Site.Send(path, cookies, string.Join("&", form));
        }

        CookieContainer Member(string userName)
        {
            var cookies = new CookieContainer();
            m_Site.Send("/MemberSignIn.aspx?UserName=" + userName, cookies);
            return cookies;
        }

        /// <summary>The value of the text box with the given ID.</summary>
        static string Value(string page, string id)
        {
            return Regex.Match(Regex.Match(page, "<input[^>]*id=\"" + id + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void AMemberSeesOnlyTheirOwnOrdersAndPaysOneFromTheirFunds()
        {
            CookieContainer mike = Member("mike");
            string list = m_Site.Send("/User/Shop/OrderList.aspx?OrderType=0", mike).Body;
            Assert.Contains(">D001<", list);
            Assert.DoesNotContain("D002", list);
            Assert.Contains("您没有代理商订单列表的权限！", m_Site.Send("/User/Shop/OrderList.aspx?OrderType=1", mike).Body);
            Assert.Contains("找不到订单", m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=2", mike).Body);

            string pay = m_Site.Send("/User/Shop/AddPayment.aspx?OrderID=1", mike).Body;
            Assert.Equal("500.00", Value(pay, "TxtBalance"));
            Assert.Equal("120.00", Value(pay, "TxtMoney"));
            Assert.Contains("Object moved", PostOn(pay, "/User/Shop/AddPayment.aspx?OrderID=1", mike, "BtnSave=保存").Body);
            string order = m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=1", mike).Body;
            Assert.Contains("已付清", order);
            Assert.Contains("使用预付款支付订单", order);
            Assert.Equal(380, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "mike"));
            Assert.Equal(-120, m_Site.Scalar("SELECT Money FROM PE_BankrollItem WHERE OrderID = 1 AND UserName = @Value", "mike"));
        }

        [Fact]
        public void AMemberWithoutFundsOrPayingMoreThanTheyHaveIsRefused()
        {
            Assert.Contains("错误：找到信息：", m_Site.Send("/User/Shop/AddPayment.aspx?OrderID=2", Member("nina")).Body);
            CookieContainer olga = Member("olga");
            Assert.Contains("超过资金", Post("/User/Shop/AddPayment.aspx?OrderID=5", olga, "TxtMoney=90", "BtnSave=保存").Body);
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value", "olga"));
        }

        [Fact]
        public void AMemberLeavesFeedbackOnTheirOwnOrderOnly()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains("添加反馈返回成功！", Post("/User/Shop/OrderFeedback.aspx?OrderID=1", mike, "TxtContent=包装很好", "BtnSubmit=提交").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderFeedback WHERE OrderID = 1 AND UserName = @Value", "mike"));
            Assert.Contains("不查找", Post("/User/Shop/OrderFeedbackWeb.aspx?OrderID=2", mike, "TxtContent=不是我的", "BtnSubmit=提交").Body);
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderFeedback WHERE OrderID = 2 AND UserName = @Value", "mike"));
        }

        [Fact]
        public void ABuyerWithoutAnAccountConfirmsARemittance()
        {
            string page = m_Site.Send("/Shop/AnonymousConfirmRemittance.aspx?OrderID=4", new CookieContainer()).Body;
            Assert.Contains(">D004<", page);
            Assert.Contains("信息确认", PostOn(page, "/Shop/AnonymousConfirmRemittance.aspx?OrderID=4", new CookieContainer(), "DpkRemittanceDate=2026-12-01",
                "TxtMoney=50.00", "DropBank=工行", "TxtRemark=已汇", "BtnConfirmRemittance=确认").Body);
            Assert.Equal(50, m_Site.Scalar("SELECT Money FROM PE_BankrollItem WHERE OrderID = 4 AND Bank = @Value", "工行"));
        }

        /// <summary>
        /// The site with MemberSignIn.aspx, which signs a member in as UserLogOn.aspx does.
        /// </summary>
        public sealed class Site : SiteFixture
        {
            const string SignIn = @"<%@ Page Language=""C#"" %>
<%@ Import Namespace=""System.Web.Security"" %>
<%@ Import Namespace=""DradeZo.Framework.Components"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Bll.UserManage"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        var userInfo = Users.GetUsersByUserName(Request.QueryString[""UserName""]);
        var principal = new UserPrincipal { UserName = userInfo.UserName, LastPassword = userInfo.LastPassword };
        var ticket = new FormsAuthenticationTicket(1, userInfo.UserName, DateTime.Now, DateTime.MaxValue, false, principal.SerializeToString());
        ManageCookies.CreateUserCookie(ticket, false, DateTime.Now);
    }
</script>";

            public Site() : base("MemberSignIn.aspx", SignIn)
            {
                Execute("INSERT INTO PE_UserGroups (GroupID, GroupName, GroupSetting) VALUES (5, N'买家', @Value)",
                    new Serialize<UserPurviewInfo>().SerializeField(new UserPurviewInfo { AllCheckCode = (int)CheckCode.User_Shop_OrderList + "," }));
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (21, 5, 'mike', 'pw', 0, 500)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (22, 5, 'nina', 'pw', 0, 0)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (23, 5, 'olga', 'pw', 0, 60)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (5, 'D005', 'olga', '', 0, 90, 90, 0, 0, 0, 2, GETDATE(), GETDATE(), N'奥尔加', N'天津', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (1, 'D001', 'mike', '', 0, 120, 120, 0, 0, 0, 2, GETDATE(), GETDATE(), N'迈克', N'北京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal) VALUES (1, 1, 5, 'PE_U_Product', N'相机', N'台', '', 1, 60, 60, 2, 120)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (2, 'D002', 'nina', '', 0, 80, 80, 0, 0, 0, 2, GETDATE(), GETDATE(), N'妮娜', N'上海', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, Email, OrderKind) VALUES (4, 'D004', '', '', 0, 50, 50, 0, 0, 0, 3, GETDATE(), GETDATE(), N'路人', N'广州', 'guest@example.com', 0)");
                Execute("INSERT INTO PE_Bank (BankID, BankShortName, BankName, OrderID, IsDefault, IsDisabled) VALUES (1, N'工行', N'工商银行', 1, 1, 0)");
            }
        }
    }
}

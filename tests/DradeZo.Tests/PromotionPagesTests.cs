using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The promotion pages on the site (Config/PromotionConfig.config: minimum 10, sign-up commission 5 after the
    /// administrator's approval, one sign-up per IP a day): the promoter alice, bob who signed up through her link
    /// (not yet approved) and bought two of product 5 (order 1, 10% commission each: the rows the shop's order
    /// writes), the product on promotion (相机 in the node 数码), carol who has no account yet and erin.
    /// </summary>
    public class PromotionPagesTests : IClassFixture<PromotionPagesTests.Site>
    {
        readonly Site m_Site;

        public PromotionPagesTests(Site site)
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

        CookieContainer Admin()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            return cookies;
        }

        CookieContainer Member(string userName)
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, userName, "secret");
            return cookies;
        }

        static string Balance(string page)
        {
            return Regex.Match(page, "id=\"LblCurrentBalance\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void APromotersCommissionsArePaidOutOnTheirApplicationAndAnotherApplicationIsDeniedWithAReason()
        {
            CookieContainer alice = Member("alice");
            Assert.Contains("开通推广帐户成功！", Post("/User/Promotion/Account.aspx", alice, "TxtBankName=工商银行", "TxtOpeningBank=北京分行",
                "TxtHolderName=爱丽丝", "TxtAccount=6222000011112222", "TxtCardNum=", "BtnUpdate=保存").Body);
            CookieContainer admin = Admin();
            string register = m_Site.Send("/Admin/Promotion/RegisterPromotion.aspx", admin).Body;
            string approve = Regex.Match(register, @"<td>bob</td>.*?__doPostBack\(&#39;(EgvRegister\$ctl\d+\$LbtnApply)&#39;", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("审核成功！", PostOn(register, "/Admin/Promotion/RegisterPromotion.aspx", admin, "__EVENTTARGET=" + approve).Body);

            string commission = m_Site.Send("/User/Promotion/CommissionDetail.aspx", alice).Body;
            Assert.Contains("LblCommission_0\">20.00<", commission);
            Assert.Contains("LblRate_0\">10.00%<", commission);
            Assert.Contains("LblCommission_0\">20.00<", m_Site.Send("/User/Promotion/PromotionOrder.aspx", alice).Body);
            Assert.Equal("25.00", Balance(m_Site.Send("/User/Promotion/GatheringDetail.aspx", alice).Body));

            Assert.Contains("提交申请成功", Post("/User/Promotion/GatheringDetail.aspx", alice, "TxtMoney=25", "BtnAction=提交").Body);
            Assert.Contains("提交申请成功", Post("/User/Promotion/GatheringDetail.aspx", alice, "TxtMoney=10", "BtnAction=提交").Body);
            string payment = m_Site.Send("/Admin/Promotion/PaymentAction.aspx?Id=1", admin).Body;
            Assert.Contains("alice\u3000\u3000\u3000", payment);
            Assert.Contains("处理成功！", Post("/Admin/Promotion/PaymentAction.aspx?Id=1", admin, "TxtUserName=alice", "LstRegisterCommission=1",
                "LstCommissionDetail=1", "BtnUpdate=审核通过").Body);
            Assert.Contains("处理成功！", Post("/Admin/Promotion/RemittancesConfirmed.aspx?Id=1", admin, "BtnUpdate=确认已汇款").Body);
            Assert.Contains("提交成功！", Post("/Admin/Promotion/DenyReasons.aspx?Id=2", admin, "TxtReasons=佣金已全部支付", "BtnAction=提交").Body);

            string paid = m_Site.Send("/Admin/Promotion/ShowGatheringDetail.aspx?Id=1", admin).Body;
            Assert.Contains("ELblState\">已汇款<", paid);
            Assert.Contains("ELbActuallyAmount\">25.00<", paid);
            Assert.Contains("汇款帐号：6222000011112222", paid);
            Assert.Contains("ELblRemark\">佣金已全部支付<", m_Site.Send("/Admin/Promotion/ShowGatheringDetail.aspx?Id=2", admin).Body);
            string gathering = m_Site.Send("/User/Promotion/GatheringDetail.aspx", alice).Body;
            Assert.Equal("0.00", Balance(gathering));
            Assert.Contains("LabState_0\">已汇款<", gathering);
            Assert.Contains("已收款", m_Site.Send("/User/Promotion/CommissionDetail.aspx", alice).Body);
        }

        [Fact]
        public void APromoterSeesThePromotedProductsWithTheirCommission()
        {
            CookieContainer bob = Member("bob");
            Post("/User/Promotion/Account.aspx", bob, "TxtBankName=工商银行", "TxtOpeningBank=北京分行", "TxtHolderName=鲍勃", "TxtAccount=6222", "TxtCardNum=", "BtnUpdate=保存");
            string page = m_Site.Send("/User/Promotion/PromotionProduct.aspx", bob).Body;
            Assert.Contains(">[数码]<", page);
            Assert.Contains("PromotionShow.aspx?PromotionId=1\">相机<", page);
            Assert.Contains("LblRate_0\">10.00%<", page);
        }

        [Fact]
        public void ASignUpIsCreditedOnceAndNotTwiceFromOneAddressWithinTheInterval()
        {
            Register("/Register.aspx?userId=14", "dave");
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_PM_RegisterPromotion WHERE UserName = 'erin' AND RegisterUserName = @Value", "dave"));
            // The window ends at the present second, so the sign-up above lies in it from the next second on.
            System.Threading.Thread.Sleep(1000);
            Register("/Register.aspx?userId=11", "frank");
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName = @Value", "frank"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_PM_RegisterPromotion WHERE RegisterUserName = @Value", "frank"));
        }

        /// <summary>Registers a new member through the promoter's sign-up link.</summary>
        void Register(string path, string userName)
        {
            Assert.Contains("注册成功！", m_Site.PostBack(path, new CookieContainer(), "TxtRegUserName", userName, "TxtRegPassword", "secret1", "TxtPwdConfirm", "secret1",
                "TxtQuestion", "q", "TxtAnswer", "a", "TxtEmail", userName + "@example.com", "BtnRegStep2", "同意协议并注册").Body);
        }

        [Fact]
        public void AnApplicationBelowTheMinimumOrAboveTheBalanceIsRefusedWithThePagesMessage()
        {
            CookieContainer erin = Member("erin");
            Post("/User/Promotion/Account.aspx", erin, "TxtBankName=建设银行", "TxtOpeningBank=上海分行", "TxtHolderName=艾琳", "TxtAccount=", "TxtCardNum=4367", "BtnUpdate=保存");
            m_Site.Execute("INSERT INTO PE_PM_RegisterPromotion (ID, UserName, RegisterUserName, RegisterIP, RegisterTime, Commission, State, GatheringID) VALUES (90, 'erin', 'gina', '10.9.9.9', GETDATE(), 30, 1, 0)");
            Assert.Contains("申请金额不能低于最低提款金额10.00", Post("/User/Promotion/GatheringDetail.aspx", erin, "TxtMoney=5", "BtnAction=提交").Body);
            Assert.Contains("您的可用余额不足", Post("/User/Promotion/GatheringDetail.aspx", erin, "TxtMoney=40", "BtnAction=提交").Body);
            Assert.Contains("没有待审批的申请", m_Site.Send("/User/Promotion/GatheringDetail.aspx", erin).Body);
        }

        [Fact]
        public void AMemberWithoutAnAccountIsSentToOpenOne()
        {
            string page = m_Site.Send("/User/Promotion/CommissionDetail.aspx", Member("carol")).Body;
            Assert.Contains("您还没有开通推广账户，请先开通！", page);
            Assert.Contains("href=\"/User/Promotion/Account.aspx\"", page);
        }

        [Fact]
        public void APaymentWithoutAnyCommissionChosenIsRefused()
        {
            CookieContainer admin = Admin();
            string page = Post("/Admin/Promotion/PaymentAction.aspx?Id=0", admin, "TxtUserName=alice", "__EVENTTARGET=TxtUserName").Body;
            Assert.Contains("请先选择佣金！", PostOn(page, "/Admin/Promotion/PaymentAction.aspx?Id=0", admin, "TxtUserName=alice", "BtnUpdate=确认").Body);
        }

        /// <summary>
        /// The site with the members (password "secret"), bob's order and sign-up and the promotion's rows.
        /// </summary>
        public sealed class Site : SiteFixture
        {
            public Site()
            {
                string[] members = { "alice", "bob", "carol", "erin" };
                for (int i = 0; i < members.Length; i++)
                {
                    Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, UserPoint) VALUES (" + (11 + i) + ", 1, '" + members[i] + "', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 0)");
                }
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, DeliverStatus, InputTime) VALUES (1, 'D001', 'bob', 200, 200, 1, 0, GETDATE())");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, ProductName, Property, Price, Amount) VALUES (1, 1, 5, N'推广商品', '', 100, 2)");
                Execute("INSERT INTO PE_PM_Promotion (ID, ProductId, CommissionType, Rate) VALUES (1, 5, 0, 10)");
                Execute("INSERT INTO PE_Nodes (NodeID, NodeName) VALUES (7, N'数码')");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, LinkType, Status) VALUES (30, 7, 1, 5, 'PE_U_Article', N'相机', 0, 99)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Price_Market, Price_Member, Price_Agent) VALUES (5, 'PE_U_Article', N'相机', 100, 120, 0, 0)");
                Execute("INSERT INTO PE_PM_PromotionOrder (ID, OrderId, UserName) VALUES (1, 1, 'alice')");
                Execute("INSERT INTO PE_PM_RegisterPromotion (ID, UserName, RegisterUserName, RegisterIP, RegisterTime, Commission, State, GatheringID) VALUES (1, 'alice', 'bob', '10.1.1.1', GETDATE(), 0, 0, 0)");
                Execute("INSERT INTO PE_PM_CommissionDetail (ID, OrderID, ProductID, Property, UserName, Commission, Amount, CommissionType, Rate, CreateTime, GatheringID) VALUES (1, 1, 5, '', 'alice', 10, 2, 0, 10, GETDATE(), 0)");
            }
        }
    }
}

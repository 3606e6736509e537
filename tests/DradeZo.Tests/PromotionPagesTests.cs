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
            int first = m_Site.Scalar("SELECT MIN(ID) FROM PE_PM_GatheringDetail WHERE UserName = @Value", "alice"), second = first + 1;
            string payment = m_Site.Send("/Admin/Promotion/PaymentAction.aspx?Id=" + first, admin).Body;
            Assert.Contains("alice\u3000\u3000\u3000", payment);
            Assert.Contains("处理成功！", Post("/Admin/Promotion/PaymentAction.aspx?Id=" + first, admin, "TxtUserName=alice", "LstRegisterCommission=1",
                "LstCommissionDetail=1", "BtnUpdate=审核通过").Body);
            Assert.Contains("处理成功！", Post("/Admin/Promotion/RemittancesConfirmed.aspx?Id=" + first, admin, "BtnUpdate=确认已汇款").Body);
            Assert.Contains("提交成功！", Post("/Admin/Promotion/DenyReasons.aspx?Id=" + second, admin, "TxtReasons=佣金已全部支付", "BtnAction=提交").Body);

            string paid = m_Site.Send("/Admin/Promotion/ShowGatheringDetail.aspx?Id=" + first, admin).Body;
            Assert.Contains("ELblState\">已汇款<", paid);
            Assert.Contains("ELbActuallyAmount\">25.00<", paid);
            Assert.Contains("汇款帐号：6222000011112222", paid);
            Assert.Contains("ELblRemark\">佣金已全部支付<", m_Site.Send("/Admin/Promotion/ShowGatheringDetail.aspx?Id=" + second, admin).Body);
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
        public void ThePromotersSignUpCommissionsAreSummedOnceUnderTheirRows()
        {
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, UserPoint) VALUES (30, 1, 'hana', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 0)");
            m_Site.Execute("INSERT INTO PE_PM_UserAccount (ID, UserName, Bank) VALUES (30, 'hana', N'农业银行')");
            m_Site.Execute("INSERT INTO PE_PM_RegisterPromotion (ID, UserName, RegisterUserName, RegisterIP, RegisterTime, Commission, State, GatheringID) VALUES (30, 'hana', 'ian', '10.3.3.3', GETDATE(), 20, 1, 0)");
            string page = m_Site.Send("/User/Promotion/RegisterCommissionDetail.aspx", Member("hana")).Body;
            Assert.Contains("<td>ian</td>", page);
            Assert.Contains("<td>20.00<br />20.00</td>", page);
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

        [Fact]
        public void AMemberBuysThroughAPromotersLinkAndThePromoterIsPaidTheCommission()
        {
            CookieContainer ivy = Member("ivy");
            Post("/User/Promotion/Account.aspx", ivy, "TxtBankName=工商银行", "TxtOpeningBank=北京分行", "TxtHolderName=艾薇", "TxtAccount=6222", "TxtCardNum=", "BtnUpdate=保存");
            string code = m_Site.Send("/User/Promotion/PromotionShow.aspx?PromotionId=1", ivy).Body;
            Assert.Contains("每件佣金：<span style='color:red'>10.00</span>", code);
            string link = Regex.Match(code, "<textarea id=\"getCode\"[^>]*>http://[^/]+(/[^<]*)<").Groups[1].Value;
            Assert.Equal("/Promotion.aspx?id=5&userId=15", link);
            var jack = new CookieContainer();
            m_Site.Send(link, jack);
            Assert.Contains("注册成功！", m_Site.PostBack("/Register.aspx", jack, "TxtRegUserName", "jack", "TxtRegPassword", "secret1", "TxtPwdConfirm", "secret1",
                "TxtQuestion", "q", "TxtAnswer", "a", "TxtEmail", "jack@example.com", "BtnRegStep2", "同意协议并注册").Body);
            m_Site.SignInMember(jack, "jack", "secret1");
            string orderNum = m_Site.Send("/Buy.aspx?ProductId=5&Amount=3", jack).Body;

            Assert.Contains("LblCommission_0\">30.00<", m_Site.Send("/User/Promotion/PromotionOrder.aspx", ivy).Body);
            Assert.Contains("LblCommission_0\">30.00<", m_Site.Send("/User/Promotion/CommissionDetail.aspx", ivy).Body);
            Assert.Contains("<td>" + orderNum + "</td><td>ivy</td>", m_Site.Send("/Admin/Promotion/PromotionOrder.aspx?ListType=1&KeyWord=ivy", Admin()).Body);
            Assert.Equal("30.00", Balance(m_Site.Send("/User/Promotion/GatheringDetail.aspx", ivy).Body));

            Assert.Contains("提交申请成功", Post("/User/Promotion/GatheringDetail.aspx", ivy, "TxtMoney=30", "BtnAction=提交").Body);
            string id = m_Site.Scalar("SELECT ID FROM PE_PM_GatheringDetail WHERE UserName = @Value", "ivy").ToString();
            string commission = m_Site.Scalar("SELECT ID FROM PE_PM_CommissionDetail WHERE UserName = @Value", "ivy").ToString();
            CookieContainer admin = Admin();
            Assert.Contains("处理成功！", Post("/Admin/Promotion/PaymentAction.aspx?Id=" + id, admin, "TxtUserName=ivy", "LstCommissionDetail=" + commission, "BtnUpdate=审核通过").Body);
            Assert.Contains("处理成功！", Post("/Admin/Promotion/RemittancesConfirmed.aspx?Id=" + id, admin, "BtnUpdate=确认已汇款").Body);
            Assert.Equal("0.00", Balance(m_Site.Send("/User/Promotion/GatheringDetail.aspx", ivy).Body));
        }

        [Fact]
        public void ARemittanceIsConfirmedForAMemberWithoutAPayoutAccount()
        {
            m_Site.Execute("INSERT INTO PE_PM_GatheringDetail (ID, UserName, State, CreateTime, Amount, RealityAmount) VALUES (90, 'erin', 1, GETDATE(), 20, 20)");
            Assert.Contains("处理成功！", Post("/Admin/Promotion/RemittancesConfirmed.aspx?Id=90", Admin(), "BtnUpdate=确认已汇款").Body);
            Assert.Equal(2, m_Site.Scalar("SELECT State FROM PE_PM_GatheringDetail WHERE ID = @Value", "90"));
        }

        [Fact]
        public void TheAdministratorSeesThePromotedOrdersWithTheirCommissionByTheOrdersState()
        {
            CookieContainer admin = Admin();
            const string path = "/Admin/Promotion/PromotionOrder.aspx?ListType=1&KeyWord=alice";
            string page = m_Site.Send(path, admin).Body;
            Assert.Contains("<td>D001</td><td>alice</td>", page);
            Assert.Contains("<td>200.00<br />", page);
            Assert.Contains("<td>20.00<br />", page);
            string unconfirmed = PostOn(page, path, admin, "__EVENTTARGET=LinkUnSureOrder").Body;
            Assert.Contains("<li id=\"current\"><a id=\"LinkUnSureOrder\"", unconfirmed);
            Assert.Contains("没有推广订单", unconfirmed);
            string unsent = PostOn(unconfirmed, path, admin, "__EVENTTARGET=LinkUnSend").Body;
            Assert.Contains("LblOrderMoney_0\">200.00<", unsent);
            // The chosen tab is kept in a cookie for the administrator's next visit.
            Assert.Contains("<li id=\"current\"><a id=\"LinkUnSend\"", m_Site.Send("/Admin/Promotion/PromotionOrder.aspx", admin).Body);
        }

        [Fact]
        public void TheAdministratorAddsAProductToThePromotionSetsItsCommissionAndRemovesIt()
        {
            CookieContainer admin = Admin();
            const string path = "/Admin/Promotion/PromotionProduct.aspx";
            string list = m_Site.Send(path, admin).Body;
            Assert.Contains("商品：镜头 添加成功！", PostOn(list, path, admin, "__EVENTTARGET=AddProductButton", "__EVENTARGUMENT=6,镜头,").Body);
            Assert.Contains("该商品已经是推广商品", PostOn(list, path, admin, "__EVENTTARGET=AddProductButton", "__EVENTARGUMENT=6,镜头,").Body);
            string id = Regex.Match(m_Site.Send(path, admin).Body, @"title=""镜头"".*?SavePromotion\('(\d+)'", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("佣金设置不能为负数", m_Site.Send(path + "?Action=Save&ID=" + id + "&CommissionType=1&Rate=-3", admin).Body);
            Assert.Contains("更新指定的记录成功", m_Site.Send(path + "?Action=Save&ID=" + id + "&CommissionType=1&Rate=8", admin).Body);
            Assert.Matches(@"title=""镜头"".*?<option selected=""selected"" value=""1"">.*?value=""8.00""", m_Site.Send(path, admin).Body.Replace("\n", " "));
            Assert.Contains("删除指定的记录成功", m_Site.Send(path + "?Action=Delete&ID=" + id, admin).Body);
            Assert.DoesNotContain("镜头", m_Site.Send(path, admin).Body);
        }

        [Fact]
        public void TheAdministratorSearchesThePromotedProductsByCommissionKind_WithinARangeOfWhichOneBoundIsLeftEmpty()
        {
            CookieContainer admin = Admin();
            // 相机 has a commission of 10 percent (type 0); the range "$$$20" runs from 0 to 20.
            string path = "/Admin/Promotion/PromotionProduct.aspx?KeyWord=" + HttpUtility.UrlEncode("$$$20") + "&ListType=";
            string percent = m_Site.Send(path + "3", admin).Body;
            Assert.Contains("范围从<span style='color:red'>0%</span> 到 <span style='color:red'>20%</span> 的记录", percent);
            Assert.Contains("title=\"相机\"", percent);
            Assert.Contains("没有推广商品", m_Site.Send(path + "2", admin).Body);
        }

        /// <summary>
        /// The site with the members (password "secret"), bob's order and sign-up and the promotion's rows, and
        /// Buy.aspx: the member's order of a product through Bll.Shop.Order and OrderItem, with the commission of the
        /// promoter in the cookie that Promotion.aspx leaves, as the member's checkout would record it (the repo has
        /// no such page, and the order code does not record it).
        /// </summary>
        public sealed class Site : SiteFixture
        {
            const string Buy = @"<%@ Page Language=""C#"" %>
<%@ Import Namespace=""DradeZo.Framework.Components"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Enumerations"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Model.Shop"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Model.Promotion"" %>
<%@ Import Namespace=""DradeZo.SiteFactory.Bll.Promotion"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        var product = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(int.Parse(Request.QueryString[""ProductId""]));
        int amount = int.Parse(Request.QueryString[""Amount""]);
        var order = new OrderInfo { UserName = PEContext.Current.User.UserName, MoneyTotal = product.PriceInfo.Price * amount, MoneyGoods = product.PriceInfo.Price * amount,
            Status = OrderStatus.WaitForConfirm, DeliverStatus = DeliverStatus.Exist, InputTime = DateTime.Now, BeginDate = DateTime.Now, OrderKind = OrderKind.Normal };
        DradeZo.SiteFactory.Bll.Shop.Order.Add(order, new OrderFlowInfo(), false);
        DradeZo.SiteFactory.Bll.Shop.OrderItem.Add(new OrderItemInfo { OrderId = order.OrderId, ProductId = product.ProductId, TableName = product.TableName, ProductName = product.ProductName,
            Property = string.Empty, Price = product.PriceInfo.Price, TruePrice = product.PriceInfo.Price, Amount = amount, SubTotal = product.PriceInfo.Price * amount, BeginDate = DateTime.Now });
        HttpCookie promoter = Request.Cookies[""Promotion_UserID""];
        if (promoter != null)
        {
            string userName = DradeZo.SiteFactory.Bll.UserManage.Users.GetUserById(int.Parse(promoter.Value)).UserName;
            PromotionOrder.Add(new PromotionOrderInfo { OrderId = order.OrderId, UserName = userName });
            foreach (System.Data.DataRow item in PromotionOrder.GetPromotionList(order.OrderId).Rows)
            {
                decimal price = (decimal)item[""Price""], rate = (decimal)item[""Rate""];
                int type = (int)item[""CommissionType""];
                CommissionDetailManage.Add(new CommissionDetailInfo { OrderID = order.OrderId, ProductID = (int)item[""ProductID""], Property = (string)item[""Property""], UserName = userName,
                    Commission = type == 0 ? price * rate / 100 : rate, Amount = (int)item[""Amount""], CommissionType = type, Rate = rate, CreateTime = DateTime.Now });
            }
        }
        Response.Write(order.OrderNum);
        Response.End();
    }
</script>";

            public Site() : base("Buy.aspx", Buy)
            {
                string[] members = { "alice", "bob", "carol", "erin", "ivy" };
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
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Price_Market, Price_Member, Price_Agent) VALUES (6, 'PE_U_Article', N'镜头', 300, 320, 0, 0)");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, LinkType, Status) VALUES (31, 7, 1, 6, 'PE_U_Article', N'镜头', 0, 99)");
                Execute("INSERT INTO PE_PM_PromotionOrder (ID, OrderId, UserName) VALUES (1, 1, 'alice')");
                Execute("INSERT INTO PE_PM_RegisterPromotion (ID, UserName, RegisterUserName, RegisterIP, RegisterTime, Commission, State, GatheringID) VALUES (1, 'alice', 'bob', '10.1.1.1', GETDATE(), 0, 0, 0)");
                Execute("INSERT INTO PE_PM_CommissionDetail (ID, OrderID, ProductID, Property, UserName, Commission, Amount, CommissionType, Rate, CreateTime, GatheringID) VALUES (1, 1, 5, '', 'alice', 10, 2, 0, 10, GETDATE(), 0)");
            }
        }
    }
}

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
    /// The member's shop centre (User/Shop) and the front shop pages: the group 5 may list its orders and credits
    /// orders, report remittances and keep one favourite; mike (balance 500) has order 1 (120.00 to pay from his funds),
    /// order 3 (a download item, paid), order 6 to modify, order 7 to take a coupon off and the credits order 9; nina (no
    /// funds) has order 2, olga (60) order 5 of 90; pete bought a card of 50 in order 8; order 4 was placed without an
    /// account; card C-002 is unsold; quinn has 500 credits to exchange; rita (her own rights, adding to node 2) has the
    /// orders 11 and 12 to merge; the cart CART-1 holds two cameras.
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

            Assert.Contains("预付款支付", m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=1", mike).Body);
            string pay = m_Site.Send("/User/Shop/AddPayment.aspx?OrderID=1", mike).Body;
            Assert.Equal("500.00", Value(pay, "TxtBalance"));
            Assert.Equal("120.00", Value(pay, "TxtMoney"));
            Assert.Contains("Object moved", PostOn(pay, "/User/Shop/AddPayment.aspx?OrderID=1", mike, "BtnSave=保存").Body);
            string order = m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=1", mike).Body;
            Assert.Contains("已付清", order);
            Assert.Contains("使用预付款支付订单", order);
            Assert.Equal(380, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "mike"));
            Assert.Equal(-120, m_Site.Scalar("SELECT Money FROM PE_BankrollItem WHERE OrderID = 1 AND UserName = @Value", "mike"));
            Assert.Contains("LblPayoutMoney_0\">120.00<", m_Site.Send("/User/Shop/Bill.aspx", mike).Body);
            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            string managed = m_Site.Send("/Admin/Shop/OrderManage.aspx?OrderID=1", admin).Body;
            Assert.Contains("已付清", managed);
            Assert.Contains("使用预付款支付订单", managed);
        }

        [Fact]
        public void AMembersCreditsProductOrdersAreListedApartFromTheOtherOrders()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains(">D009<", m_Site.Send("/User/Shop/CreditsProductOrderList.aspx?OrderType=0", mike).Body);
            Assert.DoesNotContain("D009", m_Site.Send("/User/Shop/OrderList.aspx?OrderType=0", mike).Body);
            Assert.Contains("积分杯", m_Site.Send("/User/Shop/ShowCreditsProductOrder.aspx?OrderID=9", mike).Body);
        }

        [Fact]
        public void AMemberWithoutFundsOrPayingMoreThanTheyHaveIsRefused()
        {
            Assert.Contains("您的资金余额不足，不能使用余额支付订单！", m_Site.Send("/User/Shop/AddPayment.aspx?OrderID=2", Member("nina")).Body);
            CookieContainer olga = Member("olga");
            Assert.Contains("支付金额超过了您的资金余额与可透支额度之和！", Post("/User/Shop/AddPayment.aspx?OrderID=5", olga, "TxtMoney=90", "BtnSave=保存").Body);
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value", "olga"));
        }

        [Fact]
        public void AMemberPaysNoMoreThanTheOrderStillOwes()
        {
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (27, 5, 'sam', 'pw', 0, 100)");
            m_Site.Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (14, 'D014', 'sam', '', 0, 40, 40, 0, 0, 0, 2, GETDATE(), GETDATE(), N'山姆', N'杭州', 0)");
            Post("/User/Shop/AddPayment.aspx?OrderID=14", Member("sam"), "TxtMoney=100", "BtnSave=保存");
            Assert.Equal(100, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "sam"));
            Assert.Equal(0, m_Site.Scalar("SELECT MoneyReceipt FROM PE_Orders WHERE OrderID = @Value", "14"));
        }

        [Fact]
        public void AMemberLeavesFeedbackOnTheirOwnOrderOnly()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains("提交订单反馈成功！", Post("/User/Shop/OrderFeedback.aspx?OrderID=1", mike, "TxtContent=包装很好", "BtnSubmit=提交").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderFeedback WHERE OrderID = 1 AND UserName = @Value", "mike"));
            Assert.Contains("找不到指定的订单！", Post("/User/Shop/OrderFeedbackWeb.aspx?OrderID=2", mike, "TxtContent=不是我的", "BtnSubmit=提交").Body);
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderFeedback WHERE OrderID = 2 AND UserName = @Value", "mike"));
        }

        [Fact]
        public void AMemberReportsARemittanceForTheirUnconfirmedOrder_WhichIsNotOfferedAgainWhileTheRemittanceAwaitsConfirmation()
        {
            CookieContainer nina = Member("nina");
            Assert.Contains("BtnRemitted", m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=13", nina).Body);
            string page = m_Site.Send("/User/Shop/ConfirmRemittance.aspx?OrderID=13", nina).Body;
            Assert.Equal("70.00", Value(page, "TxtMoney"));
            string check = Regex.Match(page, "name=\"(EgvOrders\\$ctl\\d+\\$CheckBoxButton)\"").Groups[1].Value;
            Assert.Contains("汇款信息已提交，请等待管理员确认！", PostOn(page, "/User/Shop/ConfirmRemittance.aspx?OrderID=13", nina, check + "=on", "DropBank=工商银行",
                "BtnConfirmRemittance=确认").Body);
            Assert.Equal(70, m_Site.Scalar("SELECT Money FROM PE_BankrollItem WHERE OrderID = 13 AND UserName = @Value", "nina"));
            Assert.DoesNotContain(">D013<", m_Site.Send("/User/Shop/ConfirmRemittance.aspx?OrderID=13", nina).Body);
        }

        [Fact]
        public void AMemberSeesTheProductsTheyBrowsedThatStillExist()
        {
            CookieContainer mike = Member("mike");
            mike.Add(new Cookie("ViewProductLog", "9%2C77%2C5", "/", "127.0.0.1"));
            string page = m_Site.Send("/User/Shop/BrowseManager.aspx", mike).Body;
            Assert.Matches("(?s)<td>软件</td>.*<td>相机</td>", page);
            Assert.Contains(">60.00<", page);
        }

        [Fact]
        public void AMemberSeesEachProductTheyBoughtOnce()
        {
            string page = m_Site.Send("/User/Shop/BuyList.aspx", Member("mike")).Body;
            Assert.Single(Regex.Matches(page, "<td>相机</td>").Cast<Match>());
            Assert.Contains("<td>软件</td>", page);
        }

        [Fact]
        public void AMemberFavouritesProductsUpToTheLimitOfTheirGroup()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains("收藏成功！", m_Site.Send("/User/Shop/FavoriteProduct.aspx?Action=Add&Id=30", mike).Body);
            Assert.Contains("您的收藏已达到上限，不能再收藏！", m_Site.Send("/User/Shop/FavoriteProduct.aspx?Action=Add&Id=31", mike).Body);
            string list = m_Site.Send("/User/Shop/FavoriteProduct.aspx", mike).Body;
            Assert.Contains(">相机<", list);
            Assert.DoesNotContain("镜头", list);
        }

        [Fact]
        public void AMemberKeepsTheirAddresses_AnAddressWithoutConsigneeIsRefusedWithThePagesMessage()
        {
            CookieContainer pete = Member("pete");
            string added = Post("/User/Shop/AddressManager.aspx", pete, "TxtConsigneeName=皮特", "AddressPick$TxtAddress=长安街1号", "TxtZipCode=100000",
                "TxtPhone=010-12345678", "BtnSave=添 加").Body;
            Assert.Contains("长安街1号", added);
            Assert.Contains("收货人不能为空！", Post("/User/Shop/AddressManager.aspx", pete, "TxtConsigneeName=", "AddressPick$TxtAddress=西单2号",
                "TxtZipCode=100000", "TxtPhone=010-12345678", "BtnSave=添 加").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Address WHERE UserName = @Value", "pete"));
        }

        [Fact]
        public void TheCheckoutsAddressListOffersTheMembersAddresses()
        {
            string page = m_Site.Send("/Shop/AddressList.aspx", Member("mike")).Body;
            Assert.Contains("中国，北京，北京，朝阳，建国路3号", page);
            Assert.Contains("parent.__doPostBack(\"AddressList_PostBack\",\"中国$$$北京$$$北京$$$朝阳$$$100020$$$建国路3号$$$迈克", page);
        }

        [Fact]
        public void TheCreditsShopListsTheCreditProductsAndKnowsTheSignedInMember()
        {
            CookieContainer mike = Member("mike");
            string list = m_Site.Send("/Shop/CreditsProductAjaxHandler.aspx", mike, "action=loadCreditProductList&currentPage=0&pageSize=10").Body;
            Assert.Contains("<ProductName>积分杯</ProductName>", list);
            Assert.Contains("<NeedCredits>200</NeedCredits>", list);
            Assert.DoesNotContain("赠品", list);
            Assert.Contains("<CreditsProductCount>1</CreditsProductCount>", list);
            Assert.Contains("<UserName>mike</UserName>", m_Site.Send("/Shop/CreditsProductAjaxHandler.aspx", mike, "action=checkLogin").Body);
            Assert.Contains("<status>false</status>", m_Site.Send("/Shop/CreditsProductAjaxHandler.aspx", new CookieContainer(), "action=checkLogin").Body);
            Assert.Contains("没有相关信息！", m_Site.Send("/Shop/CreditsProductItem.aspx?id=99", mike).Body);
        }

        [Fact]
        public void AMemberExchangesCreditProductsWithTheConsigneeTheyEntered_TooLittleStockOrTooFewCreditsIsRefused()
        {
            CookieContainer quinn = Member("quinn");
            Assert.Contains("AddressPicker1", m_Site.Send("/Shop/CreditsProductCheckOut.aspx", quinn).Body);
            m_Site.Send("/Shop/CreditsProductCheckOut.aspx", quinn, "action=EditConsigneeInfo&consigneeName=" + HttpUtility.UrlEncode("奎因")
                + "&country=" + HttpUtility.UrlEncode("中华人民共和国") + "&province=" + HttpUtility.UrlEncode("浙江") + "&city=" + HttpUtility.UrlEncode("杭州")
                + "&consigneeAddress=" + HttpUtility.UrlEncode("西湖路1号") + "&zipcode=310000&mobile=13900000000&email=quinn%40example.com");
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Address WHERE IsDefault = 1 AND UserName = @Value", "quinn"));
            Assert.Contains("添加订单成功！", Post("/Shop/CreditsProductCheckOut.aspx", quinn, "HdnIDList=1", "HdnQuantityList=2", "btnSubmitOrder=提交订单").Body);
            Assert.Equal(400, m_Site.Scalar("SELECT PresentExp FROM PE_Orders WHERE OrderKind = 1 AND ContacterName = N'奎因' AND Address = N'浙江杭州西湖路1号' AND UserName = @Value", "quinn"));
            Assert.Equal(2, m_Site.Scalar("SELECT i.Amount FROM PE_OrderItem i JOIN PE_Orders o ON o.OrderID = i.OrderID WHERE i.ProductID = 1 AND o.UserName = @Value", "quinn"));
            Assert.Contains("库存不足", Post("/Shop/CreditsProductCheckOut.aspx", quinn, "HdnIDList=1", "HdnQuantityList=6", "btnSubmitOrder=提交订单").Body);
            Assert.Contains("用户积分不足", Post("/Shop/CreditsProductCheckOut.aspx", quinn, "HdnIDList=1", "HdnQuantityList=3", "btnSubmitOrder=提交订单").Body);
            Assert.Contains("商品数量为零", Post("/Shop/CreditsProductCheckOut.aspx", quinn, "HdnIDList=1", "HdnQuantityList=0", "btnSubmitOrder=提交订单").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Orders WHERE UserName = @Value", "quinn"));
        }

        [Fact]
        public void AMemberMergesOneOfTheirOrdersIntoAnother()
        {
            CookieContainer rita = Member("rita");
            string page = m_Site.Send("/User/Shop/MergeOrder.aspx", rita).Body;
            Assert.Contains(">D012<", page);
            Assert.DoesNotContain("D002", page);
            string merged = PostOn(page, "/User/Shop/MergeOrder.aspx", rita, "MergeOrder1$DropSubordinateOrder=12", "MergeOrder1$DropMainOrder=11", "MergeOrder1$BtnMerge=合并订单").Body;
            Assert.Contains("订单D012已合并到订单D011", merged);
            Assert.Matches("ShowOrder\\.aspx\\?[^\"']*OrderID=11", merged);
            Assert.Equal(70, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderID = 11 AND UserName = @Value", "rita"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Orders WHERE OrderID = 12 AND UserName = @Value", "rita"));
        }

        [Fact]
        public void ThePackageCartWritesTheCountAndTotalOfTheCartInItsCookie()
        {
            var cookies = new CookieContainer();
            cookies.Add(new Cookie("Cart", "CartID=CART-1", "/", "127.0.0.1"));
            Assert.Equal("document.write('购物车：2 120.00');", m_Site.Send("/Shop/PackageShoppingCart.aspx", cookies).Body);
            Assert.Equal("document.write('2');document.write('');", m_Site.Send("/Shop/PackageShoppingCart.aspx?show=num", cookies).Body);
            Assert.Equal("document.write('购物车：0 0.00');", m_Site.Send("/Shop/PackageShoppingCart.aspx", new CookieContainer()).Body);
        }

        [Fact]
        public void AMemberChoosesANodeTheyMayAddToAddsAProductThereModifiesAndDeletesIt()
        {
            CookieContainer rita = Member("rita");
            Assert.Matches(@"^/User/Shop/Product\.aspx\?nodeId=2&modelId=2&Action=add", m_Site.PostForm("/User/Shop/NavProduct.aspx", rita, "BtnSelectNode", "下一步").Location);
            Assert.Contains("您没有在此栏目中发布信息的权限！", m_Site.PostForm("/User/Shop/NavProduct.aspx", Member("mike"), "BtnSelectNode", "下一步").Body);
            Assert.Contains("添加成功", m_Site.PostForm("/User/Shop/Product.aspx?nodeId=2&modelId=2&Action=add", rita, "TxtProductName", "会员的杯子", "TxtPrice", "12",
                "TxtStocks", "3", "BtnSave", "保存").Body);
            SiteFixture.Reply list = m_Site.Send("/User/Shop/ProductManage.aspx", rita);
            Assert.Contains("会员的杯子", list.Body);
            Assert.DoesNotContain("相机", list.Body);
            string modify = HttpUtility.HtmlDecode(Regex.Match(list.Body, "href=\"(Product\\.aspx\\?Action=Modify[^\"]*)\"").Groups[1].Value);
            Assert.Contains("修改成功", m_Site.PostForm("/User/Shop/" + modify, rita, "TxtProductName", "会员的茶杯", "BtnSave", "保存").Body);
            list = m_Site.Send("/User/Shop/ProductManage.aspx", rita);
            Assert.Contains("会员的茶杯", list.Body);
            string delete = Regex.Match(list.Body, @"__doPostBack\(&#39;(GdvProductList\$ctl\d+\$LtnDelete)").Groups[1].Value;
            // A member without the right who posts the page back is refused, and the product stays
            Assert.Contains("您没有商品管理的权限！", m_Site.PostForm(list, "/User/Shop/ProductManage.aspx", Member("tom"), "__EVENTTARGET", delete).Body);
            Assert.Contains("会员的茶杯", m_Site.Send("/User/Shop/ProductManage.aspx", rita).Body);
            Assert.Contains("删除成功！", m_Site.PostForm(list, "/User/Shop/ProductManage.aspx", rita, "__EVENTTARGET", delete).Body);
            Assert.DoesNotContain("会员的茶杯", m_Site.Send("/User/Shop/ProductManage.aspx", rita).Body);
        }

        [Fact]
        public void AMemberRechargesWithACardOfThisSite_AWrongPasswordIsRefused()
        {
            CookieContainer olga = Member("olga");
            Assert.Contains("操作失败！", Post("/User/Info/Recharge.aspx", olga, "TxtCardNum=C-002", "TxtPassword=nope", "BtnSave=充值").Body);
            Assert.Contains("充值成功！", Post("/User/Info/Recharge.aspx", olga, "TxtCardNum=C-002", "TxtPassword=pw2", "BtnSave=充值").Body);
            Assert.Equal(30, m_Site.Scalar("SELECT UserPoint FROM PE_Users WHERE UserName = @Value", "olga"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Card WHERE CardNum = 'C-002' AND UserName = @Value", "olga"));
        }

        [Fact]
        public void ABuyerWithoutAnAccountConfirmsARemittance()
        {
            string page = m_Site.Send("/Shop/AnonymousConfirmRemittance.aspx?OrderID=4", new CookieContainer()).Body;
            Assert.Contains(">D004<", page);
            Assert.Contains("汇款信息已提交，请等待管理员确认！", PostOn(page, "/Shop/AnonymousConfirmRemittance.aspx?OrderID=4", new CookieContainer(), "DpkRemittanceDate=2026-12-01",
                "TxtMoney=50.00", "DropBank=工行", "TxtRemark=已汇", "BtnConfirmRemittance=确认").Body);
            Assert.Equal(50, m_Site.Scalar("SELECT Money FROM PE_BankrollItem WHERE OrderID = 4 AND Bank = @Value", "工行"));
        }

        [Fact]
        public void AMemberModifiesTheirOrderAndTheDeliveryChargeIsWorkedOutAgain_AnotherMembersOrderIsNotFound()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains("订单修改成功！", Post("/User/Shop/OrderModify.aspx?OrderID=6", mike, "TxtAddress=北京海淀", "TxtZipCode=100080",
                "TxtEmail=mike@example.com", "DropDeliverType=1", "BtnOrderModify=保存修改").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Orders WHERE OrderID = 6 AND MoneyTotal = 99 AND Address = @Value", "北京海淀"));
            Assert.Contains("北京海淀", m_Site.Send("/User/Shop/ShowOrder.aspx?OrderID=6", mike).Body);
            // With the coupon of 10 taken off, saving again keeps it off: 90 + 9 - 10.
            m_Site.Execute("UPDATE PE_Orders SET CouponID = 1, MoneyTotal = 89 WHERE OrderID = 6");
            Post("/User/Shop/OrderModify.aspx?OrderID=6", mike, "TxtAddress=北京海淀", "TxtZipCode=100080", "TxtEmail=mike@example.com", "DropDeliverType=1", "BtnOrderModify=保存修改");
            Assert.Equal(89, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderID = @Value", "6"));
            Assert.Contains("找不到指定的订单！", m_Site.Send("/User/Shop/OrderModify.aspx?OrderID=6", Member("nina")).Body);
        }

        [Fact]
        public void ACouponTakesItsMoneyOffTheOrderOnce_AUsedCouponIsRefusedWithThePagesMessage()
        {
            CookieContainer mike = Member("mike");
            Assert.Contains("此优惠券已达可使用的次数", Post("/Shop/ShoppingSuccess.aspx?OrderID=7", mike, "TxtCouponNum=USED-1", "BtnCoupon=使用").Body);
            string page = Post("/Shop/ShoppingSuccess.aspx?OrderID=7", mike, "TxtCouponNum=MIKE-1", "BtnCoupon=使用").Body;
            Assert.Contains("已使用优惠券“满减券”，优惠10.00元", page);
            Assert.Contains("LblTotolMoney\">90.00<", page);
            Assert.Equal(1, m_Site.Scalar("SELECT UseTimes FROM PE_CouponItem WHERE CouponNum = @Value", "MIKE-1"));
        }

        [Fact]
        public void AMemberDownloadsABoughtDownloadItem_AnotherMemberCannot()
        {
            CookieContainer mike = Member("mike");
            string list = m_Site.Send("/User/Shop/DownList.aspx", mike).Body;
            Assert.Contains("href=\"DownloadUrl.aspx?id=3\"", list);
            Assert.Contains("安装说明", list);
            Assert.Equal("手册正文", m_Site.Send("/User/Shop/DownloadUrl.aspx?id=3", mike).Body);
            Assert.Contains("要下载的文件不存在！", m_Site.Send("/User/Shop/DownloadUrl.aspx?id=3", Member("nina")).Body);
        }

        [Fact]
        public void AMemberSeesTheCardsOfTheirOrdersAndPutsOneOnTheirBalance()
        {
            CookieContainer pete = Member("pete");
            string page = m_Site.Send("/User/Info/CardList.aspx", pete).Body;
            Assert.Contains("<td>C-001</td><td>pw1</td>", page);
            string redeem = Regex.Match(page, @"__doPostBack\(&#39;(EgvCardList\$ctl\d+\$lbtnSubmit)&#39;").Groups[1].Value;
            PostOn(page, "/User/Info/CardList.aspx", pete, "__EVENTTARGET=" + redeem);
            Assert.Equal(50, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "pete"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Card WHERE CardNum = 'C-001' AND UserName = @Value", "pete"));
            Assert.DoesNotContain("C-001", m_Site.Send("/User/Info/CardList.aspx", pete).Body);
        }

        [Fact]
        public void APlatformsSignInReturnIsCheckedAgainstTheKey_ACorrectlySignedOneRegistersTheMemberWhoseSuccessLinkOpens()
        {
            string fields = "email=a@example.com&notify_id=n1&real_name=alipayer&user_id=2088001";
            string query = "?" + fields.Replace("@", "%40") + "&sign_type=MD5&sign=";
            Assert.Contains("本站没有开通支付宝会员通行证！", m_Site.Send("/PayOnline/Alipay_UserShare.aspx" + query + "0", new CookieContainer()).Body);
            m_Site.Execute("UPDATE PE_PayPlatform SET MD5 = 'secretkey|2088000', IsDisabled = 0 WHERE PayPlatformID = 8");
            try
            {
                Assert.Contains("支付宝返回的签名验证失败！", m_Site.Send("/PayOnline/Alipay_UserShare.aspx" + query + "0", new CookieContainer()).Body);
                Assert.Contains("支付宝返回的签名验证失败！", m_Site.Send("/Shop/Alipay_UserShareToPayment.aspx" + query + "0", new CookieContainer()).Body);
                Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE AlipayUserID = @Value", "2088001"));
                string sign = string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(fields + "secretkey")).Select(b => b.ToString("x2")));
                var cookies = new CookieContainer();
                string success = m_Site.Send("/PayOnline/Alipay_UserShare.aspx" + query + sign, cookies).Body;
                Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE AlipayUserID = @Value", "2088001"));
                string link = HttpUtility.HtmlDecode(Regex.Match(success, "id=\"LnkReturnUrl\" href=\"([^\"]*)\"").Groups[1].Value);
                Assert.StartsWith("/PayOnline/Alipay_UserReturn.aspx?userName=2088001&", link);
                Assert.DoesNotContain("userPassword", link);
                string returned = m_Site.Send(link, cookies).Body;
                Assert.Matches("<span id=\"lblUserPassword\">[^<]{8}</span>", returned);
                Assert.Contains("<span id=\"lblUserName\">2088001</span>", returned);
                // An empty parameter sorted last is left out of the signed string: the member signs in again from the payment page.
                Assert.Contains("ShoppingCart", m_Site.Send("/Shop/Alipay_UserShareToPayment.aspx" + query.Replace("&sign_type", "&zip=&sign_type") + sign, new CookieContainer()).Location);
            }
            finally
            {
                m_Site.Execute("UPDATE PE_PayPlatform SET MD5 = NULL, IsDisabled = 1 WHERE PayPlatformID = 8");
            }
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

            /// <summary>With a Config folder of its own, where coupons are on.</summary>
            public Site() : base("MemberSignIn.aspx", SignIn, "Config", null, "manual.txt", "手册正文")
            {
                string config = System.IO.Path.Combine(Root, "Config", "ShopConfig.config");
                System.IO.File.WriteAllText(config, System.IO.File.ReadAllText(config).Replace("<EnableCoupon>false<", "<EnableCoupon>true<"));
                Execute("INSERT INTO PE_UserGroups (GroupID, GroupName, GroupSetting) VALUES (5, N'买家', @Value)",
                    new Serialize<UserPurviewInfo>().SerializeField(new UserPurviewInfo { AllCheckCode = (int)CheckCode.User_Shop_OrderList + "," + (int)CheckCode.权限点_前台_PC_会员达成汇款 + "," + (int)CheckCode._101001011 + "," + (int)CheckCode.User_Comment_IsRead + ",", MaxSaveInfos = 1 }));
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (21, 5, 'mike', 'pw', 0, 500)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, Email) VALUES (22, 5, 'nina', 'pw', 0, 0, 'nina@example.com')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (23, 5, 'olga', 'pw', 0, 60)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (5, 'D005', 'olga', '', 0, 90, 90, 0, 0, 0, 2, GETDATE(), GETDATE(), N'奥尔加', N'天津', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (1, 'D001', 'mike', '', 0, 120, 120, 0, 0, 0, 2, GETDATE(), GETDATE(), N'迈克', N'北京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal) VALUES (1, 1, 5, 'PE_U_Product', N'相机', N'台', '', 1, 60, 60, 2, 120)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (2, 'D002', 'nina', '', 0, 80, 80, 0, 1, 0, 2, GETDATE(), GETDATE(), N'妮娜', N'上海', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (13, 'D013', 'nina', '', 0, 70, 70, 0, 0, 0, 3, GETDATE(), GETDATE(), N'妮娜', N'上海', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, Email, OrderKind) VALUES (4, 'D004', '', '', 0, 50, 50, 0, 0, 0, 3, GETDATE(), GETDATE(), N'路人', N'广州', 'guest@example.com', 0)");
                Execute("INSERT INTO PE_DeliverType (TypeID, TypeName, ChargeType, IsDefault, IsDisabled, OrderID, ReleaseType, Charge_Min, Charge_Max, Charge_Percent) VALUES (1, N'快递', 2, 1, 0, 1, 0, 0, 0, 10)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, Charge_Deliver, MoneyReceipt, Status, DeliverStatus, PaymentType, DeliverType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (6, 'D006', 'mike', '', 0, 90, 90, 0, 0, 0, 0, 2, 1, GETDATE(), GETDATE(), N'迈克', N'北京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Weight, Price, TruePrice, Amount, SubTotal) VALUES (6, 6, 5, 'PE_U_Product', N'相机', N'台', '', 1, 1, 45, 45, 2, 90)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, Charge_Deliver, CouponID, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (7, 'D007', 'mike', '', 0, 100, 95, 5, 0, 0, 0, 0, 2, GETDATE(), GETDATE(), N'迈克', N'北京', 0)");
                Execute("INSERT INTO PE_Coupon (CouponName, Money, State, BeginDate, EndDate, UseBeginDate, UseEndDate, LimitNum, CouponCreateType, ProductLimitType, OrderTotalMoney) "
                    + "VALUES (@Value, 10, 1, '2024-01-01', '2099-01-01', '2024-01-01', '2099-01-01', 1, 2, 0, 0)", "满减券");
                Execute("INSERT INTO PE_CouponItem (CouponID, CouponNum, UserID, OrderID, UseTimes, CreateTime) VALUES (1, 'MIKE-1', 21, 0, 0, '2024-01-01')");
                Execute("INSERT INTO PE_CouponItem (CouponID, CouponNum, UserID, OrderID, UseTimes, CreateTime) VALUES (1, 'USED-1', 21, 0, 1, '2024-01-01')");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, EnableDownload, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (3, 'D003', 'mike', '', 0, 30, 30, 30, 1, 0, 2, 1, GETDATE(), GETDATE(), N'迈克', N'北京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal, BeginDate, ServiceTerm, ServiceTermUnit) VALUES (3, 3, 9, 'PE_U_Soft', N'软件', N'套', '', 4, 30, 30, 1, 30, GETDATE(), 0, 0)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, DownloadUrl, Remark) VALUES (9, 'PE_U_Soft', N'软件', 30, 'manual.txt', N'安装说明')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (24, 5, 'pete', 'pw', 0, 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (8, 'D008', 'pete', '', 0, 50, 50, 50, 1, 0, 2, GETDATE(), GETDATE(), N'皮特', N'北京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal) VALUES (8, 8, 10, 'PE_U_Card', N'充值卡', N'张', '', 8, 50, 50, 1, 50)");
                Execute("INSERT INTO PE_Card (CardType, ProductID, TableName, CardNum, Password, Money, ValidNum, ValidUnit, EndDate, OrderItemID) VALUES (0, 10, 'PE_U_Card', 'C-001', 'cHcx', 50, 50, 4, '2099-01-01', 8)");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, LinkType, Status) VALUES (30, 2, 2, 5, 'PE_U_Product', N'相机', 0, 99)");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, LinkType, Status) VALUES (31, 2, 2, 6, 'PE_U_Product', N'镜头', 0, 99)");
                Execute("INSERT INTO PE_Card (CardType, ProductID, TableName, CardNum, Password, Money, ValidNum, ValidUnit, EndDate, OrderItemID) VALUES (0, 10, 'PE_U_Card', 'C-002', 'cHcy', 30, 30, 0, '2099-01-01', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (9, 'D009', 'mike', '', 0, 0, 0, 0, 1, 0, 2, GETDATE(), GETDATE(), N'迈克', N'北京', 1)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal) VALUES (9, 9, 1, '', N'积分杯', N'个', '', 1, 0, 0, 1, 0)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price) VALUES (5, 'PE_U_Product', N'相机', 60)");
                Execute("INSERT INTO PE_Address (AddressID, UserName, ConsigneeName, HomePhone, Mobile, Country, Province, City, Area, Address, ZipCode, IsDefault) VALUES (7, 'mike', N'迈克', '010-66668888', '', N'中国', N'北京', N'北京', N'朝阳', N'建国路3号', '100020', 1)");
                Execute("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, NeedCredits, Stocks, InputTime) VALUES (1, N'积分杯', 'JF-1', 1, 200, 5, GETDATE())");
                Execute("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, NeedCredits, Stocks, InputTime) VALUES (2, N'赠品', 'ZP-1', 0, 0, 5, GETDATE())");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, UserExp, Balance) VALUES (25, 5, 'quinn', 'pw', 0, 500, 0)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, IsInheritGroupRole) VALUES (26, 5, 'rita', 'pw', 0, 0, 0)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance) VALUES (28, 1, 'tom', 'pw', 0, 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (11, 'D011', 'rita', '', 0, 40, 40, 0, 0, 0, 2, GETDATE(), GETDATE(), N'丽塔', N'南京', 0)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, MoneyReceipt, Status, DeliverStatus, PaymentType, BeginDate, InputTime, ContacterName, Address, OrderKind) VALUES (12, 'D012', 'rita', '', 0, 30, 30, 0, 0, 0, 2, GETDATE(), GETDATE(), N'丽塔', N'南京', 0)");
                Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName, Unit, Property, ProductCharacter, Price, TruePrice, Amount, SubTotal) VALUES (12, 12, 5, 'PE_U_Product', N'相机', N'台', '', 1, 30, 30, 1, 30)");
                Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (26, 0, 2, '_101005030')");
                Execute("INSERT INTO PE_ShoppingCarts (UserName, CartID, UpdateTime, Quantity, IsPresent, TableName, ProductID, Property) VALUES ('', 'CART-1', GETDATE(), 2, 0, 'PE_U_Product', 5, '')");
            }
        }
    }
}

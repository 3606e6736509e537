using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Shop pages of coupons, presents, delivery and the shop's settings on the site, signed in as the
    /// administrator; the present 旧杯 (ID 1) is in the present project 满百送杯, the trademark 月牌 (ID 1) is of type 2;
    /// the member bob (ID 5, password secret) holds the code BOB-0001 of the coupon rule 会员券 (10 yuan, two uses),
    /// another member EVE-0001; bob's order 1 comes to 100 yuan.
    /// </summary>
    public class ShopSettingsPagesTests : IClassFixture<ShopSettingsPagesTests.Site>
    {
        readonly Site m_Site;

        public ShopSettingsPagesTests(Site site)
        {
            m_Site = site;
        }

        CookieContainer Admin()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            return cookies;
        }

        /// <summary>Posts the given answer's form back: its hidden fields, those named in fields (name, value in turn) replaced.</summary>
        SiteFixture.Reply PostOn(SiteFixture.Reply page, string path, CookieContainer cookies, params string[] fields)
        {
            var names = fields.Where((f, i) => i % 2 == 0).ToArray();
            var form = Regex.Matches(page.Body, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Where(m => !names.Contains(m.Groups[1].Value))
                .Select(m => HttpUtility.UrlEncode(m.Groups[1].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(names.Select((n, i) => HttpUtility.UrlEncode(n) + "=" + HttpUtility.UrlEncode(fields[2 * i + 1])));
            return m_Site.Send(path, cookies, string.Join("&", form));
        }

        SiteFixture.Reply Post(string path, CookieContainer cookies, params string[] fields)
        {
            return PostOn(m_Site.Send(path, cookies), path, cookies, fields);
        }

        /// <summary>The value of the page's input of that name.</summary>
        static string Value(string page, string name)
        {
            Match input = Regex.Matches(page, "<input [^>]*>").Cast<Match>().Single(m => m.Value.Contains("name=\"" + name + "\""));
            return Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        static string Text(SiteFixture.Reply reply)
        {
            return Regex.Replace(reply.Body, "<[^>]+>", " ");
        }

        [Fact]
        public void ACouponRuleIssuingAllCodesAtOnceListsThem_AndOneWithoutANameIsRefused()
        {
            CookieContainer cookies = Admin();
            const string path = "/Admin/Shop/Coupon.aspx?Action=Add";
            SiteFixture.Reply typed = Post(path, cookies, "__EVENTTARGET", "RadlCouponCreateType$4", "RadlCouponCreateType", "4");
            Assert.Contains("生成数量", typed.Body);
            Assert.Contains("共生成3张优惠券", PostOn(typed, path, cookies, "RadlCouponCreateType", "4", "TxtCouponName", "开业券", "TxtCouponNumPattern", "KY-####",
                "TxtMoney", "20", "RadlState", "1", "DpkBeginDate", "2024-01-01", "DpkEndDate", "2099-01-01", "DpkUseBeginDate", "2024-01-01", "DpkUseEndDate", "2099-01-01",
                "TxtCouponNum", "3", "TxtLimitNum", "1", "RadlProductLimit", "0", "TxtOrderTotalMoney", "0", "BtnSave", "保存").Body);
            Assert.Equal(3, Regex.Matches(m_Site.Send("/Admin/Shop/CouponList.aspx", cookies).Body, "<td>KY-\\d{4}</td>").Count);

            Assert.Contains("优惠券名称不能为空！", Post(path, cookies, "TxtCouponName", "", "TxtCouponNumPattern", "KY-####", "TxtMoney", "20", "RadlState", "1",
                "RadlCouponCreateType", "0", "TxtLimitNum", "1", "RadlProductLimit", "0", "TxtOrderTotalMoney", "0", "BtnSave", "保存").Body);
        }

        [Fact]
        public void ACouponRuleIsDisabledThenDeletedFromItsList()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_Coupon (CouponName, Money, State, BeginDate, EndDate, UseBeginDate, UseEndDate, LimitNum, CouponCreateType, ProductLimitType) "
                + "VALUES (@Value, 5, 1, '2024-01-01', '2099-01-01', '2024-01-01', '2099-01-01', 1, 0, 0)", "周末券");
            const string path = "/Admin/Shop/CouponManage.aspx";
            SiteFixture.Reply list = m_Site.Send(path, cookies);
            string row = Regex.Split(list.Body, "<tr").Single(r => r.Contains("周末券"));
            string state = Regex.Match(row, "__doPostBack\\(&#39;([^&]*LbtnState)&#39;").Groups[1].Value;
            list = PostOn(list, path, cookies, "__EVENTTARGET", state);
            Assert.Contains("<td>禁用</td>", Regex.Split(list.Body, "<tr").Single(r => r.Contains("周末券")));

            string box = Regex.Match(Regex.Split(list.Body, "<tr").Single(r => r.Contains("周末券")), "name=\"([^\"]*CheckBoxButton)\"").Groups[1].Value;
            Assert.Contains("删除优惠券成功", PostOn(list, path, cookies, box, "on", "BtnDelete", "删除").Body);
            Assert.DoesNotContain("周末券", m_Site.Send(path, cookies).Body);
        }

        [Fact]
        public void AMemberSeesOnlyTheirOwnCoupons()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "bob", "secret");
            string list = m_Site.Send("/User/Shop/CouponList.aspx", cookies).Body;
            Assert.Contains("<td>BOB-0001</td>", list);
            Assert.DoesNotContain("EVE-0001", list);
        }

        [Fact]
        public void AMemberTakesTheirCouponOffAnOrderOnce_AndNotAnotherMembersCode()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "bob", "secret");
            const string path = "/Shop/UserCoupon.aspx?OrderID=1";
            Assert.Contains("没有此优惠券", m_Site.PostForm(path, cookies, "TxtCouponNum", "EVE-0001", "BtnCoupon", "使用").Body);
            Assert.Contains("成功使用优惠卷，金额为：10.00", m_Site.PostForm(path, cookies, "TxtCouponNum", "BOB-0001", "BtnCoupon", "使用").Body);
            Assert.Contains("此订单已使用过优惠券", m_Site.PostForm(path, cookies, "TxtCouponNum", "BOB-0001", "BtnCoupon", "使用").Body);
            string used = Regex.Split(m_Site.Send("/Admin/Shop/CouponList.aspx", Admin()).Body, "<tr").Single(r => r.Contains("BOB-0001"));
            Assert.Contains("<td>1/2</td>", used);
        }

        [Fact]
        public void APresentIsAddedOnceByItsNumber_AndOneInAPresentProjectIsNotDeleted()
        {
            CookieContainer cookies = Admin();
            const string path = "/Admin/Shop/Present.aspx?Action=Add&Type=0";
            string[] present = { "TxtProductName", "小熊", "ProductNumPick$TxtProductNum", "XZ-01", "TxtPrice_Market", "20", "TxtPrice", "12.5", "ProductUnit1$TxtUnit", "个",
                "TxtStocks", "8", "RadlStocksProject", "0", "TxtAlarmNum", "0", "TxtWeight", "0", "TxtServiceTerm", "0", "BtnSave", "保存" };
            Assert.Contains("促销商品添加成功！", Post(path, cookies, present).Body);
            Assert.Contains("已存在相同促销商品编号", Post(path, cookies, present).Body);
            string list = Text(m_Site.Send("/Admin/Shop/PresentManager.aspx", cookies));
            Assert.Contains("小熊", list);
            Assert.Contains("现价：12.50", list);

            SiteFixture.Reply manage = m_Site.Send("/Admin/Shop/PresentManager.aspx", cookies);
            string delete = Regex.Match(Regex.Split(manage.Body, "<tr").Single(r => r.Contains("旧杯")), "__doPostBack\\(&#39;([^&]*LbtnDelete)&#39;").Groups[1].Value;
            Assert.Contains("它已存在于促销方案中", PostOn(manage, "/Admin/Shop/PresentManager.aspx", cookies, "__EVENTTARGET", delete).Body);
            Assert.Contains("旧杯", m_Site.Send("/Admin/Shop/PresentManager.aspx", cookies).Body);
        }

        [Fact]
        public void APresentProjectWhoseMoneyRangeOverlapsAnotherIsRefused_AndOneExchangingAPresentListsIt()
        {
            CookieContainer cookies = Admin();
            const string path = "/Admin/Shop/PresentProject.aspx?Action=Add";
            Assert.Contains("已经存在此价格区间的促销方案", m_Site.PostForm(path, cookies, "TxtProjectName", "满五百赠分", "TxtMinMoney", "500", "TxtMaxMoney", "2000",
                "ChkPresentContent1", null, "ChkPresentContent3", "on", "TxtPresentExp", "10", "BtnSubmit", "保存").Body);
            Assert.Equal("/Admin/Shop/PresentProjectManage.aspx", m_Site.PostForm(path, cookies, "TxtProjectName", "满千换购", "TxtMinMoney", "1000", "TxtMaxMoney", "2000",
                "HdnPresent", "1", "BtnSubmit", "保存").Location);
            Assert.Contains("满千换购", m_Site.Send("/Admin/Shop/PresentProjectManage.aspx", cookies).Body);
            Assert.Contains("<option value=\"1\">旧杯</option>", m_Site.Send("/Admin/Shop/PresentProject.aspx?Action=Modify&ProjectId=2", cookies).Body);
        }

        [Fact]
        public void AnEnabledPresentProjectStaysEnabledWhenModified()
        {
            CookieContainer cookies = Admin();
            Assert.Equal("/Admin/Shop/PresentProjectManage.aspx", m_Site.PostForm("/Admin/Shop/PresentProject.aspx?Action=Modify&ProjectId=1", cookies, "TxtProjectName", "满百送杯",
                "HdnPresent", "1", "BtnSubmit", "保存").Location);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_PresentProject WHERE ProjectName = @Value AND Disabled = 0", "满百送杯"));
        }

        [Fact]
        public void TheShopSettingsAreSavedIntoItsConfigAndReadBack_AndAnEmptyProductLimitIsRefused()
        {
            CookieContainer cookies = Admin();
            const string path = "/Admin/Shop/ShopConfig.aspx";
            Assert.Contains("商店参数配置成功", m_Site.PostForm(path, cookies, "RadlEnableCoupon", "true", "TxtPrefixOrderFormNum", "SO", "EnablePartPay", "RadlEnablePartPay1",
                "txtAge", "3", "TaxRateTypeSet$RadlTaxRateType", "5", "Region1$DropProvince", "北京市", "BtnSubmit", "保存设置").Body);
            Assert.Contains("<PrefixOrderFormNum>SO</PrefixOrderFormNum>", File.ReadAllText(Path.Combine(m_Site.Folder, "Config", "ShopConfig.config")));
            string page = m_Site.Send(path, cookies).Body;
            Assert.Matches("value=\"true\" checked=\"checked\"[^>]*/><label for=\"RadlEnableCoupon_0\"", page);
            Assert.Equal("SO", Value(page, "TxtPrefixOrderFormNum"));
            Assert.Contains("value=\"RadlEnablePartPay1\" checked=\"checked\"", page);
            Assert.Equal("3", Value(page, "txtAge"));
            Assert.Contains("<option selected=\"selected\" value=\"北京市\">", page);

            Assert.Contains("商品数上限不能为空！", m_Site.PostForm(path, cookies, "txtOrderProductNumber", "", "BtnSubmit", "保存设置").Body);
        }

        [Fact]
        public void TheShopTemplatesAreSavedAndReadBack()
        {
            CookieContainer cookies = Admin();
            const string path = "/Admin/Shop/TemplateConfig.aspx";
            Assert.Contains("商店模板配置成功", m_Site.PostForm(path, cookies, "TxtEmailOfDeliver", "订单{$OrderFormNum}已发货", "fcEditorFillProduct", "<p>补货{$ProductName}</p>",
                "BtnSubmit", "保存设置").Body);
            string page = m_Site.Send(path, cookies).Body;
            Assert.Matches("name=\"TxtEmailOfDeliver\"[^>]*>\\s*订单\\{\\$OrderFormNum}已发货</textarea>", page);
            Assert.Contains("&lt;p&gt;补货{$ProductName}&lt;/p&gt;", page);
        }

        [Fact]
        public void ADeliveryTypeByWeightKeepsItsAreaCharges_TakesProvinceCharges_AndRefusesAWrongNumber()
        {
            CookieContainer cookies = Admin();
            const string add = "/Admin/Shop/DeliverTypeUI.aspx?Action=Add";
            SiteFixture.Reply byWeight = Post(add, cookies, "__EVENTTARGET", "RadlChargeType$1", "RadlChargeType", "1");
            Assert.Contains("添加送货方式失败", PostOn(byWeight, add, cookies, "RadlChargeType", "1", "TxtTypeName", "快递", "TxtCharge_Min1", "八元", "BtnSave", "保存").Body);
            Assert.Equal("/Admin/Shop/DeliverTypeManage.aspx", PostOn(byWeight, add, cookies, "RadlChargeType", "1", "TxtTypeName", "快递", "TxtCharge_Min1", "8",
                "TxtWeight_Min1", "1", "TxtCharge_Min3", "12", "HdnArrArea", "上海市", "BtnSave", "保存").Location);

            const string charge = "/Admin/Shop/DeliverCharge.aspx?DeliverTypeId=1&Action=Add";
            string[] fields = { "TxtChargeMin", "6", "TxtWeightMin", "1", "TxtWeightPerUnit", "1", "TxtChargePerUnit", "1.5", "TxtChargeMax", "20", "BtnSave", "保存" };
            Assert.Contains("请指定省份！", Post(charge, cookies, fields).Body);
            Assert.Contains("__doPostBack('DeliverCharge_PostBack'", Post(charge, cookies, fields.Concat(new[] { "LstArrArea", "北京市" }).ToArray()).Body);

            string modify = m_Site.Send("/Admin/Shop/DeliverTypeUI.aspx?Action=Modify&TypeId=1", cookies).Body;
            Assert.Equal(new[] { "8.00", "12.00", "上海市" }, new[] { Value(modify, "TxtCharge_Min1"), Value(modify, "TxtCharge_Min3"), Value(modify, "TxtarrArea") });
            Assert.Contains("<td>北京市</td><td>6.00</td>", modify);
            Assert.DoesNotContain("北京市", Regex.Match(modify, "id=\"LblChargeMsg2\">([^<]*)<").Groups[1].Value);
        }

        [Fact]
        public void AProducerIsAddedOnce_AndATrademarkModifiedKeepsItsType()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("添加厂商成功！", m_Site.PostForm("/Admin/Shop/ProducerAdd.aspx", cookies, "TxtProducerName", "丙厂", "BtnSubmit", "保存").Body);
            Assert.Contains("数据库中已经存在此厂商！", m_Site.PostForm("/Admin/Shop/ProducerAdd.aspx", cookies, "TxtProducerName", "丙厂", "BtnSubmit", "保存").Body);

            const string path = "/Admin/Shop/TrademarkModify.aspx?TrademarkId=1";
            Assert.Contains("修改品牌成功！", m_Site.PostForm(path, cookies, "TxtTrademarkName", "新月牌", "BtnSubmit", "保存").Body);
            string page = m_Site.Send(path, cookies).Body;
            Assert.Contains("value=\"新月牌\"", page);
            Assert.Contains("value=\"2\" checked=\"checked\"", page);
        }

        public sealed class Site : SiteFixture
        {
            /// <summary>With a Config folder of its own, which the settings pages write.</summary>
            public Site() : base("Config", null)
            {
                Execute("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, Price, Price_Market, Stocks, InputTime) VALUES (1, @Value, 'JB-01', 0, 5, 8, 3, '2024-01-01')", "旧杯");
                Execute("INSERT INTO PE_PresentProject (ProjectName, BeginDate, EndDate, MinMoney, MaxMoney, PresentContent, PresentID, Disabled) "
                    + "VALUES (@Value, '2024-01-01', '2099-01-01', 100, 1000, '1', '1', 0)", "满百送杯");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, Email, Status) VALUES (5, 1, @Value, '5ebe2294ecd0e0f08eab7690d2a6ee69', 'bob@example.com', 0)", "bob");
                Execute("INSERT INTO PE_Coupon (CouponName, Money, State, BeginDate, EndDate, UseBeginDate, UseEndDate, LimitNum, CouponCreateType, ProductLimitType) "
                    + "VALUES (@Value, 10, 1, '2024-01-01', '2099-01-01', '2024-01-01', '2099-01-01', 2, 2, 0)", "会员券");
                Execute("INSERT INTO PE_CouponItem (CouponID, CouponNum, UserID, OrderID, UseTimes, CreateTime) VALUES (1, 'BOB-0001', 5, 0, 0, '2024-01-01')");
                Execute("INSERT INTO PE_CouponItem (CouponID, CouponNum, UserID, OrderID, UseTimes, CreateTime) VALUES (1, 'EVE-0001', 6, 0, 0, '2024-01-01')");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyGoods, Charge_Deliver, CouponID, Status, BeginDate, InputTime) "
                    + "VALUES (1, 'DD1', @Value, 100, 90, 10, 0, 0, '2024-01-01', '2024-01-01')", "bob");
                Execute("INSERT INTO PE_Trademark (TrademarkType, ProducerID, TrademarkName, Passed, OnTop, IsElite, Hits) VALUES (2, 0, @Value, 0, 0, 0, 0)", "月牌");
            }

            public string Folder
            {
                get { return Root; }
            }
        }
    }
}

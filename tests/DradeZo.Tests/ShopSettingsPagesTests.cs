using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Shop pages of coupons, presents, delivery and the shop's settings on the site, signed in as the
    /// administrator; the present 旧杯 (ID 1) is in the present project 满百送杯.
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

        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, Price, Price_Market, Stocks, InputTime) VALUES (1, @Value, 'JB-01', 0, 5, 8, 3, '2024-01-01')", "旧杯");
                Execute("INSERT INTO PE_PresentProject (ProjectName, BeginDate, EndDate, MinMoney, MaxMoney, PresentContent, PresentID, Disabled) "
                    + "VALUES (@Value, '2024-01-01', '2099-01-01', 100, 1000, '1', '1', 0)", "满百送杯");
            }
        }
    }
}

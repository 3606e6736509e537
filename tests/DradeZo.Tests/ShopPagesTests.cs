using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Shop catalogue pages on the site, signed in as the administrator; producer 1 甲厂 (not yet approved).
    /// </summary>
    public class ShopPagesTests : IClassFixture<ShopPagesTests.Site>
    {
        readonly Site m_Site;

        public ShopPagesTests(Site site)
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
        public void AProducerIsModifiedAndAnEmptyNameIsRefused()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("修改厂商成功", Post("/Admin/Shop/ProducerModify.aspx?ProducerId=1", cookies, "TxtProducerName=乙厂", "TxtProducerShortName=乙",
                "RadlProducerType=1", "BtnSubmit=保存").Body);
            Assert.Contains(">乙厂</a>", m_Site.Send("/Admin/Shop/ProducerManage.aspx?ProducerType=1", cookies).Body);
            Assert.DoesNotContain(">乙厂</a>", m_Site.Send("/Admin/Shop/ProducerManage.aspx?ProducerType=2", cookies).Body);

            Assert.Contains("厂商名称不能为空！", Post("/Admin/Shop/ProducerModify.aspx?ProducerId=1", cookies, "TxtProducerName=", "BtnSubmit=保存").Body);
        }

        [Fact]
        public void ATrademarkIsAddedOnceUnderItsProducer()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("添加品牌成功！", Post("/Admin/Shop/TrademarkAdd.aspx", cookies, "TxtTrademarkName=星牌", "DropProducerId=1", "RadlTrademarkType=0",
                "BtnSubmit=保存").Body);
            Assert.Contains("<td>星牌</td>", m_Site.Send("/Admin/Shop/TrademarkManage.aspx", cookies).Body);
            Assert.Contains("数据库中已经存在此品牌！", Post("/Admin/Shop/TrademarkAdd.aspx", cookies, "TxtTrademarkName=星牌", "DropProducerId=1",
                "RadlTrademarkType=0", "BtnSubmit=保存").Body);
        }

        [Fact]
        public void OnlyOnePaymentTypeIsTheDefault()
        {
            CookieContainer cookies = Admin();
            Assert.Equal("/Admin/Shop/PaymentTypeManage.aspx", Post("/Admin/Shop/PaymentTypeUI.aspx?Action=Add", cookies, "TxtTypeName=货到付款", "TxtDiscount=100",
                "DropCategory=0", "ChkIsDefault=on", "BtnSave=保存").Location);
            Assert.Equal("/Admin/Shop/PaymentTypeManage.aspx", Post("/Admin/Shop/PaymentTypeUI.aspx?Action=Add", cookies, "TxtTypeName=银行汇款", "TxtDiscount=95",
                "DropCategory=0", "ChkIsDefault=on", "BtnSave=保存").Location);
            string list = m_Site.Send("/Admin/Shop/PaymentTypeManage.aspx", cookies).Body;
            string[] rows = Regex.Split(list, "<tr");
            Assert.Contains("checked=\"checked\"", rows.Single(r => r.Contains("银行汇款")));
            Assert.DoesNotContain("checked=\"checked\"", rows.Single(r => r.Contains("货到付款")));
        }

        [Fact]
        public void APaymentTypeModifiedKeepsItsOrderAndItsDisabledState()
        {
            m_Site.Execute("INSERT INTO PE_PaymentType (TypeID, TypeName, Discount, OrderID, IsDefault, IsDisabled, Category) VALUES (9, @Value, 100, 7, 0, 1, 0)", "邮局汇款");
            Assert.Equal("/Admin/Shop/PaymentTypeManage.aspx", Post("/Admin/Shop/PaymentTypeUI.aspx?Action=Modify&TypeId=9", Admin(), "TxtTypeName=邮局汇款单", "TxtDiscount=100",
                "DropCategory=0", "BtnSave=保存").Location);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_PaymentType WHERE TypeID = 9 AND TypeName = @Value AND OrderID = 7 AND IsDisabled = 1", "邮局汇款单"));
        }

        [Fact]
        public void ADeliveryTypeWithOnlyProvinceChargesTurnedToChargeByWeightGetsItsAreaCharges()
        {
            CookieContainer cookies = Admin();
            m_Site.Execute("INSERT INTO PE_DeliverType (TypeID, TypeName, ChargeType, IsDefault, IsDisabled, OrderID, ReleaseType) VALUES (1, @Value, 0, 0, 0, 1, 0)", "快递");
            m_Site.Execute("INSERT INTO PE_DeliverCharge (DeliverTypeID, AreaType, arrArea, Charge_Min, Weight_Min, ChargePerUnit, WeightPerUnit, Charge_Max) VALUES (1, 4, @Value, 6, 1, 1.5, 1, 20)", "北京市");
            const string path = "/Admin/Shop/DeliverTypeUI.aspx?Action=Modify&TypeId=1";
            SiteFixture.Reply byWeight = m_Site.PostForm(path, cookies, "__EVENTTARGET", "RadlChargeType$1", "RadlChargeType", "1");
            Assert.Equal("/Admin/Shop/DeliverTypeManage.aspx", m_Site.PostForm(byWeight, path, cookies, "TxtCharge_Min1", "8", "TxtWeight_Min1", "1", "BtnSave", "保存").Location);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_DeliverCharge WHERE DeliverTypeID = 1 AND AreaType = 1 AND Charge_Min = @Value", "8"));
        }

        [Fact]
        public void APackageWhoseWeightRangeOverlapsAnotherIsRefused()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("添加成功！", Post("/Admin/Shop/PackageUI.aspx?Action=Add", cookies, "TxtPackageName=小箱", "TxtPackageWeight=0.2",
                "TxtGoodsWeightMin=0", "TxtGoodsWeightMax=5", "BtnSave=保存").Body);
            Assert.Contains("内含物重量区间和已存在的包装类型内含物重量区间重叠", Post("/Admin/Shop/PackageUI.aspx?Action=Add", cookies, "TxtPackageName=中箱",
                "TxtPackageWeight=0.5", "TxtGoodsWeightMin=4", "TxtGoodsWeightMax=10", "BtnSave=保存").Body);
            Assert.Contains("已存在相同名字的包装类型", Post("/Admin/Shop/PackageUI.aspx?Action=Add", cookies, "TxtPackageName=小箱",
                "TxtPackageWeight=0.5", "TxtGoodsWeightMin=6", "TxtGoodsWeightMax=10", "BtnSave=保存").Body);
            Assert.Contains("<td>小箱</td>", m_Site.Send("/Admin/Shop/PackageManage.aspx", cookies).Body);
        }

        [Fact]
        public void ACourierIsAddedThenModified()
        {
            CookieContainer cookies = Admin();
            Assert.Contains("添加快递公司成功", Post("/Admin/Shop/Couriers.aspx?Action=Add", cookies, "TxtShortName=顺达", "TxtFullName=顺达快递", "BtnSave=保存").Body);
            Assert.Contains("修改快递公司成功", Post("/Admin/Shop/Couriers.aspx?Action=Modify&CourierId=1", cookies, "TxtShortName=顺达", "TxtFullName=顺达速运",
                "BtnSave=保存").Body);
            Assert.Contains("<td>顺达速运</td>", m_Site.Send("/Admin/Shop/CourierManage.aspx", cookies).Body);
        }

        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Producer (ProducerID, ProducerName, ProducerType, Passed, OnTop, IsElite, Hits) VALUES (1, N'甲厂', 0, 0, 0, 0, 0)");
            }
        }
    }
}

using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Shop order side on the site, signed in as the administrator. Products 相机 (5) and 镜头 (6) of node 数码;
    /// bob's order D001 (2 相机, 1 镜头: 250), carol's void order D002 (1 相机), carol's D003 of May 2020 (3 镜头: 150),
    /// dave's unconfirmed orders D004 (1 相机: 100) and D005 (1 镜头: 50) and his paid D006 (1 相机).
    /// </summary>
    public class OrdersPagesTests : IClassFixture<OrdersPagesTests.Site>
    {
        readonly Site m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        public OrdersPagesTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        static string Row(string page, string first)
        {
            Match row = Regex.Match(page, "<tr[^>]*>\\s*<td>" + first + "</td>.*?</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, first + " not listed");
            return Regex.Replace(row.Value, "\\s+", "");
        }

        [Fact]
        public void TheSalesRankingsSumTheOrdersThatAreNotVoid()
        {
            string products = m_Site.Send("/Admin/Shop/ProductOrderNumber.aspx", m_Admin).Body;
            Assert.Contains("<td>相机</td><td>4</td><td>3</td><td>400.00</td>", Row(products, "相机"));
            Assert.Contains("<td>镜头</td><td>5</td><td>3</td><td>250.00</td>", Row(products, "镜头"));
            Assert.True(products.IndexOf("<td>镜头</td>") < products.IndexOf("<td>相机</td>"), "the larger amount comes first");

            Assert.Contains("<td>bob</td><td>1</td><td>250.00</td>", Row(m_Site.Send("/Admin/Shop/MemberExpenditure.aspx", m_Admin).Body, "bob"));
            Assert.Contains("<td>数码</td><td>9</td><td>650.00</td>", Row(m_Site.Send("/Admin/Shop/CategorySaleroom.aspx", m_Admin).Body, "数码"));
            Assert.Contains("<td>相机</td><td>10</td><td>3</td>", Row(m_Site.Send("/Admin/Shop/CompareHitsOrderNumber.aspx", m_Admin).Body, "相机"));
        }

        [Fact]
        public void AMonthsRankingCountsOnlyThatMonth()
        {
            string may = m_Site.Send("/Admin/Shop/ProductOrderNumber.aspx?Year=2020&Month=5", m_Admin).Body;
            Assert.Contains("<td>镜头</td><td>3</td><td>1</td><td>150.00</td>", Row(may, "镜头"));
            Assert.Contains("<td>相机</td><td>0</td><td>0</td>", Row(may, "相机"));
            Assert.Contains("<td>carol</td><td>1</td><td>150.00</td>", Row(m_Site.Send("/Admin/Shop/MemberOrders.aspx?Year=2020&Month=5", m_Admin).Body, "carol"));
            Assert.DoesNotContain("<td>bob</td>", m_Site.Send("/Admin/Shop/MemberOrders.aspx?Year=2020&Month=5", m_Admin).Body);
        }

        [Fact]
        public void AnOrderIsMergedOnlyIntoAnUnpaidOrderOfTheSameMember()
        {
            string page = m_Site.Send("/Admin/Shop/MergeOrder.aspx?OrderID=5", m_Admin).Body;
            Assert.Contains(">D004</option>", page);
            Assert.DoesNotContain(">D006</option>", page);
            Assert.DoesNotContain(">D003</option>", page);

            SiteFixture.Reply merged = m_Site.PostBack(new SiteFixture.Reply { Body = page }, "/Admin/Shop/MergeOrder.aspx?OrderID=5", m_Admin,
                "MergeOrder1$DropMainOrder", "4", "MergeOrder1$BtnMerge", "合并订单");
            Assert.Contains("订单D005已合并到订单D004", merged.Body);
            Assert.Equal(150, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderNum = @Value", "D004"));
            Assert.Equal(2, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderItem WHERE OrderID = @Value", "4"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Orders WHERE OrderNum = @Value", "D005"));
        }

        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Nodes (NodeID, NodeName) VALUES (7, N'数码')");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, Hits, Status) VALUES (30, 7, 2, 5, 'PE_U_Product', N'相机', 10, 99)");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, Hits, Status) VALUES (31, 7, 2, 6, 'PE_U_Product', N'镜头', 50, 99)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price) VALUES (5, 'PE_U_Product', N'相机', 100)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price) VALUES (6, 'PE_U_Product', N'镜头', 50)");
                string[] orders = { "1, 'D001', 'bob', 250, 0, 1, GETDATE()", "2, 'D002', 'carol', 100, 0, 3, GETDATE()", "3, 'D003', 'carol', 150, 150, 1, '2020-05-10'",
                    "4, 'D004', 'dave', 100, 0, 0, GETDATE()", "5, 'D005', 'dave', 50, 0, 0, GETDATE()", "6, 'D006', 'dave', 100, 100, 0, GETDATE()" };
                foreach (string order in orders)
                {
                    Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, InputTime, MoneyGoods, DeliverStatus, OrderKind) VALUES ("
                        + order + ", 0, 0, 0)");
                }
                Execute("UPDATE PE_Orders SET MoneyGoods = MoneyTotal, BeginDate = InputTime");
                string[] items = { "1, 1, 5, N'相机', 2, 200", "2, 1, 6, N'镜头', 1, 50", "3, 2, 5, N'相机', 1, 100", "4, 3, 6, N'镜头', 3, 150",
                    "5, 4, 5, N'相机', 1, 100", "6, 5, 6, N'镜头', 1, 50", "7, 6, 5, N'相机', 1, 100" };
                foreach (string item in items)
                {
                    Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, ProductName, Amount, SubTotal, TableName, Price, TruePrice) VALUES (" + item
                        + ", 'PE_U_Product', 0, 0)");
                }
                Execute("UPDATE PE_OrderItem SET BeginDate = GETDATE()");
            }
        }
    }
}

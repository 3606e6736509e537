using System.Net;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The Admin/Shop order side on the site, signed in as the administrator. Products 相机 (5) and 镜头 (6) of node 数码;
    /// client 乙公司 (2) with its member erin and an order D007 of no member or functionary and its VAT invoice FP-7 (bob's D001 has FP-1, a delivery KD-1 of 2 相机 and a return KD-2 of one); bob's order D001 (2 相机, 1 镜头: 250), carol's void order D002 (1 相机), carol's D003 of May 2020 (3 镜头: 150),
    /// dave's unconfirmed orders D004 (1 相机: 100) and D005 (1 镜头: 50) and his paid D006 (1 相机); bob's feedback 1 on D001.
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
        public void ThePeriodsTotalsAndSaleListCountOnlyItsOrders()
        {
            string totals = m_Site.PostForm("/Admin/Shop/TotalSale.aspx", m_Admin, "DpkBeginDate", "2020-05-01", "DpkEndDate", "2020-05-31", "BtnSearch", "统计").Body;
            Assert.Contains("LblTotalMoney\">150.00<", totals);
            Assert.Contains("LblTotalOrder\">1<", totals);

            string list = m_Site.Send("/Admin/Shop/SaleList.aspx?SearchType=11&KeyWord=" + WebUtility.UrlEncode("||2020-05-01|2020-05-31||||"), m_Admin).Body;
            Assert.Contains("<td>D003</td>", list);
            Assert.DoesNotContain("<td>D001</td>", list);
            Assert.Contains(">150.00</td>", list);
        }

        [Fact]
        public void TheSaleCountSumsEachProduct_TheUndeliveredViewListsOnlyWhatIsNotSent()
        {
            string all = m_Site.Send("/Admin/Shop/SaleCount.aspx?InfoType=All&SearchType=0", m_Admin).Body;
            Assert.Contains("<td>相机</td><td>&nbsp;</td><td>4</td><td>400.00</td><td>0</td></tr>", Row(all, "相机"));
            Assert.Contains("<td>镜头</td><td>&nbsp;</td><td>5</td><td>250.00</td><td>3</td></tr>", Row(all, "镜头"));
            Assert.Contains("<td>镜头</td><td>&nbsp;</td><td>5</td><td>2</td></tr>", Row(m_Site.Send("/Admin/Shop/SaleCount.aspx?InfoType=NoDeliver&SearchType=AllNoDeliver", m_Admin).Body, "镜头"));

            const string may = "&SearchType=InputTime&KeyWord=2020-05-10";
            Assert.Contains("<td>镜头</td><td>&nbsp;</td><td>3</td><td>150.00</td><td>3</td></tr>", Row(m_Site.Send("/Admin/Shop/SaleCount.aspx?InfoType=All" + may, m_Admin).Body, "镜头"));
            string undelivered = m_Site.Send("/Admin/Shop/SaleCount.aspx?InfoType=NoDeliver" + may, m_Admin).Body;
            Assert.Contains("所有购买时间是“2020-05-10”的未发货统计", undelivered);
            Assert.DoesNotContain("<td>镜头</td>", undelivered);
        }

        [Fact]
        public void AMembersShoppingListHoldsTheirItemsOfTheMonth()
        {
            string may = m_Site.Send("/Admin/Shop/MemberOrderliness.aspx?UserName=carol&Year=2020&Month=5", m_Admin).Body;
            Assert.Contains("carol 2020年5月购物清单", may);
            Assert.Contains("<td>镜头</td><td>&nbsp;</td><td>3</td><td>0.00</td><td>150.00</td>", Row(may, "D003"));
            Assert.DoesNotContain("D002", may);
            string bob = m_Site.Send("/Admin/Shop/MemberOrderliness.aspx?UserName=bob", m_Admin).Body;
            Assert.Equal(2, Regex.Matches(bob, "<td>D001</td>").Count);
            Assert.DoesNotContain("D003", bob);
        }

        [Fact]
        public void TheSalespeopleAreTheAdministratorsWithTheSalesRight_TheirRankingSumsTheOrdersTheyFollow()
        {
            string select = m_Site.Send("/Admin/Shop/SalesSelect.aspx", m_Admin).Body;
            Assert.Contains(">sam</label>", select);
            Assert.Contains(">ted</label>", select);
            Assert.DoesNotContain(">uma</label>", select);

            string ranking = m_Site.Send("/Admin/Shop/SalesSaleroomRanking.aspx?IDList=1,2,3&StarTime=2020-01-01&EndTime=" + System.DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), m_Admin).Body;
            Assert.Matches(">admin</span></td><td><span[^>]*>250.00</span>.*>sam</span></td><td><span[^>]*>100.00<", Regex.Replace(ranking, "\\s+", ""));
            Assert.Contains("尚无销售业绩的销售员：ted<", ranking);
        }

        [Fact]
        public void TheAgentsAreTheMembersOfAgentGroups_TheAdministratorSearchesAndDeletesThem()
        {
            string front = m_Site.Send("/Shop/AgentList.aspx", new CookieContainer()).Body;
            Assert.Contains("<td>ann</td><td>金牌代理</td>", front);
            Assert.DoesNotContain("<td>bob</td>", front);
            Assert.DoesNotContain("LbtnDelAgent", front);

            const string path = "/Admin/Shop/AgentList.aspx";
            string found = m_Site.PostForm(path, m_Admin, "AgentaList1$TxtKeyword", "dy", "AgentaList1$BtnSearch", "搜索").Body;
            Assert.Contains("<td>andy</td>", found);
            Assert.DoesNotContain("<td>ann</td>", found);

            SiteFixture.Reply list = m_Site.Send(path, m_Admin);
            string delete = Regex.Match(Row(list.Body, "ann"), "__doPostBack\\((?:&#39;|')([^&']+LbtnDelAgent)").Groups[1].Value;
            Assert.DoesNotContain("<td>ann</td>", m_Site.PostForm(list, path, m_Admin, "__EVENTTARGET", delete).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT GroupID FROM PE_Users WHERE UserName = @Value", "ann"));
        }

        /// <summary>The list shows both rows; its bookmark shows only the row kept.</summary>
        void AssertBookmark(string path, string bookmark, string kept, string dropped)
        {
            string list = m_Site.Send(path, m_Admin).Body;
            Assert.Contains(">" + kept + "</a>", list);
            Assert.Contains(">" + dropped + "</a>", list);
            string marked = m_Site.PostForm(path, m_Admin, "__EVENTTARGET", bookmark).Body;
            Assert.Contains(">" + kept + "</a>", marked);
            Assert.DoesNotContain(">" + dropped + "</a>", marked);
        }

        [Fact]
        public void InvoicesAreListedByTheirType()
        {
            AssertBookmark("/Admin/Shop/InvoiceItemList.aspx", "Linkzf", "FP-7", "FP-1");
            Assert.Contains("LblInvoiceType\">增值税发票<", m_Site.Send("/Admin/Shop/InvoiceItemDetail.aspx?InvoiceID=1", m_Admin).Body);
        }

        [Fact]
        public void DeliveriesAndReturnsAreListedApart()
        {
            AssertBookmark("/Admin/Shop/DeliverItemList.aspx", "LinkHandBack", "KD-2", "KD-1");
            Assert.Contains("LblDeliverDirection\">退货<", m_Site.Send("/Admin/Shop/DeliverItemDetail.aspx?DeliverItemID=2", m_Admin).Body);
            Assert.Contains(">D001</a>", m_Site.Send("/Admin/Shop/ConsignmentList.aspx", m_Admin).Body);
            string details = Regex.Replace(m_Site.Send("/Admin/Shop/ShowDeliverItemDetails.aspx?OrderID=1", m_Admin).Body, "\\s+", "");
            Assert.Contains(">相机</span>", details);
            Assert.Contains(">2</span></td><td><fontcolor=green>发货</font>", details);
            Assert.Contains(">1</span></td><td><fontcolor=red>退货</font>", details);
        }

        [Fact]
        public void ACashPaymentIsBookedInTheOrderTheMembersFundsAndTheHistory_ANoughtIsRefused()
        {
            const string path = "/Admin/Shop/MoneyPayment.aspx?OrderID=1";
            Assert.Contains("请输入正确的收款金额", m_Site.PostForm(path, m_Admin, "TxtMoney", "0", "BtnAddPayment", "保存").Body);
            Assert.Contains("对订单进行现金支付成功", m_Site.PostForm(path, m_Admin, "TxtMoney", "100", "BtnAddPayment", "保存").Body);
            Assert.Equal(100, m_Site.Scalar("SELECT MoneyReceipt FROM PE_Orders WHERE OrderNum = @Value", "D001"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value AND Money = 100 AND MoneyType = 1", "bob"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value AND Money = -100 AND MoneyType = 4 AND OrderID = 1", "bob"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderHistory WHERE OrderNum = @Value AND ActionName = N'现金支付订单'", "D001"));
        }

        [Fact]
        public void AnOrderIsPrintedWithItsItems_ItsOptionsComeFromTheOrderModel()
        {
            SiteFixture.Reply print = m_Site.Send("/Admin/Shop/PrintOrder.aspx?OrderID=1", m_Admin);
            Assert.Equal(HttpStatusCode.OK, print.Status);
            Assert.Contains("会员：bob", print.Body);
            Assert.Contains("相机", print.Body);
        }

        [Fact]
        public void TheSaleroomOfAMonthIsDrawn()
        {
            SiteFixture.Reply chart = m_Site.Send("/Admin/Shop/Saleroom.aspx?Year=2020&Month=5", m_Admin);
            Assert.Equal(HttpStatusCode.OK, chart.Status);
            Assert.Contains("src=\"data:image/png;base64,", chart.Body);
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

        [Fact]
        public void ClientsMovedToAnAdministratorBringTheirOrdersWithoutAFunctionary()
        {
            SiteFixture.Reply list = m_Site.Send("/Admin/Crm/ClientManage.aspx", m_Admin);
            string box = Regex.Match(list.Body, "name=\"(EgvClient\\$ctl\\d+\\$CheckBoxButton)\"").Groups[1].Value;
            SiteFixture.Reply move = m_Site.PostBack(list, "/Admin/Crm/ClientManage.aspx", m_Admin, box, "on", "EBtnBatchMove", "批量设置所有者");
            Assert.Contains("乙公司", move.Body);
            Assert.Contains("已成功关联", m_Site.PostBack(move, "/Admin/Crm/ClientBatchMove.aspx", m_Admin, "LstAdmin", "admin", "EBtnBatchMove", "确定").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Orders WHERE OrderNum = 'D007' AND Functionary = @Value", "admin"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Client WHERE ClientID = 2 AND Owner = @Value", "admin"));
        }

        [Fact]
        public void TheClientsPageListsTheClientsOrdersAndMembers()
        {
            Assert.Contains("乙公司", m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=2", m_Admin).Body);
            string orders = m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=2&InfoType=2", m_Admin).Body;
            Assert.Contains(">D007</a>", orders);
            Assert.DoesNotContain(">D001</a>", orders);
            Assert.Contains(">erin</a>", m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=2&InfoType=1", m_Admin).Body);
            Assert.Contains("<td>FP-7</td>", m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=2&InfoType=4", m_Admin).Body);
            for (int tab = 5; tab <= 9; tab++)
            {
                Assert.Equal(HttpStatusCode.OK, m_Site.Send("/Admin/Crm/ClientShow.aspx?ClientID=2&InfoType=" + tab, m_Admin).Status);
            }
        }

        [Fact]
        public void FeedbackIsRepliedAndThenListedAsReplied()
        {
            Assert.Contains(">回复</a>", m_Site.Send("/Admin/Shop/OrderFeedbackManage.aspx", m_Admin).Body);
            const string path = "/Admin/Shop/OrderFeedbackModify.aspx?ReturnUrl=OrderFeedbackManage.aspx&Action=ReplyContent&ID=1";
            Assert.Contains("回复信息成功", m_Site.PostForm(path, m_Admin, "TxtReply", "已发出", "BtnSubmit", "保存").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_OrderFeedback WHERE ID = 1 AND ReplyName = @Value AND ReplyContent LIKE N'已发出'", "admin"));
            string list = m_Site.Send("/Admin/Shop/OrderFeedbackManage.aspx", m_Admin).Body;
            Assert.Contains("√", list);
            Assert.DoesNotContain(">回复</a>", list);
            Assert.Contains("已发出", m_Site.Send("/Admin/Shop/OrderFeedbackDetail.aspx?ID=1", m_Admin).Body);
        }

        [Fact]
        public void ARefundGoesToTheMembersFundsAndLowersThePaidSum_WithItsChargeNotMoreThanWasPaid()
        {
            const string path = "/Admin/Shop/RefundUI.aspx?OrderID=6";
            SiteFixture.Reply charged = m_Site.PostForm(path, m_Admin, "TxtHandlingCharge", "5", "__EVENTTARGET", "TxtHandlingCharge");
            Assert.Contains("value=\"95.00\" name=\"TxtMoney\"", charged.Body);
            Assert.Contains("不能大于订单已付款", m_Site.PostForm(charged, path, m_Admin, "TxtMoney", "96", "BtnSaveRefund", "保存").Body);
            Assert.Contains("保存退款信息成功", m_Site.PostForm(charged, path, m_Admin, "TxtMoney", "45", "BtnSaveRefund", "保存").Body);
            Assert.Equal(50, m_Site.Scalar("SELECT MoneyReceipt FROM PE_Orders WHERE OrderNum = @Value", "D006"));
            Assert.Equal(45, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "dave"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value AND Money = 45 AND OrderID = 6", "dave"));
        }

        [Fact]
        public void ARefundFormSentAgainIsCappedByWhatIsStillPaid()
        {
            m_Site.Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, InputTime, BeginDate, MoneyGoods, DeliverStatus, OrderKind) "
                + "VALUES (8, 'D008', 'erin', 100, 100, 0, GETDATE(), GETDATE(), 100, 0, 0)");
            const string path = "/Admin/Shop/RefundUI.aspx?OrderID=8";
            SiteFixture.Reply form = m_Site.Send(path, m_Admin);
            Assert.Contains("保存退款信息成功", m_Site.PostForm(form, path, m_Admin, "TxtMoney", "60", "BtnSaveRefund", "保存").Body);
            Assert.Contains("不能大于订单已付款", m_Site.PostForm(form, path, m_Admin, "TxtMoney", "60", "BtnSaveRefund", "保存").Body);
            Assert.Equal(40, m_Site.Scalar("SELECT MoneyReceipt FROM PE_Orders WHERE OrderNum = @Value", "D008"));
        }

        [Fact]
        public void AnOrderIsTransferredOnlyToAMemberThatExists_TheTransferIsListed()
        {
            const string path = "/Admin/Shop/TransferLog.aspx?OrderID=2";
            Assert.Contains("接收人nobody不存在", m_Site.PostForm(path, m_Admin, "TxtTargetUserName", "nobody", "BtnSave", "保存").Body);
            Assert.Contains("订单D002已过户到dave", m_Site.PostForm(path, m_Admin, "TxtTargetUserName", "dave", "BtnSave", "保存").Body);
            string list = Row(m_Site.Send("/Admin/Shop/TransferLogManage.aspx", m_Admin).Body, "[^<]*");
            Assert.Contains("<td>D002</td><td>carol</td><td>dave</td>", list);
            Assert.Contains("LblOwnerUserName\">carol<", m_Site.Send("/Admin/Shop/TransferLogDetail.aspx?" + Regex.Match(list, "TransferLogID=\\d+").Value, m_Admin).Body);
        }

        [Fact]
        public void ShoppingCartsAreListedWithTheirMemberAndItems_AndClearingByAgeDeletesOnlyOlderOnes()
        {
            m_Site.Execute("INSERT INTO PE_ShoppingCarts (UserName, CartID, UpdateTime, Quantity, IsPresent, TableName, ProductID, Property) VALUES ('bob', 'CART-OLD', '2020-01-01', 2, 0, 'PE_U_Product', 5, '')");
            m_Site.Execute("INSERT INTO PE_ShoppingCarts (UserName, CartID, UpdateTime, Quantity, IsPresent, TableName, ProductID, Property) VALUES ('bob', 'CART-OLD', '2020-01-01', 1, 0, 'PE_U_Product', 6, '')");
            m_Site.Execute("INSERT INTO PE_ShoppingCarts (UserName, CartID, UpdateTime, Quantity, IsPresent, TableName, ProductID, Property) VALUES ('', 'CART-NEW', GETDATE(), 1, 0, 'PE_U_Product', 5, '')");
            const string path = "/Admin/Shop/ShoppingCartManage.aspx";
            string list = m_Site.Send(path, m_Admin).Body;
            string[] rows = Regex.Split(list, "<tr");
            Assert.Contains("<td>bob</td>", rows.Single(r => r.Contains(">CART-OLD</a>")));
            Assert.Contains("通知", rows.Single(r => r.Contains(">CART-OLD</a>")));
            Assert.DoesNotContain("通知", rows.Single(r => r.Contains(">CART-NEW</a>")));
            string detail = m_Site.Send("/Admin/Shop/" + WebUtility.HtmlDecode(Regex.Match(list, "ShoppingCartDetail.aspx\\?CartID=CART-OLD[^\"]*").Value), m_Admin).Body;
            Assert.Contains("<td>相机</td><td></td><td>2</td>", detail);
            Assert.Contains("<td>镜头</td><td></td><td>1</td>", detail);

            Assert.Contains("指定的删除类型错误", m_Site.Send(path + "?Action=Clear&DatePartType=7", m_Admin).Body);
            Assert.Contains("成功删除了 1天前 的记录", m_Site.Send(path + "?Action=Clear&DatePartType=0", m_Admin).Body);
            list = m_Site.Send(path, m_Admin).Body;
            Assert.DoesNotContain("CART-OLD", list);
            Assert.Contains(">CART-NEW</a>", list);
            Assert.Contains("没有要删除的记录", m_Site.Send(path + "?Action=Clear&DatePartType=0", m_Admin).Body);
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
                Execute("INSERT INTO PE_Client (ClientID, ClientName, ShortedForm, ClientType, CreateTime, UpdateTime, LastContactedTime, Owner) VALUES (2, N'乙公司', N'乙', 0, GETDATE(), GETDATE(), GETDATE(), '')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, ClientID) VALUES (5, 1, 'erin', 'pw', 0, 2)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, ClientID, MoneyTotal, MoneyReceipt, Status, InputTime, DeliverStatus, OrderKind) VALUES (7, 'D007', '', 2, 0, 0, 0, GETDATE(), 0, 0)");
                Execute("UPDATE PE_Orders SET MoneyGoods = MoneyTotal, BeginDate = InputTime");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, ConsumeMoney) VALUES (6, 1, 'dave', 'pw', 0, 0, 100)");
                Execute("INSERT INTO PE_OrderFeedback (ID, OrderID, UserName, Content, WriteTime) VALUES (1, 1, 'bob', N'何时发货？', GETDATE())");
                string[] items = { "1, 1, 5, N'相机', 2, 200", "2, 1, 6, N'镜头', 1, 50", "3, 2, 5, N'相机', 1, 100", "4, 3, 6, N'镜头', 3, 150",
                    "5, 4, 5, N'相机', 1, 100", "6, 5, 6, N'镜头', 1, 50", "7, 6, 5, N'相机', 1, 100" };
                foreach (string item in items)
                {
                    Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, ProductName, Amount, SubTotal, TableName, Price, TruePrice) VALUES (" + item
                        + ", 'PE_U_Product', 0, 0)");
                }
                Execute("UPDATE PE_OrderItem SET BeginDate = GETDATE()");
                Execute("UPDATE PE_Orders SET DeliverStatus = 3 WHERE OrderID = 3");
                Execute("UPDATE PE_Orders SET Functionary = 'admin' WHERE OrderID = 1");
                Execute("UPDATE PE_Orders SET Functionary = 'sam' WHERE OrderID = 6");
                foreach (string admin in new[] { "2, 'sam'", "3, 'ted'", "4, 'uma'" })
                {
                    Execute("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword) VALUES (" + admin + ", 'pw')");
                }
                Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (1, 2)");
                Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (1, 3)");
                Execute("INSERT INTO PE_RolePermissions (RoleID, OperateCode) VALUES (1, '102003100')");
                Execute("INSERT INTO PE_UserGroups (GroupID, GroupName, GroupType) VALUES (3, N'金牌代理', 1)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, RegTime) VALUES (7, 3, 'ann', 'pw', 0, GETDATE())");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, RegTime) VALUES (8, 3, 'andy', 'pw', 0, GETDATE())");
                Execute("INSERT INTO PE_DeliverItem (DeliverID, OrderID, OrderNum, DeliverDate, DeliverDirection, HandlerName, ExpressNumber, CourierID) VALUES (1, 1, 'D001', GETDATE(), 1, 'admin', 'KD-1', 0)");
                Execute("INSERT INTO PE_DeliverItem (DeliverID, OrderID, OrderNum, DeliverDate, DeliverDirection, HandlerName, ExpressNumber, CourierID) VALUES (2, 1, 'D001', GETDATE(), 2, 'admin', 'KD-2', 0)");
                Execute("INSERT INTO PE_DeliverItemDetails (DeliverItemDetailsID, DeliverID, ProductID, OrderID, ProductNum, Property) VALUES (1, 1, 5, 1, 2, '')");
                Execute("INSERT INTO PE_DeliverItemDetails (DeliverItemDetailsID, DeliverID, ProductID, OrderID, ProductNum, Property) VALUES (2, 2, 5, 1, -1, '')");
                Execute("INSERT INTO PE_InvoiceItem (ClientID, UserName, OrderID, InvoiceType, InvoiceNum, InvoiceTitle, InvoiceDate, TotalMoney) VALUES (2, '', 7, 2, 'FP-7', N'乙公司', GETDATE(), 0)");
                Execute("INSERT INTO PE_InvoiceItem (ClientID, UserName, OrderID, InvoiceType, InvoiceNum, InvoiceTitle, InvoiceDate, TotalMoney) VALUES (0, 'bob', 1, 0, 'FP-1', N'bob', GETDATE(), 250)");
            }
        }
    }
}

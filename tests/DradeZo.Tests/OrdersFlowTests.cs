using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// An order through the admin's Admin/Shop pages from entry to return, as OrderManage and its dialogs join them, signed in as
    /// the administrator. Products 相机 (5, 100 yuan) and 镜头 (6, 50 yuan), goods that are shipped and returnable, 20 of each in stock;
    /// the member frank with his address and his unpaid order F001 (1 镜头), the member grace with hers, the paid order G001 (100 yuan),
    /// the unpaid order G002 and the paid order G003 (a tripod, shipped, and a program, not shipped, 10 of each in stock) of grace;
    /// a free delivery type, a payment type, a bank and a courier.
    /// </summary>
    public class OrdersFlowTests : IClassFixture<OrdersFlowTests.Site>
    {
        readonly Site m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        public OrdersFlowTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        /// <summary>The address that OrderManage gives its dialog FdvX for the order.</summary>
        string Dialog(string orderId, string name)
        {
            string page = m_Site.Send("/Admin/Shop/OrderManage.aspx?OrderID=" + orderId, m_Admin).Body;
            return "/Admin/Shop/" + WebUtility.HtmlDecode(Regex.Match(page, "id=\"Fdv" + name + "__HdnLoadUrl\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>A command of OrderManage's buttons, sent as their client callback; the answer's message.</summary>
        string Callback(string orderId, string argument)
        {
            return m_Site.PostForm("/Admin/Shop/OrderManage.aspx?OrderID=" + orderId, m_Admin, "__CALLBACKID", "__Page", "__CALLBACKPARAM", argument).Body;
        }

        static void AssertSuccess(string message, SiteFixture.Reply reply)
        {
            Assert.Contains(message, reply.Body);
        }

        [Fact]
        public void AnOrderIsEnteredPaidSentInvoicedRefundedAndTakenBack_EachStepInItsHistoryTheFundsAndTheStatistics()
        {
            // The member's address picked from the list that OrderAdd opens fills the consignee.
            const string add = "/Admin/Shop/OrderAdd.aspx?UserName=frank";
            string pick = Regex.Match(m_Site.Send("/Shop/AddressList.aspx?ShowOptions=1&UserName=frank", m_Admin).Body,
                "__doPostBack\\(\"AddressList_PostBack\",\"([^\"]*)\"\\)").Groups[1].Value;
            SiteFixture.Reply picked = m_Site.PostForm(add, m_Admin, "__EVENTTARGET", "AddressList_PostBack", "__EVENTARGUMENT", Regex.Unescape(pick));
            Assert.Contains("value=\"弗兰克\"", picked.Body);
            SiteFixture.Reply added = m_Site.PostForm(picked, add, m_Admin, "TxtEmail", "frank@example.com", "ChkNeedInvoice", "on", "BtnAdd", "添加订单");
            string modify = added.Location;
            string id = Regex.Match(modify ?? "", "OrderID=(\\d+)").Groups[1].Value;
            Assert.NotEqual("", id);

            // Two products added through the order-item panel, two cameras.
            SiteFixture.Reply form = m_Site.Send(modify, m_Admin);
            string panel = m_Site.PostForm(form, modify, m_Admin, "SmgePayment", "UpdatePanel2|UpdatePanel2", "__EVENTTARGET", "UpdatePanel2",
                "__EVENTARGUMENT", "5,相机,$6,镜头,", "__ASYNCPOST", "true").Body;
            var items = new SiteFixture.Reply { Body = form.Body + ProductPagesTests.HiddenFields(panel) + panel };
            AssertSuccess("修改订单成功", m_Site.PostForm(items, modify, m_Admin, "RptOrderItem$ctl01$TxtAmount", "2", "BtnSave", "保存修改"));
            Assert.Equal(250, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderID = @Value", id));

            AssertSuccess("订单F001已合并到订单", m_Site.PostBack("/Admin/Shop/MergeOrder.aspx?OrderID=1", m_Admin, "MergeOrder1$DropMainOrder", id, "MergeOrder1$BtnMerge", "合并订单"));
            Assert.Equal(300, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderID = @Value", id));

            // 100 in cash, then a remittance of 250: 200 pay the rest of the order, 50 go to the member's funds.
            AssertSuccess("对订单进行现金支付成功", m_Site.PostForm(Dialog(id, "MoneyPayment"), m_Admin, "TxtMoney", "100", "BtnAddPayment", "保存"));
            AssertSuccess("汇款支付成功", m_Site.PostForm(Dialog(id, "OrderRemitAndPay"), m_Admin, "TxtMoney", "250", "EgvOrders$ctl02$CheckBoxButton", "on",
                "BtnSaveRemittance", "保存"));
            Assert.Equal(300, m_Site.Scalar("SELECT MoneyReceipt FROM PE_Orders WHERE OrderID = @Value", id));
            Assert.Equal(50, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "frank"));

            Assert.Contains("通知仓库发货成功", Callback(id, "InformSend"));
            Assert.Contains("已将订单设为配送中", Callback(id, "SetDistributing"));
            AssertSuccess("保存发货信息成功", m_Site.PostForm(Dialog(id, "SendGoods"), m_Admin, "dropExpressCompany", "1", "TxtExpressNumber", "SF-1", "BtnSaveDeliverItem", "保存"));
            Assert.Equal(18, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductID = @Value", "5"));
            AssertSuccess("成功开具发票", m_Site.PostForm(Dialog(id, "OrderInvoice"), m_Admin, "TxtInvoiceNum", "FP-9", "TxtInvoiceTitle", "弗兰克", "BtnSaveInvoice", "保存"));
            AssertSuccess("保存退款信息成功", m_Site.PostForm(Dialog(id, "OrderRefund"), m_Admin, "TxtMoney", "50", "BtnSaveRefund", "保存"));

            // One camera comes back: the order's total falls by its price; 50 of the money go back to the member.
            Assert.Contains("退货商品数量不能全为零", m_Site.PostForm(Dialog(id, "ReturnGoods"), m_Admin, "RptReturnGoods$ctl00$TxtReturnNum", "0",
                "RptReturnGoods$ctl01$TxtReturnNum", "0", "RptReturnGoods$ctl02$TxtReturnNum", "0", "BtnSaveDeliverItem", "保存").Body);
            AssertSuccess("保存退/换货信息成功", m_Site.PostForm(Dialog(id, "ReturnGoods"), m_Admin, "RptReturnGoods$ctl00$TxtReturnNum", "0",
                "RptReturnGoods$ctl01$TxtReturnNum", "1", "RptReturnGoods$ctl02$TxtReturnNum", "0", "TxtRemark", "坏了", "BtnSaveDeliverItem", "保存"));
            Assert.Equal(200, m_Site.Scalar("SELECT MoneyTotal FROM PE_Orders WHERE OrderID = @Value", id));
            Assert.Equal(19, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductID = @Value", "5"));
            Assert.Equal(2, m_Site.Scalar("SELECT COUNT(*) FROM PE_DeliverItem WHERE OrderID = @Value", id));
            AssertSuccess("添加返还金额成功", m_Site.PostForm(Dialog(id, "ReturnMoney"), m_Admin, "TxtMoney", "50", "BtnSave", "保存"));
            Assert.Equal(150, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "frank"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_InvoiceItem WHERE InvoiceNum = 'FP-9' AND OrderID = @Value", id));

            string order = Regex.Replace(m_Site.Send("/Admin/Shop/OrderManage.aspx?OrderID=" + id, m_Admin).Body, "\\s+", "");
            string history = order.Substring(order.IndexOf("订单操作记录"));
            string[] steps = { "返还金额", "客户退货", "退款", "开发票", "发货", "设为配送中", "通知仓库发货", "汇款支付订单", "现金支付订单", "合并订单", "修改订单", "添加普通商品订单" };
            for (int i = 1; i < steps.Length; i++)
            {
                Assert.True(history.IndexOf("<td>" + steps[i - 1] + "</td>") < history.IndexOf("<td>" + steps[i] + "</td>"), steps[i] + " after " + steps[i - 1]);
            }
            Assert.Equal(5, m_Site.Scalar("SELECT COUNT(*) FROM PE_BankrollItem WHERE UserName = @Value AND Money > 0", "frank"));

            string print = m_Site.Send("/Admin/Shop/PrintOrder.aspx?OrderID=" + id, m_Admin).Body;
            Assert.Contains("会员：frank", print);
            Assert.Contains("订单金额：200.00", print);
            string consignment = m_Site.Send("/Admin/Shop/ConsignmentManage.aspx?OrderID=" + id, m_Admin).Body;
            Assert.Contains("弗兰克", consignment);
            SiteFixture.Reply printConsignment = m_Site.PostForm(new SiteFixture.Reply { Body = consignment }, "/Admin/Shop/ConsignmentManage.aspx?OrderID=" + id, m_Admin,
                "BtnPrintConsignment", "打印发货单");
            Assert.Contains("发货单（订单", m_Site.Send(printConsignment.Location, m_Admin).Body);
            m_Site.PostForm(new SiteFixture.Reply { Body = consignment }, "/Admin/Shop/ConsignmentManage.aspx?OrderID=" + id, m_Admin, "BtnSetPrintstate", "设为已打印");
            Assert.Equal(1, m_Site.Scalar("SELECT PrintState FROM PE_Orders WHERE OrderID = @Value", id));

            Assert.Contains("<td>frank</td><td>1</td><td>200.00</td>", Regex.Replace(m_Site.Send("/Admin/Shop/MemberExpenditure.aspx", m_Admin).Body, "\\s+", ""));

            // Last, the order goes to grace and is listed among the transfers.
            AssertSuccess("已过户到grace", m_Site.PostForm(Dialog(id, "OrderTransfer"), m_Admin, "TxtTargetUserName", "grace", "BtnSave", "保存"));
            Assert.Contains("<td>frank</td><td>grace</td>", Regex.Replace(m_Site.Send("/Admin/Shop/TransferLogManage.aspx", m_Admin).Body, "\\s+", ""));
            Assert.Contains("结清订单成功", Callback(id, "OrderEnd"));
        }

        [Fact]
        public void APaidUpOrderTakesNoFurtherPayment_AnUnpaidOrderIsNotSettledAndItsDeliveryAsksFirst()
        {
            Assert.Contains("此订单已经付清", m_Site.Send("/Admin/Shop/MoneyPayment.aspx?OrderID=3", m_Admin).Body);
            Assert.Contains("此订单已经付清", m_Site.Send("/Admin/Shop/RemittanceAdd.aspx?Action=Order&OrderID=3", m_Admin).Body);
            Assert.Contains("此订单还没有确认", Callback("4", "OrderEnd"));
            Assert.Contains("订单确认成功", Callback("4", "*OrderConfirm$$$1"));
            Assert.Contains("此订单还没有付清款项", Callback("4", "OrderEnd"));
            Assert.Contains("该订单未付清，继续录入发货信息吗？", m_Site.Send("/Admin/Shop/SendGoods.aspx?OrderID=4", m_Admin).Body);
            Assert.DoesNotContain("该订单未付清", m_Site.Send("/Admin/Shop/SendGoods.aspx?OrderID=3", m_Admin).Body);
        }

        [Fact]
        public void ACreditProductOrderOpenedWithoutItsActionTakesTheMembersPointsOnce_WhenConfirmedTwice()
        {
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, UserExp, Email) VALUES (9, 1, 'hank', 'pw', 0, 0, 100, 'hank@example.com')");
            m_Site.Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, InputTime, BeginDate, DeliverStatus, OrderKind, DeliverType, PaymentType, PresentExp) "
                + "VALUES (13, 'H013', 'hank', 0, 0, 0, GETDATE(), GETDATE(), 0, 1, 1, 1, 30)");
            Assert.Contains("订单确认成功", Callback("13", "*OrderConfirm$$$"));
            Assert.Contains("此订单已经确认", Callback("13", "*OrderConfirm$$$"));
            Assert.Equal(70, m_Site.Scalar("SELECT UserExp FROM PE_Users WHERE UserName = @Value", "hank"));
        }

        [Fact]
        public void AnOrderSavedAfterAnotherWasOpenedChangesOnlyItself()
        {
            foreach (string order in new[] { "11, 'G011'", "12, 'G012'" })
            {
                m_Site.Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyGoods, MoneyReceipt, Status, InputTime, BeginDate, DeliverStatus, OrderKind, DeliverType, "
                    + "PaymentType, ContacterName, Address, ZipCode, Email, Phone) VALUES (" + order + ", 'grace', 0, 0, 0, 0, GETDATE(), GETDATE(), 0, 0, 1, 1, @Value, N'西湖路3号', "
                    + "'510630', 'grace@example.com', '020-12345678')", "格蕾丝");
            }
            const string first = "/Admin/Shop/OrderModify.aspx?OrderID=11";
            SiteFixture.Reply opened = m_Site.Send(first, m_Admin);
            m_Site.Send("/Admin/Shop/OrderModify.aspx?OrderID=12", m_Admin);
            AssertSuccess("修改订单成功", m_Site.PostForm(opened, first, m_Admin, "TxtContacterName", "格蕾丝二", "BtnSave", "保存修改"));
            Assert.Equal(11, m_Site.Scalar("SELECT OrderID FROM PE_Orders WHERE ContacterName = @Value", "格蕾丝二"));
        }

        [Fact]
        public void AnItemThatNeedsNoShippingIsNotSent_TheOrderIsStillDelivered()
        {
            // G003 holds a tripod, which is shipped, and a program, which needs no shipping.
            Assert.Contains("不需发货", m_Site.Send("/Admin/Shop/SendGoods.aspx?OrderID=5", m_Admin).Body);
            AssertSuccess("保存发货信息成功", m_Site.PostForm("/Admin/Shop/SendGoods.aspx?OrderID=5", m_Admin, "dropExpressCompany", "1", "TxtExpressNumber", "SF-2",
                "BtnSaveDeliverItem", "保存"));
            Assert.Equal(9, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductID = @Value", "7"));
            Assert.Equal(10, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductID = @Value", "8"));
            Assert.Equal(5, m_Site.Scalar("SELECT DeliverStatus FROM PE_Orders WHERE OrderID = @Value", "5"));
        }

        [Fact]
        public void AMembersBankDepositIsConfirmedIntoTheirFunds()
        {
            m_Site.Execute("INSERT INTO PE_BankrollItem (ItemID, UserName, ClientID, DateAndTime, Money, MoneyType, CurrencyType, Bank, OrderID, LogTime, Inputer, Status) "
                + "VALUES (90, 'grace', 0, GETDATE(), 80, 1, 1, N'工商银行', 0, GETDATE(), 'grace', 3)");
            const string confirm = "/Admin/Shop/RemittanceAdd.aspx?Action=Confirm&ItemID=90";
            AssertSuccess("汇款已确认", m_Site.PostForm(confirm, m_Admin, "BtnSaveRemittance", "保存"));
            Assert.Equal(80, m_Site.Scalar("SELECT Balance FROM PE_Users WHERE UserName = @Value", "grace"));
            Assert.Equal(0, m_Site.Scalar("SELECT Status FROM PE_BankrollItem WHERE ItemID = @Value", "90"));
        }

        [Fact]
        public void AMembersAddressesAreListedModifiedAndDeleted()
        {
            const string list = "/Admin/Shop/AddressManage.aspx?UserName=grace";
            SiteFixture.Reply addresses = m_Site.Send(list, m_Admin);
            Assert.Contains("广东省广州市天河区", addresses.Body);
            Assert.Contains("西湖路3号", m_Site.Send("/Admin/Shop/AddressList.aspx?UserName=grace", m_Admin).Body);

            SiteFixture.Reply modify = m_Site.PostForm(addresses, list, m_Admin, "__EVENTTARGET", Regex.Match(addresses.Body, "__doPostBack\\(&#39;([^&]*LbtnModify)&#39;").Groups[1].Value);
            Assert.Equal("/Admin/Shop/AddressModify.aspx?AddressID=2", modify.Location);
            // Another province lists its cities and areas and gives the zip code of the first.
            SiteFixture.Reply beijing = m_Site.PostForm(modify.Location, m_Admin, "__EVENTTARGET", "AddressPick$DropProvince", "AddressPick$DropProvince", "北京市");
            Assert.Matches("value=\"1000[18]0\"[^>]*name=\"TxtZipCode\"", beijing.Body);
            AssertSuccess("修改收货人地址成功", m_Site.PostForm(beijing, modify.Location, m_Admin, "TxtConsigneeName", "格蕾丝二", "AddressPick$TxtAddress", "长安街2号", "BtnSave", "保存修改"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Address WHERE ConsigneeName = @Value AND Address = N'长安街2号' AND City = N'北京市' AND ZipCode LIKE '1000%'", "格蕾丝二"));

            Assert.Contains("您还没选择要删除的地址", m_Site.PostBack(addresses, list, m_Admin, "BtnDelete", "删除选中的地址").Body);
            AssertSuccess("删除成功", m_Site.PostBack(addresses, list, m_Admin, "EgvAddress$ctl02$CheckBoxButton", "on", "BtnDelete", "删除选中的地址"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Address WHERE UserName = @Value", "grace"));
        }

        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Nodes (NodeID, NodeName) VALUES (7, N'数码')");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, Hits, Status) VALUES (30, 7, 2, 5, 'PE_U_Product', N'相机', 10, 99)");
                Execute("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, Hits, Status) VALUES (31, 7, 2, 6, 'PE_U_Product', N'镜头', 50, 99)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Stocks, ProductKind, ProductCharacter) VALUES (5, 'PE_U_Product', N'相机', 100, 20, 1, 129)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Stocks, ProductKind, ProductCharacter) VALUES (6, 'PE_U_Product', N'镜头', 50, 20, 1, 129)");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, Email) VALUES (7, 1, 'frank', 'pw', 0, 0, 'frank@example.com')");
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserPoint, Balance, Email) VALUES (8, 1, 'grace', 'pw', 0, 0, 'grace@example.com')");
                Execute("INSERT INTO PE_Address (AddressID, UserName, ConsigneeName, Country, Province, City, Area, Address, ZipCode, HomePhone, Mobile, IsDefault) "
                    + "VALUES (1, 'frank', N'弗兰克', N'中华人民共和国', N'上海市', N'上海市', N'黄浦区', N'南京路1号', '200001', '021-12345678', '', 0)");
                Execute("INSERT INTO PE_Address (AddressID, UserName, ConsigneeName, Country, Province, City, Area, Address, ZipCode, HomePhone, Mobile, IsDefault) "
                    + "VALUES (2, 'grace', N'格蕾丝', N'中华人民共和国', N'广东省', N'广州市', N'天河区', N'西湖路3号', '510630', '', '13800000000', 1)");
                Execute("INSERT INTO PE_DeliverType (TypeID, TypeName, ChargeType, IsDefault, IsDisabled, OrderID) VALUES (1, N'快递', 0, 1, 0, 1)");
                Execute("INSERT INTO PE_Courier (ShortName, FullName, Status, OrderID) VALUES (N'顺风', N'顺风快递', 1, 1)");
                string[] orders = { "1, 'F001', 'frank', 50, 0", "3, 'G001', 'grace', 100, 100", "4, 'G002', 'grace', 100, 0" };
                foreach (string order in orders)
                {
                    Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, InputTime, BeginDate, DeliverStatus, OrderKind, DeliverType, PaymentType) "
                        + "VALUES (" + order + ", 0, GETDATE(), GETDATE(), 0, 0, 1, 1)");
                }
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Stocks, ProductKind, ProductCharacter) VALUES (7, 'PE_U_Product', N'三脚架', 100, 10, 1, 1)");
                Execute("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, Price, Stocks, ProductKind, ProductCharacter) VALUES (8, 'PE_U_Product', N'修图软件', 50, 10, 1, 4)");
                Execute("INSERT INTO PE_Orders (OrderID, OrderNum, UserName, MoneyTotal, MoneyReceipt, Status, InputTime, BeginDate, DeliverStatus, OrderKind, DeliverType, PaymentType) "
                    + "VALUES (5, 'G003', 'grace', 150, 150, 0, GETDATE(), GETDATE(), 0, 0, 1, 1)");
                Execute("UPDATE PE_Orders SET MoneyGoods = MoneyTotal");
                string[] items = { "1, 1, 6, N'镜头', 50, 1, 50, 50", "2, 3, 5, N'相机', 100, 1, 100, 100", "3, 4, 5, N'相机', 100, 1, 100, 100" };
                foreach (string item in items)
                {
                    Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, ProductName, Price, Amount, SubTotal, TruePrice, TableName, BeginDate) VALUES (" + item
                        + ", 'PE_U_Product', GETDATE())");
                }
                string[] itemsG003 = { "4, 5, 7, N'三脚架', 100, 1, 100, 100, 1", "5, 5, 8, N'修图软件', 50, 1, 50, 50, 4" };
                foreach (string item in itemsG003)
                {
                    Execute("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, ProductName, Price, Amount, SubTotal, TruePrice, ProductCharacter, TableName, BeginDate) VALUES ("
                        + item + ", 'PE_U_Product', GETDATE())");
                }
            }
        }
    }
}

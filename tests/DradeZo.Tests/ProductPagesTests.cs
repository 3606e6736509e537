using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// Products of the seeded product model (2) on the site, signed in as the administrator: the product page, the list,
    /// the batch move, the recycle bin, the front search and the stock slips; node 3 茶叶 is a second shop node.
    /// </summary>
    public class ProductPagesTests : IClassFixture<ProductPagesTests.Site>
    {
        const string AddPage = "/Admin/Shop/Product.aspx?Action=Add&NodeID=2&ModelID=2";
        readonly Site m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        public ProductPagesTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        /// <summary>Adds a product (kind 0 正常, 1 特价) and gives its ID, which the success page is sent.</summary>
        int AddProduct(string name, string price, string kind = "0")
        {
            SiteFixture.Reply saved = m_Site.PostForm(AddPage, m_Admin, "TxtProductName", name, "TxtPrice", price, "TxtStocks", "10", "RadlProductType", kind,
                "BtnSave", "保存");
            Match id = Regex.Match(saved.Location ?? string.Empty, @"^/Admin/Shop/ShowSuccess\.aspx\?Action=Add&NodeID=2&ModelID=2&ProductID=(\d+)$");
            Assert.True(id.Success, saved.Location + saved.Body);
            return int.Parse(id.Groups[1].Value);
        }

        string List(string query = "")
        {
            return m_Site.Send("/Admin/Shop/ProductManage.aspx" + query, m_Admin).Body;
        }

        [Fact]
        public void ProductsOfTwoKindsAreAddedAndTheSpecialOffersAreListedApart()
        {
            int normal = AddProduct("普洱", "30");
            int special = AddProduct("龙井", "20", "1");
            Assert.Contains("添加商品成功", m_Site.Send("/Admin/Shop/ShowSuccess.aspx?Action=Add&NodeID=2&ModelID=2&ProductID=" + special, m_Admin).Body);
            string list = List();
            Assert.Matches(">普洱</a>(?:(?!</tr>).)*正常", list);
            Assert.Matches(">龙井</a>(?:(?!</tr>).)*特价", list);

            string offers = m_Site.PostForm("/Admin/Shop/ProductManage.aspx", m_Admin, "__EVENTTARGET", "LinkSpecialPrice").Body;
            Assert.Contains(">龙井</a>", offers);
            Assert.DoesNotContain(">普洱</a>", offers);
            Assert.NotEqual(normal, special);
        }

        [Fact]
        public void AProductIsModified()
        {
            int id = AddProduct("白茶", "15");
            string modify = "/Admin/Shop/Product.aspx?Action=Modify&GeneralID=" + id + "&NodeID=2&ModelID=2";
            Assert.Contains("ShowSuccess.aspx?Action=Modify", m_Site.PostForm(modify, m_Admin, "TxtProductName", "白毫银针", "TxtPrice", "88", "BtnSave", "保存").Location);
            Assert.Matches("(?s)>白毫银针</a>(?:(?!</tr>).)*>88\\.00</th>", List());
        }

        [Fact]
        public void AProductWithAnEmptyNameOrAWrongPriceIsRefused()
        {
            Assert.Contains("商品名称不能为空！", m_Site.PostForm(AddPage, m_Admin, "TxtProductName", "", "TxtPrice", "5", "BtnSave", "保存").Body);
            Assert.Contains("零售价不正确！", m_Site.PostForm(AddPage, m_Admin, "TxtProductName", "黄茶", "TxtPrice", "abc", "BtnSave", "保存").Body);
            Assert.DoesNotContain(">黄茶</a>", List());
        }

        [Fact]
        public void ProductsAreSearchedInTheListAndMovedToAnotherNode()
        {
            int id = AddProduct("乌龙", "40");
            AddProduct("红茶", "12");
            string found = m_Site.PostForm("/Admin/Shop/ProductManage.aspx", m_Admin, "DropSearchField", "ProductName", "TxtKeyword", "乌", "BtnSearch", "搜索").Body;
            Assert.Contains(">乌龙</a>", found);
            Assert.DoesNotContain(">红茶</a>", found);

            Assert.Contains("批量移动成功！", m_Site.PostForm("/Admin/Shop/ProductBatchMove.aspx?GeneralIdList=" + id, m_Admin, "LstNode", "3",
                "EBtnBacthMove", "执行批处理").Body);
            Assert.Contains(">乌龙</a>", List("?NodeID=3"));
            Assert.DoesNotContain(">乌龙</a>", List("?NodeID=2"));
        }

        [Fact]
        public void ADeletedProductIsRestoredFromTheRecycleBinThenDeletedForGood()
        {
            int id = AddProduct("黑茶", "25");
            Assert.Contains("成功删除", Delete(id));
            Assert.DoesNotContain(">黑茶</a>", List());

            const string recycle = "/Admin/Shop/ProductRecycle.aspx";
            string bin = m_Site.Send(recycle, m_Admin).Body;
            Assert.Contains(">黑茶</a>", bin);
            Assert.Contains("还原成功", m_Site.PostForm(recycle, m_Admin, "__EVENTTARGET", RowButton(bin, "黑茶", "LbtnRestore")).Body);
            Assert.Contains(">黑茶</a>", List());
            Assert.DoesNotContain(">黑茶</a>", m_Site.Send(recycle, m_Admin).Body);

            Delete(id);
            Assert.Contains("删除成功", m_Site.PostForm(recycle, m_Admin, "__EVENTTARGET", RowButton(m_Site.Send(recycle, m_Admin).Body, "黑茶", "LbtnDelete")).Body);
            Assert.DoesNotContain(">黑茶</a>", m_Site.Send(recycle, m_Admin).Body);
            Assert.DoesNotContain(">黑茶</a>", List());
        }

        /// <summary>Ticks the product's row in the list and deletes it (into the recycle bin).</summary>
        string Delete(int id)
        {
            string box = Regex.Match(List(), "GdvProductList\\$ctl\\d+\\$CheckBoxButton(?=\" /></td><td>" + id + "</td>)").Value;
            return m_Site.PostForm("/Admin/Shop/ProductManage.aspx", m_Admin, box, "on", "BtnDelete", "删除").Body;
        }

        /// <summary>The postback target of a button in the recycle bin's row of the named product.</summary>
        static string RowButton(string page, string name, string button)
        {
            return Regex.Match(page, ">" + name + "</a>.*?(EgvContentRecycle\\$ctl\\d+\\$" + button + ")", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void TheFrontSearchFindsASavedProductByNameAndPrice()
        {
            AddProduct("茉莉花茶", "9");
            AddProduct("茉莉香片", "60");
            string found = m_Site.PostForm("/Shop/AdvancedSearch.aspx", m_Admin, "TxtProductName", "茉莉", "TxtLowprice", "50", "IbtnSubmit.x", "1", "IbtnSubmit.y", "1").Body;
            Assert.Contains(">茉莉香片</a>", found);
            Assert.DoesNotContain("茉莉花茶", found);
            Assert.Contains("没有找到符合条件的商品！", m_Site.PostForm("/Shop/AdvancedSearch.aspx", m_Admin, "TxtProductName", "咖啡", "IbtnSubmit.x", "1",
                "IbtnSubmit.y", "1").Body);
        }

        [Fact]
        public void AStockInRaisesTheStockAndNotifiesTheOutOfStockRegistrations()
        {
            int id = AddProduct("岩茶", "50");
            var visitor = new CookieContainer();
            string code = m_Site.Captcha(visitor);
            Assert.Contains("缺货登记成功！", m_Site.PostForm("/OutOfStockLogs.aspx?productId=" + id, visitor, "TxtEmail", "buyer@example.com", "txtNum", "2",
                "TxtValidateCode", code, "btnOutOfStockLog", "登记").Body);

            string stockIn = "/Admin/Shop/Stock.aspx?Action=Replenishment&IDList=" + id + ",,,0,5";
            string saved = m_Site.PostForm(stockIn, m_Admin, "TxtInpter", "admin", "chkEmail", "on", "BtnSave", "保存").Body;
            Assert.Contains("添加入库单成功！<br/>商品：岩茶缺货登记信息发送：<br/>成功发送了：1封邮件", saved);
            Assert.Contains(m_Site.Mail.Mails(), mail => mail.Contains("X-RcptTo: buyer@example.com"));
            Assert.Matches("LblStock[^>]*>15<", m_Site.Send(stockIn, m_Admin).Body);
        }

        [Fact]
        public void AShipmentOfTheProductsPickedLowersTheStock_ASlipWithoutProductsIsRefused()
        {
            int id = AddProduct("铁观音", "45");
            const string shipment = "/Admin/Shop/Stock.aspx?Action=Shipment";
            string items = m_Site.PostForm(shipment, m_Admin, "ScriptManager1", "UpdatePanel1|UpdatePanel1", "__EVENTTARGET", "UpdatePanel1",
                "__EVENTARGUMENT", id + ",铁观音,,0", "__ASYNCPOST", "true").Body;
            Assert.Matches("LblStock[^>]*>10<", items);

            var panel = new SiteFixture.Reply { Body = HiddenFields(items) };
            Assert.Contains("添加出库单成功！", m_Site.PostBack(panel, shipment, m_Admin, "TxtInpter", "admin", "DpkInputTime", "2024-01-01 10:00:00",
                "EgvStockItem$ctl02$TxtPrice", "45", "EgvStockItem$ctl02$TxtAmount", "3", "BtnSave", "保存").Body);
            Assert.Matches("LblStock[^>]*>7<", m_Site.Send("/Admin/Shop/Stock.aspx?Action=Replenishment&IDList=" + id + ",,,0,1", m_Admin).Body);

            Assert.Contains("单据不能没有商品！", m_Site.PostForm(shipment, m_Admin, "TxtInpter", "admin", "BtnSave", "保存").Body);
        }

        [Fact]
        public void AShipmentSlipStaysAShipmentWhenAStockInSlipIsOpenedMeanwhile()
        {
            int id = AddProduct("六堡茶", "35");
            const string shipment = "/Admin/Shop/Stock.aspx?Action=Shipment";
            SiteFixture.Reply slip = m_Site.Send(shipment, m_Admin);
            m_Site.Send("/Admin/Shop/Stock.aspx?Action=InStock", m_Admin);
            string items = m_Site.PostForm(slip, shipment, m_Admin, "ScriptManager1", "UpdatePanel1|UpdatePanel1", "__EVENTTARGET", "UpdatePanel1",
                "__EVENTARGUMENT", id + ",六堡茶,,0", "__ASYNCPOST", "true").Body;
            Assert.Contains("<th scope=\"col\">出库前库存</th><th scope=\"col\">出库数量</th>", items);
        }

        [Fact]
        public void TheProductViewShowsThePromotionsPresentAndSetsTheProductHot()
        {
            int id = AddProduct("凤凰单丛", "70");
            m_Site.Execute("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, Stocks, InputTime) VALUES (7, N'茶杯', N'P7', 0, 5, GETDATE())");
            m_Site.Execute("UPDATE PE_CommonProduct SET SalePromotionType = 2, MinNumber = 3, PresentNumber = 1, PresentID = 7 WHERE ProductID = " + id);
            string view = "/Admin/Shop/ProductView.aspx?GeneralID=" + id;
            Assert.Contains("买3送1 茶杯", m_Site.Send(view, m_Admin).Body);

            Assert.Contains("操作成功！", m_Site.PostForm(view, m_Admin, "BtnSetHot", "设为热卖").Body);
            Assert.Matches("LblPropertySetting\">热销", m_Site.Send(view, m_Admin).Body);
        }

        [Fact]
        public void TheProductsPickedForABatchModifyGetTheNewPrice_OthersKeepTheirs()
        {
            int picked1 = AddProduct("碧螺春", "10");
            int picked2 = AddProduct("六安瓜片", "12");
            int other = AddProduct("君山银针", "14");
            const string page = "/Admin/Shop/ProductBatchModify.aspx";
            const string wizard = "WzdProductBachModify$";
            SiteFixture.Reply step = m_Site.PostForm(page, m_Admin, "__EVENTTARGET", wizard + "DropProductModel", wizard + "DropProductModel", "2");
            step = m_Site.PostForm(step, page, m_Admin, wizard + "LstSourceProduct", picked1.ToString(), wizard + "BtnChoose", "选择 >>");
            step = m_Site.PostForm(step, page, m_Admin, wizard + "LstSourceProduct", picked2.ToString(), wizard + "BtnChoose", "选择 >>");
            step = m_Site.PostForm(step, page, m_Admin, wizard + "LstField", "Price", wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            Assert.Contains("六安瓜片", step.Body);
            Assert.Contains("批量编辑成功！", m_Site.PostForm(step, page, m_Admin, wizard + "TxtPrice", "99",
                wizard + "FinishNavigationTemplateContainerID$FinishButton", "执行批量修改").Body);

            Assert.Contains("LblPrice\">99.00<", m_Site.Send("/Admin/Shop/ProductView.aspx?GeneralID=" + picked1, m_Admin).Body);
            Assert.Contains("LblPrice\">99.00<", m_Site.Send("/Admin/Shop/ProductView.aspx?GeneralID=" + picked2, m_Admin).Body);
            Assert.Contains("LblPrice\">14.00<", m_Site.Send("/Admin/Shop/ProductView.aspx?GeneralID=" + other, m_Admin).Body);
        }

        [Fact]
        public void ABatchSetChangesTheTickedAttributeOfTheProductsOfANode_WithoutProductsItIsRefused()
        {
            int tea = AddProduct("祁门红茶", "20");
            const string page = "/Admin/Shop/ProductBatchSet.aspx";
            Assert.Contains("对不起，您还没指定要批量设置属性的商品的ID！", m_Site.PostForm(page, m_Admin, "ChkWeight", "on", "TxtWeight", "2.5", "BtnBacthSet", "执行批处理").Body);
            Assert.Contains("批量编辑成功！", m_Site.PostForm(page, m_Admin, "Range", "RadNode", "LstNodes", "2", "ChkWeight", "on", "TxtWeight", "2.5",
                "TxtPrice", "1", "BtnBacthSet", "执行批处理").Body);
            string view = m_Site.Send("/Admin/Shop/ProductView.aspx?GeneralID=" + tea, m_Admin).Body;
            Assert.Contains("LblWeight\">2.5<", view);
            Assert.Contains("LblPrice\">20.00<", view);
        }

        [Fact]
        public void AProductModelIsAddedWithItsTable_ANameInUseIsRefused()
        {
            const string page = "/Admin/Shop/ProductModel.aspx";
            Assert.Contains("添加商品模型成功", m_Site.PostForm(page, m_Admin, "TxtModelName", "图书", "TxtTableName", "Book", "TxtItemName", "图书",
                "TxtItemUnit", "本", "EBtnSubmit", "保存").Body);
            Assert.Contains("<td>PE_U_Book</td>", m_Site.Send("/Admin/Shop/ProductModelManage.aspx", m_Admin).Body);
            Assert.Contains("数据库中已经存在此模型名称！", m_Site.PostForm(page, m_Admin, "TxtModelName", "图书", "TxtTableName", "Book2", "TxtItemName", "图书",
                "TxtItemUnit", "本", "EBtnSubmit", "保存").Body);
        }

        [Fact]
        public void AProductsStaticPageIsWrittenUnderTheWebRootByItsTemplate_ListedAsGenerated_DeletedAndWrittenAgainWithTheNode()
        {
            int id = AddProduct("大红袍", "80");
            AddProduct("水仙", "45");
            m_Site.Execute("UPDATE PE_CommonModel SET TemplateFile = N'商品.html' WHERE GeneralID = " + id);
            const string page = "/Admin/Shop/ProductHtml.aspx?NodeID=2";
            string list = m_Site.Send(page, m_Admin).Body;
            string create = Regex.Match(list, ">大红袍</a>.*?(EgvContents\\$ctl\\d+\\$LnkCreateHtml)", RegexOptions.Singleline).Groups[1].Value;
            Match work = Regex.Match(m_Site.PostForm(page, m_Admin, "__EVENTTARGET", create).Location ?? string.Empty, @"CreateHtmlProgress\.aspx\?workId=\w+$");
            Assert.True(work.Success);
            Assert.Contains("共 1 个页面，已生成 1 个，未能生成 0 个。生成完成！", m_Site.Send("/Admin/Shop/" + work.Value, m_Admin).Body);
            string html = m_Site.Served("Html/" + id + ".html");
            Assert.Matches("^<h1>商品页 [^{]+</h1>$", System.IO.File.ReadAllText(html));

            string generated = m_Site.PostForm(page, m_Admin, "__EVENTTARGET", "LinkDraft").Body;
            Assert.Matches("(?s)>大红袍</a>(?:(?!</tr>).)*<b>√</b>", generated);
            Assert.DoesNotContain(">水仙</a>", generated);
            Assert.DoesNotContain(">大红袍</a>", m_Site.PostForm(page, m_Admin, "__EVENTTARGET", "LinkPending").Body);

            string delete = Regex.Match(generated, ">大红袍</a>.*?(EgvContents\\$ctl\\d+\\$LnkDeleteHtml)", RegexOptions.Singleline).Groups[1].Value;
            Assert.DoesNotContain(">大红袍</a>", m_Site.PostForm(m_Site.PostForm(page, m_Admin, "__EVENTTARGET", "LinkDraft"), page, m_Admin, "__EVENTTARGET", delete).Body);
            Assert.False(System.IO.File.Exists(html));
            Assert.Matches("(?s)>大红袍</a>(?:(?!</tr>).)*×", m_Site.PostForm(page, m_Admin, "__EVENTTARGET", "LinkPending").Body);

            work = Regex.Match(m_Site.PostForm(page, m_Admin, "BtnCreateAll", "生成本栏目所有商品").Location ?? string.Empty, @"CreateHtmlProgress\.aspx\?workId=\w+$");
            Assert.Matches("共 \\d+ 个页面，已生成 1 个", m_Site.Send("/Admin/Shop/" + work.Value, m_Admin).Body);
            Assert.True(System.IO.File.Exists(html));
        }

        [Fact]
        public void TheProductsPickedInTheListGoIntoTheTickedSpecials()
        {
            int tea = AddProduct("安吉白茶", "35");
            int cup = AddProduct("盖碗", "18");
            m_Site.Execute("INSERT INTO PE_Specials (SpecialID, SpecialName) VALUES (5, N'春茶')");
            m_Site.Execute("INSERT INTO PE_Specials (SpecialID, SpecialName) VALUES (6, N'茶具')");
            Assert.Contains("添加成功！", m_Site.PostForm("/Admin/Shop/AddProductToSpecial.aspx?Action=Shop&ID=" + tea + "," + cup, m_Admin, "LstSpecial", "6",
                "EBtnBacthSet", "执行批处理").Body);
            Assert.Equal(2, m_Site.Scalar("SELECT COUNT(*) FROM PE_SpecialInfos WHERE SpecialID = 6 AND GeneralID IN (" + tea + ", " + cup + ")", string.Empty));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_SpecialInfos WHERE SpecialID = 5", string.Empty));
        }

        [Fact]
        public void ProductsAreImportedFromACsvFileByTheColumnsMatched_ARowWithoutANameIsReported()
        {
            const string page = "/Admin/Shop/ProductImport.aspx";
            const string wizard = "WzdProductImport$";
            byte[] csv = Encoding.Default.GetBytes("商品名称,零售价,库存数量,型号\n铁罗汉,66,8,TLH-1\n,5,1,");
            SiteFixture.Reply step = m_Site.PostFile(m_Site.Send(page, m_Admin), page, m_Admin, wizard + "UpExcellFile", "tea.csv", csv, wizard + "dropFileType", "0",
                wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            Assert.Matches("(?s)库存数量</td><td><select[^>]*>.*?<option selected=\"selected\" value=\"2\">库存数量<", step.Body);
            string done = m_Site.PostForm(step, page, m_Admin, wizard + "FinishNavigationTemplateContainerID$FinishButton", "导入").Body;
            Assert.Contains("成功导入商品1个！<li>第2条商品没有商品名称，未导入！</li>", done);
            Assert.Equal(8, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductName = @Value AND Price = 66", "铁罗汉"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_U_Product U JOIN PE_CommonModel C ON C.ItemID = U.ID WHERE U.ProductModel = @Value AND C.NodeID = 2",
                "TLH-1"));
        }

        [Fact]
        public void AHeaderWithTwoEmptyCellsIsImportedByTheColumnsItNames()
        {
            const string page = "/Admin/Shop/ProductImport.aspx";
            const string wizard = "WzdProductImport$";
            byte[] csv = Encoding.Default.GetBytes("商品名称,零售价,库存数量,,\n祁门红茶,48,6,,");
            SiteFixture.Reply step = m_Site.PostFile(m_Site.Send(page, m_Admin), page, m_Admin, wizard + "UpExcellFile", "keemun.csv", csv, wizard + "dropFileType", "0",
                wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            Assert.Contains("成功导入商品1个！", m_Site.PostForm(step, page, m_Admin, wizard + "FinishNavigationTemplateContainerID$FinishButton", "导入").Body);
            Assert.Equal(6, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductName = @Value AND Price = 48", "祁门红茶"));
        }

        [Fact]
        public void AFileUploadedAgainAfterGoingBackIsImportedByItsOwnHeader()
        {
            const string page = "/Admin/Shop/ProductImport.aspx";
            const string wizard = "WzdProductImport$";
            byte[] first = Encoding.Default.GetBytes("零售价,商品名称,库存数量\n12,滇红,3");
            SiteFixture.Reply step = m_Site.PostFile(m_Site.Send(page, m_Admin), page, m_Admin, wizard + "UpExcellFile", "first.csv", first, wizard + "dropFileType", "0",
                wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            step = m_Site.PostForm(step, page, m_Admin, wizard + "FinishNavigationTemplateContainerID$FinishPreviousButton", "上一步");
            byte[] second = Encoding.Default.GetBytes("商品名称,零售价,库存数量\n熟普洱,88,4");
            step = m_Site.PostFile(step, page, m_Admin, wizard + "UpExcellFile", "second.csv", second, wizard + "dropFileType", "0",
                wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            Assert.Contains("成功导入商品1个！", m_Site.PostForm(step, page, m_Admin, wizard + "FinishNavigationTemplateContainerID$FinishButton", "导入").Body);
            Assert.Equal(4, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductName = @Value AND Price = 88", "熟普洱"));
        }

        [Fact]
        public void TheFirstSheetOfAnExcelWorkbookIsImportedByItsColumnNames()
        {
            const string page = "/Admin/Shop/ProductImport.aspx";
            const string wizard = "WzdProductImport$";
            byte[] workbook = System.IO.File.ReadAllBytes(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Products.xls"));
            SiteFixture.Reply step = m_Site.PostFile(m_Site.Send(page, m_Admin), page, m_Admin, wizard + "UpExcellFile", "tea.xls", workbook, wizard + "dropFileType", "1",
                wizard + "StartNavigationTemplateContainerID$StartNextButton", "下一步");
            Assert.Contains("成功导入商品1个！", m_Site.PostForm(step, page, m_Admin, wizard + "FinishNavigationTemplateContainerID$FinishButton", "导入").Body);
            Assert.Equal(6, m_Site.Scalar("SELECT Stocks FROM PE_CommonProduct WHERE ProductName = @Value AND Price = 120", "金骏眉"));
        }

        /// <summary>The hidden fields of an async postback's answer (its "hiddenField" entries) as inputs of a page.</summary>
        internal static string HiddenFields(string delta)
        {
            var inputs = new StringBuilder();
            foreach (Match field in Regex.Matches(delta, @"\|hiddenField\|([^|]*)\|([^|]*)\|"))
            {
                inputs.Append("<input type=\"hidden\" name=\"" + field.Groups[1].Value + "\" id=\"" + field.Groups[1].Value + "\" value=\""
                    + HttpUtility.HtmlAttributeEncode(field.Groups[2].Value) + "\" />");
            }
            return inputs.ToString();
        }

        /// <summary>
        /// The site with Captcha.aspx (the validation code that the last code image put into the session) and the SMTP server.
        /// </summary>
        public sealed class Site : SiteFixture
        {
            const string CaptchaPage = @"<%@ Page Language=""C#"" EnableSessionState=""True"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write(Session[""ValidateCodeSession""]);
    }
</script>";

            public Site() : base("Captcha.aspx", CaptchaPage, "Template", null, "Temp", null)
            {
                System.IO.File.WriteAllText(Served("Template/商品.html"), "<h1>商品页 {PE.SiteConfig.sitename/}</h1>");
                Mail = new MailServer();
                Execute("INSERT INTO PE_Nodes (NodeID, NodeName, NodeType, NodeDir, NodeIdentifier, ParentID, ParentPath, ParentDir, Depth, RootID, ArrChildID, OrderID, "
                    + "WorkFlowID, ListPageHtmlRule, ContentPageHtmlRule, ListPagePostFix) VALUES (3, N'茶叶', 0, N'Tea', N'Tea', 0, N'0', N'/', 0, 3, N'3', 3, -1, "
                    + "N'index{$pageid}.html', N'{$infoid}.html', N'.html')");
                Execute("INSERT INTO PE_Nodes_Model_Template (NodeID, ModelID, DefaultTemplateFile) VALUES (3, 2, N'')");
            }

            public MailServer Mail { get; private set; }

            /// <summary>The file of the served web root at the path.</summary>
            public string Served(string path)
            {
                return System.IO.Path.Combine(Root, path);
            }

            /// <summary>
            /// Shows the code image once and reads the code it put into the session.
            /// </summary>
            public string Captcha(CookieContainer cookies)
            {
                Send("/Controls/ValidateCodeImage2.aspx", cookies);
                return Send("/Captcha.aspx", cookies).Body;
            }

            public override void Dispose()
            {
                Mail.Dispose();
                base.Dispose();
            }
        }
    }
}

/*
 * Serves an admin page that downloads the shop's products in one of three formats picked in
 * dropFileType: comma-separated CSV built in memory, an HTML table sent as an Excel file, or a
 * tab-delimited listing written to a temp file and then streamed back. On first load the node list
 * is filled and the model list is bound for the selected node, and changing the node rebinds the
 * models. Every export runs the same product query, filtered by the selected node and model ids,
 * and turns each product into one row through the small formatting helpers below. Each export path
 * ends the response itself with Response.End.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductExport : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are bound only on the first request, so a postback such as the export
            // click does not reset the user's node and model choices.
            if (!IsPostBack)
            {
                DropShopNodeList.DataSource = Nodes.GetShopNodeList();
                DropShopNodeList.DataBind();
                // Calls the change handler directly so the model list is filled for whichever node
                // is selected first; without this call it stays empty until the user changes the
                // node.
                DropShopNodeList_SelectedIndexChanged(sender, e);
            }
        }
        protected void DropShopNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The node's SelectedValue is a string, so it is turned into a numeric id with
            // DataConverter.CLng before the models of that node are fetched.
            DropModelList.DataSource = ModelManager.GetModelListByNodeId(DataConverter.CLng(DropShopNodeList.SelectedValue), true);
            DropModelList.DataBind();
        }
        protected void BtnProductExport_Click(object sender, EventArgs e)
        {
            // "0" gives CSV and "1" gives the Excel table. "2", "3" and "4" all share one
            // tab-delimited format. Any other value writes nothing and the page renders as usual.
            switch (dropFileType.SelectedValue)
            {
                case "0":
                    #region 导出CSV格式文件
                    StringBuilder csvSB = new StringBuilder();
                    // The header has 35 columns. The row below appends the same 35 values in the
                    // same order. Text values holding a comma, quote or newline are quoted by
                    // CsvField so the later columns stay in place.
                    csvSB.Append("商品ID,商品编号,所在栏目,商品名称,销售中,单位,服务期限,市场参考价,当前零售价,商品库存,库存报警下限,厂商,商标,条形码,订购数量,购买次数,商品性质,商品推荐等级,允许批发,促销赠送,赠品编号,赠送点券,购物积分,返还的现金券,折扣率,是否包括税率,税率,商品重量,限购数量,能否销售,是否允许单独销售,是否最新,是否热卖,是否精品,更新日期");

                    // The Excel and tab-delimited paths send this same query with the same
                    // arguments, so all three formats export the same set of products.
                    IList<ProductDetailInfo> csvProductIL = DradeZo.SiteFactory.Bll.Shop.Product.GetProductsList(0, 0, "SpeedSearch", "", DataConverter.CLng(DropShopNodeList.SelectedValue),
                        DataConverter.CLng(DropModelList.SelectedValue), -2, 100, 0, 0);
                    foreach (ProductDetailInfo productInfo in csvProductIL)
                    {

                        // Rows are separated by a bare "\n", and the header has no trailing
                        // newline, so each product row begins with one.
                        csvSB.Append("\n");
                        csvSB.Append(productInfo.ProductId.ToString() + ",");
                        // The \x001e character is put in front of the value before CsvField runs,
                        // so it ends up inside any quoting that CsvField adds.
                        csvSB.Append(CsvField("\x001e" + productInfo.ProductNum) + ",");
                        csvSB.Append(CsvField(productInfo.NodeName) + ",");
                        csvSB.Append(CsvField(productInfo.ProductName) + ",");
                        // Both the 销售中 and the 能否销售 columns are filled from EnableSale, so the two
                        // columns always match.
                        csvSB.Append(BooleanConvert(productInfo.EnableSale) + ",");
                        csvSB.Append(CsvField(productInfo.Unit) + ",");
                        // The number and the unit text from EnumToHtml are joined with no
                        // separator between them.
                        csvSB.Append(productInfo.ServiceTerm.ToString() + EnumToHtml<ServiceTermUnit>(productInfo.ServiceTermUnit) + ",");
                        csvSB.Append(productInfo.PriceMarket.ToString("0.00") + ",");
                        csvSB.Append(productInfo.PriceInfo.Price.ToString("0.00") + ",");
                        csvSB.Append(productInfo.Stocks.ToString() + ",");
                        csvSB.Append(productInfo.AlarmNum.ToString() + ",");
                        csvSB.Append(CsvField(productInfo.ProducerName) + ",");
                        csvSB.Append(CsvField(productInfo.TrademarkName) + ",");
                        csvSB.Append(CsvField(productInfo.BarCode) + ",");
                        csvSB.Append(productInfo.OrderNum.ToString() + ",");
                        csvSB.Append(productInfo.BuyTimes.ToString() + ",");
                        csvSB.Append(GetProductCharacter(productInfo.ProductCharacter) + ",");
                        csvSB.Append(GetStars(productInfo.Stars) + ",");
                        csvSB.Append(BooleanConvert(productInfo.EnableWholesale) + ",");
                        csvSB.Append(productInfo.PresentNumber.ToString() + ",");
                        csvSB.Append(CsvField("\x001e" + GetPresentNum(productInfo.PresentId)) + ",");
                        csvSB.Append(productInfo.PresentPoint.ToString() + ",");
                        csvSB.Append(productInfo.PresentExp.ToString() + ",");
                        csvSB.Append(productInfo.PresentMoney.ToString("0.00") + ",");
                        // Discount and TaxRate are printed as-is with a literal percent sign, e.g.
                        // 85 becomes "85%".
                        csvSB.Append(productInfo.Discount.ToString() + "%,");
                        csvSB.Append(EnumToHtml<TaxRateType>(productInfo.IncludeTax) + ",");
                        csvSB.Append(productInfo.TaxRate.ToString() + "%,");
                        // In the custom format "0.00Kg", the K and g are literal characters, so
                        // 1.5 becomes "1.50Kg".
                        csvSB.Append(productInfo.Weight.ToString("0.00Kg") + ",");
                        csvSB.Append(productInfo.LimitNum.ToString() + ",");
                        csvSB.Append(BooleanConvert(productInfo.EnableSale) + ",");
                        csvSB.Append(BooleanConvert(productInfo.EnableSingleSell) + ",");
                        csvSB.Append(BooleanConvert(productInfo.IsNew) + ",");
                        csvSB.Append(BooleanConvert(productInfo.IsHot) + ",");
                        csvSB.Append(BooleanConvert(productInfo.IsBest) + ",");
                        // UpdateTime is nullable, and .Value throws InvalidOperationException when
                        // it is null, which aborts the whole export. The date text follows the
                        // server's current culture.
                        csvSB.Append(productInfo.UpdateTime.Value.ToShortDateString());
                    }

                    // Clears whatever the page had buffered so the download holds only the CSV
                    // text. Response.End then stops the request, so the break below is not
                    // reached.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.ContentEncoding=Encoding.Default;
                    Response.ContentType = "text/csv; charset-UTF-8;"; 
                    string FileName = string.Format("attachment;filename={0}", "Product.csv");
                    Response.AppendHeader("Content-disposition", FileName);
                    Response.Write(csvSB.ToString());
                    Response.End();
                    #endregion
                    break;
                case "1":
                    #region 导出Excel格式文件
                    IList<ProductDetailInfo> xlsProductList = DradeZo.SiteFactory.Bll.Shop.Product.GetProductsList(0, 0, "SpeedSearch", "", DataConverter.CLng(DropShopNodeList.SelectedValue),
                       DataConverter.CLng(DropModelList.SelectedValue), -2, 100, 0, 0);
                    StringBuilder xlsSB = new StringBuilder();
                    Response.Clear();
                    // The "Excel" file is an HTML table sent with an Excel content type and
                    // encoded as GB2312, so the Chinese headers keep their characters.
                    Response.AppendHeader("content-disposition", "attachment;filename=ProductList.xls");
                    Response.ContentEncoding = Encoding.GetEncoding("GB2312");
                    Response.ContentType = "application/vnd.xls";
                    xlsSB.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                    xlsSB.Append("<tr>");
                    // The 35 header names match, in order, the 35 values that the seven five-value
                    // NewCell calls below write for each product.
                    NewCell(xlsSB, "商品ID", "商品编号", "所在栏目", "商品名称", "销售中", "单位", "服务期限", "市场参考价", "当前零售价", "商品库存", "库存报警下限", "厂商", "商标", "条形码", "订购数量", "购买次数", "商品性质", "商品推荐等级", "允许批发", "促销赠送", "赠品编号", "赠送点券", "购物积分", "返还的现金券", "折扣率", "是否包括税率", "税率", "商品重量", "限购数量", "能否销售", "是否允许单独销售", "是否最新", "是否热卖", "是否精品", "更新日期");
                    xlsSB.Append("</tr>");
                    foreach (ProductDetailInfo productInfo in xlsProductList)
                    {
                        xlsSB.Append("<tr>");
                        // NewCell inserts its values into the markup unencoded, which is why the
                        // free-text fields are passed through DataSecurity.HtmlEncode here.
                        NewCell(xlsSB, productInfo.ProductId.ToString(), "\x001e" + DataSecurity.HtmlEncode(productInfo.ProductNum), DataSecurity.HtmlEncode(productInfo.NodeName), DataSecurity.HtmlEncode(productInfo.ProductName), BooleanConvert(productInfo.EnableSale));
                        NewCell(xlsSB, productInfo.Unit, productInfo.ServiceTerm.ToString() + EnumToHtml<ServiceTermUnit>(productInfo.ServiceTermUnit), productInfo.PriceMarket.ToString("0.00"),
                            productInfo.PriceInfo.Price.ToString("0.00"), productInfo.Stocks.ToString());
                        NewCell(xlsSB, productInfo.AlarmNum.ToString(), DataSecurity.HtmlEncode(productInfo.ProducerName), DataSecurity.HtmlEncode(productInfo.TrademarkName), DataSecurity.HtmlEncode(productInfo.BarCode), productInfo.OrderNum.ToString());
                        NewCell(xlsSB, productInfo.BuyTimes.ToString(), GetProductCharacter(productInfo.ProductCharacter), GetStars(productInfo.Stars), BooleanConvert(productInfo.EnableWholesale), productInfo.PresentNumber.ToString());
                        NewCell(xlsSB, GetPresentNum(productInfo.PresentId), productInfo.PresentPoint.ToString(), productInfo.PresentExp.ToString(), productInfo.PresentMoney.ToString("0.00"), productInfo.Discount.ToString() + "%");
                        NewCell(xlsSB, EnumToHtml<TaxRateType>(productInfo.IncludeTax), productInfo.TaxRate.ToString() + "%", productInfo.Weight.ToString("0.00Kg"), productInfo.LimitNum.ToString(), BooleanConvert(productInfo.EnableSale));
                        NewCell(xlsSB, BooleanConvert(productInfo.EnableSingleSell), BooleanConvert(productInfo.IsNew), BooleanConvert(productInfo.IsHot), BooleanConvert(productInfo.IsBest), productInfo.UpdateTime.Value.ToShortDateString());
                        xlsSB.Append("</tr>");
                    }
                    Response.Write(xlsSB.ToString());
                    Response.End();
                    #endregion
                    break;
                case "2":
                case "3":
                case "4":
                    // All three choices produce the identical tab-delimited file; the selected
                    // value is not passed on.
                    ExportTbPPYA();
                    break;
            }
        }
        private void ExportTbPPYA()
        {
            #region 导出淘宝、拍拍、易安通用格式
            StringBuilder tbPPYASB = new StringBuilder();
            // The 40 tab-separated header names are matched by position with the 40 tab-terminated
            // fields appended for each row below. Adding or removing one Append shifts every later
            // column.
            tbPPYASB.Append("宝贝名称\t宝贝类目\t店铺类目\t新旧程度\t省\t城市\t出售方式\t宝贝价格\t加价幅度\t宝贝数量\t有效期\t运费承担\t平邮\tEMS\t快递\t付款方式\t支付宝\t发票\t保修\t自动重发\t放入仓库\t橱窗推荐\t发布时间\t心情故事\t宝贝描述\t宝贝图片\t宝贝属性\t团购价\t最小团购件数\t邮费模版ID\t会员打折\t修改时间\t上传状态\t图片状态\t返点比例\t新图片\t销售属性组合\t用户输入ID串\t用户输入名-值对\t商家编码");

            IList<ProductDetailInfo> csvProductIL = DradeZo.SiteFactory.Bll.Shop.Product.GetProductsList(0, 0, "SpeedSearch", "", DataConverter.CLng(DropShopNodeList.SelectedValue),
                DataConverter.CLng(DropModelList.SelectedValue), -2, 100, 0, 0);
            // The shop configuration is read once and its Province and City fill the fifth and
            // sixth fields of every row.
            ShopConfig shopConfig = SiteConfig.ShopConfig;
            foreach (ProductDetailInfo productInfo in csvProductIL)
            {

                tbPPYASB.Append("\n");
                // Fields holding text are wrapped in double quotes. Empty fields are written
                // either as nothing or as "" between tabs.
                tbPPYASB.Append("\"" + productInfo.ProductName + "\"" + "\t");
                tbPPYASB.Append("\t");
                tbPPYASB.Append("\"\"\t");
                tbPPYASB.Append("0\t");
                tbPPYASB.Append("\"" + DeleteLastChar(shopConfig.Province) + "\"" + "\t");
                tbPPYASB.Append("\"" + DeleteLastChar(shopConfig.City) + "\"" + "\t");
                tbPPYASB.Append("\"b\"\t");
                // The price is written with six decimals, e.g. 12.5 becomes "12.500000".
                tbPPYASB.Append(productInfo.PriceInfo.Price.ToString("0.000000") + "\t");
                tbPPYASB.Append("0.000000\t");
                tbPPYASB.Append(productInfo.Stocks.ToString() + "\t");

                // From here to the end of the row, most fields are fixed values that are the same
                // for every product; only the update time, the description and the current time
                // change.
                tbPPYASB.Append("14" + "\t");
                tbPPYASB.Append("1\t");
                tbPPYASB.Append("8.000000\t");
                tbPPYASB.Append("20.000000\t");
                tbPPYASB.Append("12.000000" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("0" + "\t");
                tbPPYASB.Append("0" + "\t");
                tbPPYASB.Append("0" + "\t");
                tbPPYASB.Append("-2" + "\t");
                tbPPYASB.Append("0" + "\t");
                tbPPYASB.Append("\"" + productInfo.UpdateTime.Value.ToString() + "\"" + "\t");
                tbPPYASB.Append("" + "\t");
                // The description is cleaned by ProductExplainConvert before it is quoted, so
                // inner quotes are doubled and the row stays on one line.
                tbPPYASB.Append("\"" + ProductExplainConvert(productInfo.ProductExplain) + "\"" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("\"\"" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("0" + "\t");
                // Uses the time of the export, formatted in the current culture, not a value
                // stored with the product.
                tbPPYASB.Append("\"" + DateTime.Now.ToString() + "\"" + "\t");
                tbPPYASB.Append("100" + "\t");
                tbPPYASB.Append("" + "\t");
                tbPPYASB.Append("0" + "\t");
                tbPPYASB.Append("\"\"" + "\t");
                tbPPYASB.Append("\"\"" + "\t");
                tbPPYASB.Append("\"\"" + "\t");
                tbPPYASB.Append("\"\"" + "\t");
                tbPPYASB.Append("\"\"" + "\t");


            }



            // Encoding.Unicode is UTF-16, and StreamWriter writes its byte-order mark at the start
            // of the file. The later ContentEncoding setting does not change these bytes, because
            // WriteFile sends the file as stored.
            Encoding code = Encoding.Unicode;
            // The second argument is false, so any earlier file at this fixed path is overwritten,
            // not appended to.
            StreamWriter sw = new StreamWriter(this.Server.MapPath("~/Temp/ProductCSV.csv"), false, code);
            sw.Write(tbPPYASB.ToString());
            sw.Flush();
            sw.Close();
            string realName = "ProductCSV.csv";
            string fileName = this.Server.MapPath("~/Temp/ProductCSV.csv");
            // The file is measured after the writer is closed, so Content-Length equals the number
            // of bytes that WriteFile sends.
            FileInfo fi = new FileInfo(fileName);
            Response.Clear();
            // Clears both the body and the headers so that only the file and the headers added
            // below reach the client.
            Response.ClearContent();
            Response.ClearHeaders();
            Response.AddHeader("Content-Disposition", "attachment;filename=" + realName);
            Response.AddHeader("Content-Length", fi.Length.ToString());
            Response.AddHeader("Content-Transfer-Encoding", "binary");
            Response.ContentType = "application/octet-stream";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("Unicode");
            Response.WriteFile(fi.FullName);
            Response.Flush();
            Response.End();
            #endregion
        }
        private string DeleteLastChar(string str)
        {
            // A null str throws NullReferenceException here. An empty string returns empty;
            // otherwise one character is dropped, e.g. "abc" becomes "ab".
            int leng = str.Length;
            if (leng > 0)
            {
                return str.Substring(0, leng - 1);
            }
            return string.Empty;
        }
        private string ProductExplainConvert(string productExplain)
        {
            // The caller wraps the result in quotes, so inner quotes are doubled and line breaks
            // removed, e.g. a\r\n"b" becomes a""b"". A null description throws.
            productExplain = productExplain.Replace("<pre>", "");
            productExplain = productExplain.Replace("</pre>", "");            
            productExplain = productExplain.Replace("\"", "\"\"");
            productExplain = productExplain.Replace("\n", "");
            productExplain = productExplain.Replace("\r", "");
            return productExplain;
        }
        /// <summary>
        /// Wraps a CSV value in quotes, doubling inner quotes, when it holds a comma, quote or newline.
        /// </summary>
        private static string CsvField(string value)
        {
            // A null value becomes an empty field. Otherwise a value is quoted only when it holds
            // a comma, quote, CR or LF, e.g. A,B becomes "A,B" and say "hi" becomes "say ""hi""".
            if (value == null)
                return string.Empty;
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }
        /// <summary>
        /// 获取赠品编号
        /// </summary>
        private string GetPresentNum(int presentId)
        {
            // Looks the present up by id once per exported product; the number is HTML-encoded in
            // the CSV output as well.
            DradeZo.SiteFactory.Model.Shop.PresentInfo presentInfo = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentById(presentId);
            return DataSecurity.HtmlEncode(presentInfo.PresentNum);
        }
        /// <summary>
        /// 得到商品推荐级别的五星标记
        /// </summary>
        private string GetStars(int count)
        {
            // Repeats the star once per level, e.g. 3 gives "★★★" and 0 gives an empty string; a
            // negative count makes the string constructor throw ArgumentOutOfRangeException.
            return new string('★', count);
        }
        /// <summary>
        /// 布尔转换，将布尔值转换为/是/否/，用于数据导出使用，将Boolean值转换为“是，否”
        /// </summary>
        private string BooleanConvert(bool value)
        {
            if (value == false)
                return "否";
            else
                return "是";
        }

        private string GetProductCharacter(ProductCharacter pc)
        {
            // Checks four flags in a fixed order and joins the labels of those that are set, e.g.
            // Cards with Material gives "点卡 实物 ". The first three labels carry a trailing space
            // and the last one does not.
            string retCharacter = string.Empty;
            if (DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(ProductCharacter.Cards, pc))
                retCharacter += "点卡" + " ";
            if (DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(ProductCharacter.Soft, pc))
                retCharacter += "软件" + " ";
            if (DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(ProductCharacter.Material, pc))
                retCharacter += "实物" + " ";
            if (DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(ProductCharacter.Service, pc))
                retCharacter += "服务";
            return retCharacter;
        }
        /// <summary>
        /// 新建单元格，并传入相应数据
        /// </summary>
        private void NewCell(StringBuilder sb, params string[] values)
        {
            foreach (string s in values)
            {
                // Every value becomes one centred, bold cell, and the text is appended exactly as
                // given.
                sb.Append("<td align='center'><b>").Append(s).Append("</b></td>");
            }
        }
    }
}

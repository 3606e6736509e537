/*
 * Admin page that lists products to restock, each with its shortage (purchased quantity minus
 * stock). A search copies the out-of-stock radio choice into HdnSearchType and rebinds the grid
 * from page one. Each bound row then gets a shortage figure, a shortened linked name and, if
 * enabled, a thumbnail. Building a replenishment list, exporting to Excel and printing all take
 * the filter from HdnSearchType, so they follow the last search rather than what the radio list
 * shows now.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 补货列表
    /// </summary>
    public class FillProductsList : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.RadioButtonList radioOutOfStock;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton btnSearch;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvProductList;
        /// <summary>
        /// Holds the filter value captured at the last search; replenishment, export and print read
        /// it so their output matches the searched list.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField HdnSearchType;
        protected System.Web.UI.WebControls.ObjectDataSource OdsProductList;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnAddStocks;
        protected DradeZo.Framework.Controls.OneClickButton BtnExportExcel;
        protected System.Web.UI.WebControls.Button BtnPrint;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 搜索按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            HdnSearchType.Value = radioOutOfStock.SelectedValue;
            // Goes back to page one so a new, smaller result is not shown from a page past its
            // end.
            GdvProductList.PageIndex = 0;
            GdvProductList.DataBind();
        }

        /// <summary>
        /// 商品列表行绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Shop settings decide whether thumbnails are shown and how they are sized.
            ShopConfig sc = SiteConfig.ShopConfig;
            // Only data rows with a real index carry a FillProductInfo; header, footer and pager
            // rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow && e.Row.RowIndex >= 0)
            {

                FillProductInfo product = (FillProductInfo)e.Row.DataItem;

                var exImage = (ExtendedImage)e.Row.FindControl("extendedImage");
                var hlkName = e.Row.FindControl("LnkProductName") as HyperLink;
                var lblAttribute = e.Row.FindControl("LblProductAttribute");
                // The tenth cell shows the shortage, e.g. BuyNum 8 and Stocks 3 give 5; when stock
                // exceeds purchases the negative result is shown as it is.
                e.Row.Cells[9].Text = (product.BuyNum - product.Stocks).ToString();

                // The name is cut to 30 characters with an ellipsis for display, while the tooltip
                // keeps the full name.
                hlkName.Text = StringHelper.SubString(product.ProductName, 30, "...");

                hlkName.NavigateUrl = "ProductView.aspx?GeneralID=" + product.ProductId;
         
                hlkName.ToolTip = product.ProductName;

                if (sc.IsProductListThumb)
                {
                    // Products without a thumbnail use nopic.gif. Both paths are built from the
                    // site's virtual path plus the upload folder with a trailing slash.
                    if (string.IsNullOrEmpty(product.ProductThumb))
                    {
                        exImage.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                    }
                    else
                    {
                        exImage.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), product.ProductThumb);
                    }

                    // Height takes precedence: width is applied only when height is 0, and with
                    // both 0 neither is set.
                    if (sc.ProductListThumbsHeight != 0)
                    {
                        exImage.ImageHeight = sc.ProductListThumbsHeight;
                    }
                    else if (sc.ProductListThumbsWidth != 0)
                    {
                        exImage.ImageWidth = sc.ProductListThumbsWidth;
                    }
                }

            }
        }

        /// <summary>
        /// 生成补货单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EBtnAddStocks_Click(object sender, EventArgs e)
        {
            // Does nothing when the grid shows no rows.
            if (GdvProductList.Rows.Count > 0)
            {
                string productNum = GdvProductList.SelectList.ToString();
                // SelectList holds the checked product IDs as comma-separated text; an empty value
                // means nothing was checked.
                if (string.IsNullOrEmpty(productNum))
                {
                    WriteErrMsg("请选择要补货的商品！");
                    return;
                }
                string[] productNums = GdvProductList.SelectList.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries); 

                // Reloads up to 10000 rows from offset 0 for the searched filter; only products in
                // this result can enter the list.
                IList<FillProductInfo> dct = Product.GetFillProducdtList(0, 10000, DataConverter.CLng(HdnSearchType.Value));
                StringBuilder strIDList = new StringBuilder();
                // Entries follow the order of this result, not the order of selection; the inner
                // break adds each product at most once, even if its ID was selected twice.
                foreach (FillProductInfo product in dct)
                {
                    foreach (string num in productNums)
                    {
                        if (product.ProductId == DataConverter.CLng(num))
                        {
                            // Each entry is ID, an empty field, property, 0, shortage. For
                            // example, ID 12 with property Red, BuyNum 5 and Stocks 2 gives
                            // 12,,Red,0,3; entries are joined by $.
                            strIDList.Append(product.ProductId)
                                 .Append(",,")
                                 .Append(product.Property)
                                 .Append(",0,")
                                 .Append(product.BuyNum-product.Stocks)
                                 .Append("$");
                            break;
                        }
                    }
                }

                // The trailing $ is trimmed and the list URL-encoded before redirecting to the
                // stock page in replenishment mode.
                ResponseRedirect("Stock.aspx?Action=Replenishment&IDList=" + Server.UrlEncode(strIDList.ToString().TrimEnd(new char[] { '$' })));
            }
        }

        /// <summary>
        /// 导出Excel表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            // Exports only when the grid currently shows rows; otherwise an error message is
            // shown.
            if (GdvProductList.Rows.Count > 0)
            {
                IList<FillProductInfo> dct = Product.GetFillProducdtList(0, 10000, DataConverter.CLng(HdnSearchType.Value));

                StringBuilder strExcel = new StringBuilder();

                // Clears buffered output so the download holds only the table. The attachment
                // header and xls content type make the browser save it as FillProduct.xls, encoded
                // in GB2312 for the Chinese headings.
                Response.Clear();
                Response.AppendHeader("content-disposition", "attachment;filename=FillProduct.xls");
                Response.ContentEncoding = Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/vnd.xls";
                // The workbook is an HTML table that Excel opens; the header and each data row
                // have 11 cells in the same order.
                strExcel.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                strExcel.Append("<tr>");
                NewCell(strExcel, "商品ID", "商品编号", "商品图片", "商品名称", "单位", "库存", "条型码", "规格","商品库存","购买数量","补货数量");
                strExcel.Append("</tr>");

                foreach (FillProductInfo product in dct)
                {
                    string productImg = "nopic.gif";
                    if (!string.IsNullOrEmpty(product.ProductThumb))
                    {
                        productImg = product.ProductThumb;
                    }
                    strExcel.Append("<tr>");
                    // The product number carries an Excel text number format so it is not turned
                    // into a number. The image uses an absolute URL from the host path. Both the
                    // stock column and the product-stock column show Stocks. Only the name is
                    // HTML-encoded here.
                    NewCell(strExcel, product.ProductId.ToString(), "<p style=\"vnd.ms-excel.numberformat:@\">" + product.PorudctNum + "</p>", "<img src=\"" + PEContext.Current.HostPath + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), productImg) + "\" height=\"45\"/>", "" + DataSecurity.HtmlEncode(product.ProductName) + "", product.Unit, product.Stocks.ToString(), product.BarCode, product.Property, product.Stocks.ToString(), product.BuyNum.ToString(), (product.BuyNum - product.Stocks).ToString());
                    strExcel.Append("</tr>");
                }
                Response.Write(strExcel.ToString());
                // Ends the response so the rest of the page lifecycle does not append markup to
                // the file.
                Response.End();
            }
            else 
            { WriteErrMsg("没有可导出的信息！"); }
        }
        /// <summary>
        /// 导出Excel表单单元格方法
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="values"></param>
        private void NewCell(StringBuilder sb, params string[] values)
        {
            // Appends one centred, bold, 45px-high cell per value and inserts values verbatim, so
            // callers encode any text that may hold markup.
            foreach (string value in values)
            {
                sb.Append("<td align='center' style=\"height:45px;\"><b>").Append(value).Append("</b></td>");
            }
        }

        /// <summary>
        /// 打印按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnPrint_Click(object sender, EventArgs e)
        {
            // Passes the searched filter to the print page in the query string.
            ResponseRedirect("PrintFillProducts.aspx?searchType="+HdnSearchType.Value);
        }
        
    }
}

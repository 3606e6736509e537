/*
 * Builds the rows of an admin product picker grid. For each data row, GdvProductList_RowDataBound
 * writes a price tooltip and a node link. It also writes a product name that passes the product
 * id, name and a row client id to the client-side ReturnValue function, a hover preview of the
 * thumbnail, and a property dropdown whose item values are stock counts. Page_Load stores the
 * upload directory that GetProductPic puts in front of thumbnail paths, so the row handler relies
 * on that field being set. BtnSearch_Click copies the search field and keyword into hidden fields
 * and returns the grid to its first page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI;
using DradeZo.SiteFactory.ModelControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ProductShow : AdminPage
    {
        /// <summary>
        /// Set from the site options on every load and placed between BasePath and the thumbnail
        /// path by GetProductPic.
        /// </summary>
        private string m_UpdateDir;
        protected HtmlForm form1;
        protected DropDownList DropSearchField;
        protected TextBox TxtKeyword;
        protected Button Button1;
        protected ExtendedGridView GdvProductList;
        protected ObjectDataSource OdsProductList;
        protected HiddenField HdnSearch;
        protected HiddenField HdnKeyword;
        protected HiddenField HdnProductType;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_UpdateDir = SiteConfig.SiteOption.UploadDir;
        }


        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are handled, because header, footer and pager rows have no
            // ProductDetailInfo as their DataItem.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                var productInfo = (ProductDetailInfo)e.Row.DataItem;
                var productName = e.Row.FindControl("LblProductName") as Label;
                var productPrice = e.Row.FindControl("LblProductPrice") as Label;
                // Each tooltip line is separated by the "&#13;" carriage-return entity, so each
                // price shows on its own line.
                var priceDescription = "市场参考价：" + productInfo.PriceMarket.ToString("0.00");
                priceDescription += "&#13;" + "当前零售价：" + productInfo.PriceInfo.Price.ToString("0.00");
                // The price is compared as a two-decimal string. "-1.00" means per-group prices
                // and "0.00" means the group discount rate. Any other value is one uniform member
                // price; for example, 12.5 formats as "12.50" and takes the default branch.
                switch (productInfo.PriceInfo.PriceMember.ToString("0.00"))
                {
                    case "-1.00" :
                        priceDescription += "&#13;会员价：详细设置每个会员组的价格";
                        break;
                    case "0.00" :
                        priceDescription += "&#13;会员价：使用会员组中设定的折扣比率";
                        break;
                    default :
                        priceDescription += "&#13;统一会员价格：" + productInfo.PriceInfo.PriceMember.ToString("0.00");
                        break;
                }
                // Agent prices follow the same three-way rule as member prices.
                switch (productInfo.PriceInfo.PriceAgent.ToString("0.00"))
                {
                    case "-1.00":
                        priceDescription += "&#13;代理价：详细设置每个代理商组的价格";
                        break;
                    case "0.00":
                        priceDescription += "&#13;代理价：使用代理商组中设定的折扣比率";
                        break;
                    default:
                        priceDescription += "&#13;统一代理商价格：" + productInfo.PriceInfo.PriceAgent.ToString("0.00");
                        break;
                }

                var linkImage = (LinkImage)e.Row.FindControl("LinkImageModel");

                var icon = ModelManager.GetCacheModelById(productInfo.ModelId).ItemIcon;
                
                // Falls back to Product.gif when the product's model has no icon set.
                if (string.IsNullOrEmpty(icon))
                {
                    icon = "Product.gif";
                }

                linkImage.Icon = icon;
                linkImage.IsShowLink = productInfo.LinkType != 0;

                productPrice.ToolTip = priceDescription;
                productPrice.Text = productInfo.PriceInfo.Price.ToString("0.00");
                // The node link reloads this page filtered by node; the node name is URL-encoded
                // and then HTML-encoded because it sits inside an attribute. The thumbnail URL is
                // HTML-encoded and then JS-escaped, because it lands in a JS string inside a
                // double-quoted HTML attribute.
                productName.Text = "<strong>[<a href='ProductShow.aspx?NodeID=" + productInfo.NodeId +
                                   "&NodeName=" + EncodeHtml(HttpUtility.UrlEncode(productInfo.NodeName ?? string.Empty)) + "'>" + EncodeHtml(productInfo.NodeName) + "</a>]" +
                               "</strong> " +
                               "<span style='cursor:pointer;' " +
                               "onclick='ReturnValue(" + "\"" + productInfo.ProductId + "\"" + "," + "\"" +
                               EncodeJsString(productInfo.ProductName) + "\"" + "," + "\"" + getRowIndex(e.Row.RowIndex) + "\"" + ")'" +
                               "  onmouseover=\"ShowADPreview('<img src=\\'" + EncodeJsString(EncodeHtml(GetProductPic(productInfo.ProductThumb))) +
                               "\\' width=\\'150\\'  border=\\'0\\' />')\"" +
                               "onmouseout=\"hideTooltip('dHTMLADPreview')\">" + EncodeHtml(productInfo.ProductName) + "</span>";


                // A product with properties gets a dropdown with one item per property, where each
                // item's value is that property's stock. Selecting an item calls SelectProperty. A
                // product without properties gets the text "无" in the second cell instead.
                if (!string.IsNullOrEmpty(productInfo.Properties))
                {
                    var properties = Product.GetProductPropertiesList(productInfo.Properties);
                    var drop = new DropDownList();
                    drop.ID = "DropProperty";
                    drop.Attributes.Add("onchange", "SelectProperty(this)");
                    var stocksDictionary = ProductData.GetStocksDictionary(productInfo.ProductId);

                    var lblStock = (Label)e.Row.FindControl("LblStocks");
                    // The label first shows the stock of the first property, which matches the
                    // dropdown's initially selected item.
                    lblStock.Text = stocksDictionary[properties[0]].ToString();
                    foreach (var property in properties)
                    {
                        drop.Items.Add(new ListItem(property, stocksDictionary[property].ToString()));
                    }
                    e.Row.Cells[1].Controls.Add(drop);
                }
                else
                {
                    e.Row.Cells[1].Text = "无";
                }
            }
        }

        private static string EncodeHtml(string value)
        {
            // Null or empty input becomes an empty string. Single quotes are also turned into
            // &#39;, because the generated markup uses single-quoted attributes.
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return HttpUtility.HtmlEncode(value).Replace("'", "&#39;");
        }

        private static string EncodeJsString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (c < 0x20 || c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&')
                    builder.AppendFormat("\\u{0:x4}", (int)c);
                else
                    builder.Append(c);
            }
            return builder.ToString();
        }

        private string GetProductPic(string productPic)
        {
            // An empty path gives the nopic image. A path with a leading slash is joined directly.
            // Otherwise a slash is inserted; for example, "p/x.jpg" with upload dir "Up" gives
            // BasePath + "Up/p/x.jpg".
            if (string.IsNullOrEmpty(productPic))
                return BasePath + "Images/nopic.gif";
            if (productPic.StartsWith("/", StringComparison.Ordinal))
                return BasePath + m_UpdateDir + productPic;
            return BasePath + m_UpdateDir + "/" + productPic;
        }

        private string getRowIndex(int index)
        {
            // Adds 2 to the row index and pads numbers below 10 to two digits. For example,
            // RowIndex 0 gives ClientID + "_ctl02", and RowIndex 8 gives index 10 and "_ctl10".
            index = index + 2;
            var clientId = GdvProductList.ClientID;
            if (index < 10)
            {
                clientId = clientId + "_ctl0" + index;
            }
            else
            {
                clientId = clientId + "_ctl" + index;
            }
            return clientId;
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            HdnSearch.Value = DropSearchField.SelectedValue;
            HdnKeyword.Value = TxtKeyword.Text;
            // Resetting to page 0 keeps the new search from opening on a page past the end of the
            // new results.
            GdvProductList.PageIndex = 0;
        }



    }
}

/*
 * Builds a printable restock sheet in the shop admin from a configured HTML template. On first
 * load, FormatFillProduct takes the block between the foreachstart and foreachend markers and
 * repeats it once per fill product, with each copy's placeholders filled in. GetStringStartToEnd
 * cuts that block out of the template. The finished HTML goes into a label, and the return button
 * goes back to FillProductsList.aspx.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class PrintFillProducts : AdminPage
    {
        protected ExtendedLabel lblPrintFillProduct;
        protected ExtendedButton BtnPrint;
        protected Button btnReturn;

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("FillProductsList.aspx");
        }

        /// <summary>
        /// Gets the template from the shop config and the product list from
        /// Product.GetFillProducdtList, using the searchType query value. Splices one filled copy
        /// of the template block per product back into the template.
        /// </summary>
        private string FormatFillProduct()
        {
            ShopConfig shopConfig = SiteConfig.ShopConfig;
            string srcStr = shopConfig.FillProductFormat.ToString();
            if (string.IsNullOrEmpty(srcStr))
            {
                WriteErrMsg("<li>补货单打印模板不存在！</li>", "FillProductsList.aspx");
            }
            int searchType = RequestInt32("searchType");
            IList<FillProductInfo> fillProdcuts = Product.GetFillProducdtList(0, 0x2710, searchType);
            string stringStartToEnd = GetStringStartToEnd(srcStr, "<!--foreachstart-->", "<!--foreachend-->");
            if (string.IsNullOrEmpty(stringStartToEnd))
            {
                WriteErrMsg("<li>请确认打印模板中的商品列表模块被&lt;!--foreachstart--&gt;与&lt;!--foreachend--&gt;标签包括</li>", "FillProductsList.aspx");
            }
            string itemsHtml = string.Empty;
            int index = 0;
            // Each pass appends a fresh copy of the block and then runs Replace over the whole
            // accumulated string. Earlier copies have already lost their placeholders, so only the
            // new copy gets filled.
            foreach (FillProductInfo fillProduct in fillProdcuts)
            {
                if (index != 0)
                {
                    itemsHtml = itemsHtml + stringStartToEnd;
                }
                else
                {
                    itemsHtml = stringStartToEnd;
                }
                // Products without a thumbnail show nopic.gif, resolved under the upload directory
                // like any other image.
                string imagePath = "nopic.gif";
                if (!string.IsNullOrEmpty(fillProduct.ProductThumb))
                {
                    imagePath = fillProduct.ProductThumb;
                }
                itemsHtml = itemsHtml.Replace("{$ProductID}", fillProduct.ProductId.ToString());
                itemsHtml = itemsHtml.Replace("{$ProductNum}", fillProduct.PorudctNum);
                itemsHtml = itemsHtml.Replace("{$ProductImage}", "<img src=\"" + PEContext.Current.HostPath + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), imagePath) + "\" height=\"45\"/>");
                itemsHtml = itemsHtml.Replace("{$ProductName}", fillProduct.ProductName);
                itemsHtml = itemsHtml.Replace("{$BarCode}", fillProduct.BarCode);
                itemsHtml = itemsHtml.Replace("{$Property}", fillProduct.Property);
                itemsHtml = itemsHtml.Replace("{$BuyNum}", fillProduct.BuyNum.ToString());
                itemsHtml = itemsHtml.Replace("{$Stocks}", fillProduct.Stocks.ToString());
                itemsHtml = itemsHtml.Replace("{$FillNum}", fillProduct.FillNum.ToString());
                itemsHtml = itemsHtml.Replace("{$Unit}", fillProduct.Unit);
                index++;
            }
            // Replace swaps every occurrence of the block text, markers left in place. With no
            // products, itemsHtml stays empty and the block is removed.
            srcStr = srcStr.Replace(stringStartToEnd, itemsHtml);
            return srcStr;
        }

        /// <summary>
        /// Returns the text between the first begin marker and the next end marker after it, or
        /// everything after begin if end is empty. For example, "a&lt;b&gt;x&lt;/b&gt;" with
        /// "&lt;b&gt;" and "&lt;/b&gt;" gives start 4 and end 5, so "x". If end is missing,
        /// Substring throws, the empty catch swallows it, and the result is empty.
        /// </summary>
        private string GetStringStartToEnd(string str, string begin, string end)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            try
            {
                int startIndex = str.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
                if (end.Length == 0)
                {
                    return str.Substring(startIndex, str.Length - startIndex);
                }
                int endIndex = str.IndexOf(end, startIndex, StringComparison.Ordinal);
                result = str.Substring(startIndex, endIndex - startIndex);
            }
            catch
            {
            }
            return result;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fills the label only on the first request, not on postbacks from the buttons.
            if (!base.Page.IsPostBack)
            {
                this.lblPrintFillProduct.Text = this.FormatFillProduct();
            }
        }
    }
}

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
            string str2 = string.Empty;
            int num2 = 0;
            foreach (FillProductInfo info2 in fillProdcuts)
            {
                if (num2 != 0)
                {
                    str2 = str2 + stringStartToEnd;
                }
                else
                {
                    str2 = stringStartToEnd;
                }
                string imagePath = "nopic.gif";
                if (!string.IsNullOrEmpty(info2.ProductThumb))
                {
                    imagePath = info2.ProductThumb;
                }
                str2 = str2.Replace("{$ProductID}", info2.ProductId.ToString());
                str2 = str2.Replace("{$ProductNum}", info2.PorudctNum);
                str2 = str2.Replace("{$ProductImage}", "<img src=\"" + PEContext.Current.HostPath + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), imagePath) + "\" height=\"45\"/>");
                str2 = str2.Replace("{$ProductName}", info2.ProductName);
                str2 = str2.Replace("{$BarCode}", info2.BarCode);
                str2 = str2.Replace("{$Property}", info2.Property);
                str2 = str2.Replace("{$BuyNum}", info2.BuyNum.ToString());
                str2 = str2.Replace("{$Stocks}", info2.Stocks.ToString());
                str2 = str2.Replace("{$FillNum}", info2.FillNum.ToString());
                str2 = str2.Replace("{$Unit}", info2.Unit);
                num2++;
            }
            srcStr = srcStr.Replace(stringStartToEnd, str2);
            return srcStr;
        }

        private string GetStringStartToEnd(string str, string begin, string end)
        {
            string str2 = string.Empty;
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
                str2 = str.Substring(startIndex, endIndex - startIndex);
            }
            catch
            {
            }
            return str2;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                this.lblPrintFillProduct.Text = this.FormatFillProduct();
            }
        }
    }
}

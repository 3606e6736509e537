/*
 * Outputs a JavaScript snippet that shows the visitor's cart summary when embedded in another
 * page. It finds the cart through a cookie named Cart plus the application name, loads its items,
 * and sums units and money through ConcreteProductInfo. The show query value picks one of three
 * outputs: a detailed template with a product table, a bare count, or the default template with
 * count and total.
 */
namespace DradeZo.SiteFactory.WebSite.Shop
{
    using System;
    using System.Collections.Generic;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteFactory.Web.UI;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class PackageShoppingCart : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string cartId;
            string APPName = PayOnline.GetApplicationName();
            int total = 0;//统计购物车商品数量
            decimal money = 0;//购物车金额合计
            StringBuilder productList = new StringBuilder();
            //输出格式
            string show = string.Empty;
            // show is set only to detail or num, compared case-insensitively; any other value, or
            // none, leaves it empty and selects the default template.
            string requestedShow = Request.QueryString["show"] ?? string.Empty;
            if (string.Compare(requestedShow, "detail", StringComparison.OrdinalIgnoreCase) == 0)
            {
                show = "detail";
            }
            else if (string.Compare(requestedShow, "num", StringComparison.OrdinalIgnoreCase) == 0)
            {
                show = "num";
            }
            // Without the cookie the loop is skipped, and a count of 0 and a total of 0.00 are
            // output.
            if (Request.Cookies["Cart" + APPName] != null)
            {
                //如果有购物车cookie则直接读取购物车cookie的CartID
                cartId = Request.Cookies["Cart" + APPName]["CartID"];
                IList<ShoppingCartInfo> shoppingCartInfo;
                string productName;
                shoppingCartInfo = ShoppingCart.GetList(0, 0, 4, cartId);
                bool isDetailLink = false;
                if (PEContext.Current.User.PurviewInfo != null)
                {
                    UserPurviewInfo upi = PEContext.Current.User.PurviewInfo;
                    // The detail-link flag stays false unless the user has purview info that
                    // grants this permission.
                    isDetailLink = UserPermissions.CheckPurview(CheckCode.管理商城商品详细_查看, upi);
                }
                foreach (ShoppingCartInfo sci in shoppingCartInfo)
                {
                    int quantity = sci.Quantity;
                    AbstractItemInfo aii = new ConcreteProductInfo(quantity, sci.Property, sci.ProductInfomation, PEContext.Current.User.UserInfo, false, false, isDetailLink);
                    aii.GetItemInfo();
                    // total counts units, not lines: items with quantities 3 and 2 give 5.
                    money += aii.SubTotal;
                    total += quantity;
                    if (show == "detail")
                    {
                        productName = sci.ProductInfomation.ProductName;
                        // The cell shows the name cut to at most 8 characters, and the full name
                        // goes into alt. Both are HTML-encoded, then JavaScript-string-encoded,
                        // because the row ends up inside the single-quoted document.write string.
                        productList.Append("<tr><td alt=\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(productName)) + "\">" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(productName.Substring(0, productName.Length > 8 ? 8 : productName.Length))) + "</td><td>" + quantity + "</td></tr>");
                    }
                }
            }
			string cartHtml = "";
            if (show == "detail")
            {
                // N2 formats money with two decimals and group separators, for example 1234.5 as
                // 1,234.50 under a culture that uses commas.
                cartHtml = GetGlobalDynamicPage("Shop_PackageShoppingCart_ShoppingCart_Detail").Replace("{$cartNum}", total.ToString()).Replace("{$total}", money.ToString("N2")).Replace("{$productList}", productList.ToString());
            }
            else if (show == "num")
            {
                // In num mode cartHtml stays empty, so the write after this branch also emits an
                // empty document.write call.
                Response.Write("document.write('" + total.ToString() + "');");
            }
            else
            {
                cartHtml = GetGlobalDynamicPage("Shop_PackageShoppingCart_ShoppingCart").Replace("{$cartNum}", total.ToString()).Replace("{$total}", money.ToString("N2"));
            }
            Response.Write("document.write('" + cartHtml + "');");
            // Ending the response keeps the page's own markup out of the script output.
            Response.End();
        }
    }
}

/*
 * Answers a script request with JavaScript that writes a cart summary into the calling page. The
 * cart is found through a cookie named "Cart" followed by the application name. Each item's
 * subtotal comes from ConcreteProductInfo, which is told whether the user holds the
 * product-service purview. The show query value picks the output: a detail template with product
 * rows, the bare item count, or a template with count and total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Shop
{
	public partial class PackageShoppingCart : BasePage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string cartId;
			string currency = PayOnline.GetApplicationName();
			int num = 0;
			decimal price = 0;
			StringBuilder sb = new StringBuilder();
			
			string show = string.Empty;
			// Matching is case-insensitive, so "DETAIL" also works. Any other or missing value
			// leaves show empty, which selects the plain summary.
			string mark = Request.QueryString["show"] ?? string.Empty;
			if (string.Compare(mark, "detail", StringComparison.OrdinalIgnoreCase) == 0)
			{
				show = "detail";
			}
			else if (string.Compare(mark, "num", StringComparison.OrdinalIgnoreCase) == 0)
			{
				show = "num";
			}

			//绑定购物车数据 
			if (Request.Cookies["Cart" + currency] != null)
			{
				cartId = Request.Cookies["Cart" + currency]["CartID"];
				IList<Model.Shop.ShoppingCartInfo> list = ShoppingCart.GetList(0, 0, 4, cartId);

				bool checkIsService = false;
				// Without purview info the service flag stays false for every item.
				if (PEContext.Current.User.PurviewInfo != null)
				{
					UserPurviewInfo purview = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
					checkIsService = UserPermissions.CheckPurview(CheckCode.ProductIsService, purview);
				}

				foreach (Model.Shop.ShoppingCartInfo item in list)
				{
					int quantity = item.Quantity;
					ConcreteProductInfo ci = new ConcreteProductInfo(quantity, item.Property, item.ProductInfomation, (UserInfo)PEContext.Current.User.UserInfo, false, false, checkIsService);
					ci.GetItemInfo();
					price += ci.SubTotal;
					num += quantity;

					if (show == "detail")
					{
						var name = item.ProductInfomation.ProductName ?? string.Empty;
						// Names longer than eight characters are cut, so a twelve-character name
						// shows only its first eight, while the full name goes into the alt
						// attribute. Both are HTML-encoded and then escaped for the single-quoted
						// JavaScript string they end up in.
						var shortName = name.Substring(0, name.Length > 8 ? 8 : name.Length);
						sb.Append("<tr><td alt=\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(name)) + "\">" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(shortName)) + "</td><td>" + quantity + "</td></tr>");
					}
					
				}
			}

			string msg = "";
			if (show == "detail")
			{
				msg =  GetGlobalDynamicPage("Shop_PackageShoppingCart_ShoppingCart_Detail").Replace("{$cartNum}", num.ToString()).Replace("{$total}", price.ToString("N2")).Replace("{$productList}",sb.ToString());
			}
			else if (show == "num")
			{
				// msg stays empty in this branch, so the write below adds an empty document.write
				// after the count.
				Response.Write("document.write('" + num.ToString() + "');");
			}
			else
			{
				msg = GetGlobalDynamicPage("Shop_PackageShoppingCart_ShoppingCart").Replace("{$cartNum}", num.ToString()).Replace("{$total}", price.ToString("N2"));
			}
			Response.Write("document.write('" + msg + "');");
			// Ends the response so that no page markup follows the script.
			Response.End();
		}
	}
}

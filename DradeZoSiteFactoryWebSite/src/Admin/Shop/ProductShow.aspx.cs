/*
 * Renders each product row of an admin picker grid and handles its search box. Row binding builds
 * a price tooltip, the model icon, a node link, and a product name whose click calls the
 * client-side ReturnValue with the product id, the name and a client row id. It also adds a
 * property dropdown whose option values are per-property stock. Thumbnail paths rely on the upload
 * directory that Page_Load stores. Search copies the chosen field and keyword into hidden fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
	public partial class ProductShow : Web.UI.AdminPage
	{
		/// <summary>
		/// Upload directory read on every request; GetProductPic places it between BasePath and the
		/// thumbnail path.
		/// </summary>
		private string m_UpdateDir;

		protected void Page_Load(object sender, EventArgs e)
		{
			m_UpdateDir = SiteConfig.UploadFilesConfig.UploadDir;
		}

		#region 绑定商品数据
		protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
		{

			// Header, footer and pager rows are skipped because only data rows carry a
			// ProductDetailInfo.
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				var model = (ProductDetailInfo)e.Row.DataItem;


				var lblProductName = e.Row.FindControl("LblProductName") as Label;
				var lblProductPrice = e.Row.FindControl("LblProductPrice") as Label;

				//市场参考价
				var priceTitle = "市场参考价：" + model.PriceMarket.ToString("0.00");

				// Each tooltip part after the first is prefixed with &#13;, a carriage-return
				// character reference used as the separator.
				priceTitle += "&#13;当前零售价：" + model.PriceInfo.Price.ToString("0.00");

				//会员
				switch (model.PriceInfo.PriceMember.ToString("0.00"))
				{
					// The member price is matched on its two-decimal text. -1 means each member
					// group has its own price, and 0 means the group discount rate applies. Any
					// other value is one shared price; for example 88.5 is shown as "88.50".
					case "-1.00":
						priceTitle += "&#13;会员价：详细设置每个会员组的价格";
						break;
					case "0.00":
						priceTitle += "&#13;会员价：使用会员组中设定的折扣比率";
						break;
					default:
						priceTitle += "&#13;统一会员价格：" + model.PriceInfo.PriceMember.ToString("0.00");
						break;
				}

				//代理商
				switch (model.PriceInfo.PriceAgent.ToString("0.00"))
				{
					// Same three-way rule as the member price, applied to the agent price.
					case "-1.00":
						priceTitle += "&#13;代理价：详细设置每个代理商组的价格";
						break;
					case "0.00":
						priceTitle += "&#13;代理价：使用代理商组中设定的折扣比率";
						break;
					default:
						priceTitle += "&#13;统一代理商价格：" + model.PriceInfo.PriceAgent.ToString("0.00");
						break;
				}

				var imageModel = (LinkImage)e.Row.FindControl("LinkImageModel");
				var pic = ModelManager.GetCacheModelById(model.ModelId).ItemIcon;
				// Models without an item icon fall back to Product.gif.
				if (string.IsNullOrEmpty(pic))
					pic = "Product.gif";
				imageModel.Icon = pic;
				// The link marker is shown only when LinkType is non-zero.
				imageModel.IsShowLink = (model.LinkType != 0);

				lblProductPrice.ToolTip = priceTitle;
				lblProductPrice.Text = model.PriceInfo.Price.ToString("0.00");
				// Each value is encoded for the context it lands in. The node name is URL-encoded
				// and then attribute-encoded for the query string. Onclick arguments are
				// JavaScript-string-encoded and then attribute-encoded. The thumbnail URL is
				// attribute-encoded for the img tag, JavaScript-encoded for the single-quoted
				// script string, and attribute-encoded again for the double-quoted onmouseover
				// attribute.
				lblProductName.Text = @"<strong>[<a href='ProductShow.aspx?NodeID=" + model.NodeId + "&NodeName=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(model.NodeName)) + "'>"
										+ HttpUtility.HtmlEncode(model.NodeName) +
					"</a>]</strong>" +
					" <span style='cursor:pointer;' onclick='ReturnValue(\"" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(model.ProductId))) + "\",\"" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(model.ProductName)) + "\",\"" +
					getRowIndex(e.Row.RowIndex) +
					"\")'  onmouseover=\"ShowADPreview('<img src=\\'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlAttributeEncode(GetProductPic(model.ProductThumb)))) + "\\' width=\\'150\\'  border=\\'0\\' />')\""
					+ "onmouseout=\"hideTooltip('dHTMLADPreview')\">" + HttpUtility.HtmlEncode(model.ProductName) + "</span>";



				//商品属性
				if (!string.IsNullOrEmpty(model.Properties))
				{
					// The stock label shows the first property's stock. Each dropdown option
					// carries its own stock as its value, so SelectProperty can read it on change.
					var properties = Product.GetProductPropertiesList(model.Properties);
					var dropProperty = new DropDownList { ID = "DropProperty" };
					dropProperty.Attributes.Add("onchange", "SelectProperty(this)");
					var stocksDic = ProductData.GetStocksDictionary(model.ProductId);
					var labStocks = (Label)e.Row.FindControl("LblStocks");
					labStocks.Text = stocksDic[properties[0]].ToString();
					foreach (var s in properties)
					{
						dropProperty.Items.Add(new ListItem(s, stocksDic[s].ToString()));
					}
					e.Row.Cells[1].Controls.Add(dropProperty);
				}
				else
				{
					// Products without properties get the text "无" in the second cell instead of a
					// dropdown.
					e.Row.Cells[1].Text = "无";
				}
			}
		}
		#endregion

		/// <summary>
		/// Joins the thumbnail path to BasePath and the upload directory, adding a slash only when
		/// the path lacks one. For example, "a/b.jpg" with upload dir "UploadFiles" gives BasePath
		/// + "UploadFiles/a/b.jpg", and "/a/b.jpg" gives the same path without a doubled slash.
		/// </summary>
		private string GetProductPic(string productPic)
		{
			if (string.IsNullOrEmpty(productPic))
			{
				return BasePath + "Images/nopic.gif";
			}
			else if (productPic.StartsWith("/", StringComparison.Ordinal))
			{
				return BasePath + m_UpdateDir + productPic;
			}
			return BasePath + m_UpdateDir + "/" + productPic;
		}

		/// <summary>
		/// Builds a row's client id from the grid ClientID plus "_ctl" and the row index offset by
		/// 2, padded to two digits. Row 0 gives "_ctl02" and row 8 gives "_ctl10".
		/// </summary>
		private string getRowIndex(int index)
		{
			index += 2;
			string rowIndex = GdvProductList.ClientID;
			if (index < 10)
			{
				rowIndex = rowIndex + "_ctl0" + index;
			}
			else
			{
				rowIndex = rowIndex + "_ctl" + index;
			}
			return rowIndex;
		}

		#region 搜索
		protected void BtnSearch_Click(object sender, EventArgs e)
		{
			HdnSearch.Value = DropSearchField.SelectedValue; ;
			HdnKeyword.Value = TxtKeyword.Text; ;
			// The page index returns to the first page so a new filter does not leave the grid on
			// a page past the end of its results.
			GdvProductList.PageIndex = 0;
		}
		#endregion
	}
}

/*
 * Lets a visitor register interest in an out-of-stock product. On first load it shows a link to
 * the product named by the productId query value, fills in the email of a signed-in user, and
 * fills in the quantity from Num. Every load, postbacks included, stores a new ten-character code
 * in session. The submit handler checks the entered code and builds a log record from the form and
 * the request. It adds the record only when none exists yet for that product and email.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll;

using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite
{
	public partial class OutOfStockLogs : DynamicPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if (Page.IsPostBack == false)
			{
				if (RequestInt32("productId") > 0)
				{
					int productId = Convert.ToInt32(Request.QueryString["productId"]);
					if (productId > 0)
					{
						ProductInfo product = Product.GetProductById(productId);
						HyperLinkProductName.ForeColor = Color.Red;
						HyperLinkProductName.Text = HttpUtility.HtmlEncode(product.ProductName);
						// For example, a VirtualPath of "/" and product 12 give "/Item/12.aspx".
						HyperLinkProductName.NavigateUrl = SiteConfig.SiteInfo.VirtualPath + "Item/" + product.ProductId + ".aspx";
						HyperLinkProductName.Target = "_Blank";

						if (string.IsNullOrEmpty(PEContext.Current.User.UserName) == false)
						{
							TxtEmail.Text = PEContext.Current.User.UserInfo.Email;
						}
					}
				}

				if (RequestInt32("Num") > 0)
				{
					txtNum.Text = Request.QueryString["Num"];
				}
			}

			// This runs on postbacks too, and Page_Load comes before the click event, so the
			// session value the click handler reads was set earlier in the same request.
			GetValidateCode();
		}

		protected string GetValidateCode()
		{
			int i;
			char c;
			string str = "";
			Random ra = new Random();
			ra.Next();
			ra.Next();
			for (int j = 0; j < 10; j++)
			{
				// The parity of i picks the character. An even i gives the digit i % 10, which is
				// itself even, so 14 gives '4'. An odd i gives 'a' plus i % 26, which is an odd
				// offset, so 37 gives 'l'.
				i = ra.Next();
				if (i % 2 == 0)
					c = (char)('0' + (char)(i % 10));
				else
					c = (char)('a' + (char)(i % 26));
				str = str + c;
			}
			Session["ValidateCode"] = str;
			return str;
		}

		protected void btnOutOfStockLog_Click(object sender, EventArgs e)
		{
			string vCode = (string)Session["ValidateCode"];
			if (string.IsNullOrEmpty(vCode))
				WriteErrMsg("<li>验证码已过期，请刷新再输入。</li>");

			if (string.Compare(TxtValidateCode.Text.Trim(), VcodeLogin.ValidateCodeValue, StringComparison.OrdinalIgnoreCase) != 0)
				WriteErrMsg("<li>您输入的验证码和系统产生的不一致，请重新输入。</li>");

			OutOfStockLogInfo log = new OutOfStockLogInfo();
			// Anonymous visitors are logged with UserId 0.
			if (string.IsNullOrEmpty(PEContext.Current.User.UserName) == false)
			{
				log.UserId = PEContext.Current.User.UserId;
			}
			else
			{
				log.UserId = 0;
			}

			log.ProductId = RequestInt32("productId");
			log.Mobile = DataSecurity.FilterBadChar(TxtMobile.Text);
			log.Email = DataSecurity.FilterBadChar(TxtEmail.Text);
			log.InputTime = DateTime.Now;
			log.IP = Request.UserHostAddress;
			log.EmailStatus = 0;
			log.MobileStatus = 0;
			log.OrderNum = DataConverter.CLng(txtNum.Text);
			// A quantity of zero or less is stored as 1.
			if (DataConverter.CLng(txtNum.Text) > 0)
			{
				log.OrderNum = DataConverter.CLng(txtNum.Text);
			}
			else
			{
				log.OrderNum = 1;
			}

			// The lookup uses the raw email text, while the stored record holds the filtered text.
			if (OutOfStockLog.OutOfStockIsExist(RequestInt32("productId"), TxtEmail.Text) == false)
			{
				if (OutOfStockLog.AddOutOfStock(log))
				{
					WriteSuccessMsg("缺货登记成功！");
				}
				else
				{
					WriteErrMsg("缺货登记错误！");
				}
			}
			else
			{
				WriteErrMsg("该邮件地址已经进行了缺货登记！");
			}
		}
	}
}

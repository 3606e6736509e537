/*
 * Lets a visitor register interest in an out-of-stock product and a wanted quantity. On the first
 * load, Page_Load builds a link to the product from the productId and Property query values and
 * prefills the signed-in user's email and the Num quantity. On every load it stores a fresh random
 * check code in session through GetValidateCode. The button handler checks the entered code,
 * builds an OutOfStockLogInfo from the form and query string, and saves it only when no log exists
 * yet for that product and email.
 */
namespace DradeZo.SiteFactory.WebSite
{
    using System;
    using System.Security.Cryptography;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Drawing;
    using System.Web;

    public partial class OutOfStockLogs : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Prefilling happens only on the first request, so postbacks keep what the user typed.
            if (!Page.IsPostBack)
            {
                if (BasePage.RequestInt32("productId") > 0)
                {
                    int id = Convert.ToInt32(Page.Request.QueryString["productId"]);
                    if (id > 0)
                    {
                        ProductInfo pi = Product.GetProductById(id);
                        HyperLinkProductName.ForeColor = Color.Red;
                        // The link text is the product name, a non-breaking space, then the
                        // HTML-encoded Property query value.
                        HyperLinkProductName.Text = pi.ProductName + "&nbsp;" + HttpUtility.HtmlEncode(BasePage.RequestString("Property"));
                        HyperLinkProductName.NavigateUrl = SiteConfig.SiteInfo.VirtualPath + "Item/" + pi.ProductId + ".aspx";
                        HyperLinkProductName.Target = "_Blank";
                        // An empty UserName marks an anonymous visitor, whose email box is left
                        // blank.
                        if (!string.IsNullOrEmpty(PEContext.Current.User.UserName))
                        {
                            TxtEmail.Text = PEContext.Current.User.UserInfo.Email;
                        }
                    }
                }
                if (BasePage.RequestInt32("Num") > 0)
                {
                    txtNum.Text = Page.Request.QueryString["Num"];
                }
            }
            // This runs on every request, postbacks included, and before the button's click
            // handler, so Session["ValidateCode"] is replaced with a new code each time.
            GetValidateCode();
        }
		
		/// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns>验证码</returns>
        protected string GetValidateCode()
        {
            int number;
            char code;
            string checkCode = "";
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < 10; i++)
                {
                    random.GetBytes(buffer);
                    // Masking with int.MaxValue clears the sign bit, so number is never negative
                    // and both remainders below stay in range. Even values give a digit and odd
                    // values give a lowercase letter: 42 gives '2', and 37 gives 37 % 26 = 11,
                    // which is 'l'.
                    number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                    if (number % 2 == 0)
                        code = (char)('0' + (char)(number % 10));
                    else
                        code = (char)('a' + (char)(number % 26));
                    checkCode += code.ToString();
                }
            }
            // The ten-character code is kept in session under ValidateCode, the key the click
            // handler reads.
            Session["ValidateCode"] = checkCode;
            return checkCode;
        }

        /// <summary>
        /// 缺货登记按钮事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void btnOutOfStockLog_Click(object sender, EventArgs e)
        {
            string validateCode = (string)Session["ValidateCode"];
            if (string.IsNullOrEmpty(validateCode))
            {
                this.WriteErrMsg("<li>验证码已过期，请刷新再输入。</li>", "");
            }
            //验证码不正确
            if (string.Compare(TxtValidateCode.Text.Trim(), VcodeLogin.ValidateCodeValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                this.WriteErrMsg("<li>您输入的验证码和系统产生的不一致，请重新输入。</li>", "");
			}
			OutOfStockLogInfo osLog = new OutOfStockLogInfo();
            // Anonymous registrations are stored with UserId 0.
            if (!string.IsNullOrEmpty(PEContext.Current.User.UserName))
            {
                osLog.UserId = PEContext.Current.User.UserId;
            }
            else
            {
                osLog.UserId = 0;
            }
            osLog.ProductId = BasePage.RequestInt32("productId");
            osLog.Mobile = DataSecurity.FilterBadChar(TxtMobile.Text);
            osLog.Email = DataSecurity.FilterBadChar(TxtEmail.Text);
            osLog.InputTime = DateTime.Now;
            osLog.IP = Page.Request.UserHostAddress;
            osLog.EmailStatus = 0;
            osLog.MobileStatus = 0;
            osLog.OrderNum = DataConverter.CLng(txtNum.Text);
            osLog.Property = BasePage.RequestString("Property");
            // A quantity that does not convert to a positive number is stored as 1: "3" stays 3,
            // while "0" becomes 1.
            if (DataConverter.CLng(txtNum.Text) > 0)
            {
                osLog.OrderNum = DataConverter.CLng(txtNum.Text);
            }
            else
            {
                osLog.OrderNum = 1;
            }
            // Duplicates are refused per product id and email pair, so only a new pair reaches
            // AddOutOfStock.
            if (OutOfStockLog.OutOfStockIsExist(BasePage.RequestInt32("productId"), TxtEmail.Text) == false)
            {
                if (OutOfStockLog.AddOutOfStock(osLog) == true)
                {
                    this.WriteSuccessMsg("缺货登记成功！", "");
                }
                else
                {
                    this.WriteErrMsg("缺货登记错误！", "");
                }
            }
            else
            {
                this.WriteErrMsg("该邮件地址已经进行了缺货登记！", "");
            }
        }
    }
}

/*
 * Error page that shows a message and a way back, all read from HttpContext.Items, so the values
 * must be stored there earlier in the same request or they come back null. PageFileName picks the
 * template from the Action query value. Page_Load chooses between a close link, a back link, a
 * given return URL or a tips text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class ShowError : DynamicPage
    {
        public ShowError()
        {
            Page.Title = Resources.DynamicPageResources.Prompt_ShowError_Page;
            //设置当前语言
            LanguageType = HttpContext.Current.Items["Culture"] as string;
        }

        protected override string PageFileName
        {
            get
            {
                // Action=User selects ShowUserError; any other value, or none, selects ShowError.
                if (RequestString("Action") == "User")
                    return "ShowUserError";
                else
                    return "ShowError";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LtrErrorMessage.Text = HttpContext.Current.Items["ErrorMessage"] as string;
            string returnUrl = HttpContext.Current.Items["ReturnUrl"] as string;
            string strMessageTips = HttpContext.Current.Items["MessageTips"] as string;
            // With neither a return URL nor tips, the link is built from the referrer; when tips
            // exist they win and any return URL is ignored.
            if ((string.IsNullOrEmpty(returnUrl)) && (string.IsNullOrEmpty(strMessageTips)))
            {
                if (Request.UrlReferrer == null)
                {
                    // There is no referrer, as when the page was opened directly, so the link
                    // closes the window instead of going back.
                    LnkReturnUrl.Text = Resources.DynamicPageResources.Common_Close;
                    LnkReturnUrl.NavigateUrl = "javascript:window.close();";
                }
                else
                {
                    LnkReturnUrl.NavigateUrl = "javascript:history.back();";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(strMessageTips))
                {
                    // Absolute and javascript targets are used as given; a relative one such as
                    // Shop/Cart.aspx goes through CombineRawurl.
                    if ((returnUrl.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)) || (returnUrl.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)) || (returnUrl.StartsWith("javascript:", StringComparison.CurrentCultureIgnoreCase)))
                        LnkReturnUrl.NavigateUrl = returnUrl;
                    else
                        LnkReturnUrl.NavigateUrl = CombineRawurl(returnUrl);
                }
                else
                {
                    LnkReturnUrl.Visible = false;
                    MessageTipsLiteral.Text = strMessageTips;
                }
            }
        }
    }
}

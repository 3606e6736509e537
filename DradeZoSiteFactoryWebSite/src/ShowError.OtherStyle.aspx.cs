/*
 * Renders an error page whose message, return URL and tips are read from HttpContext.Items. The
 * constructor sets the title and takes the language from the "Culture" item; PageFileName picks
 * ShowUserError or ShowError from the Action parameter. Page_Load then picks one of three link
 * modes: with neither ReturnUrl nor tips, a close or back link; with a ReturnUrl alone, a link to
 * it; with any tips, the link is hidden and the tips shown instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class ShowError : DynamicPage
    {
        protected override string PageFileName
        {
            get
            {
                if (RequestString("Action") == "User")
                {
                    return "ShowUserError";
                }
                else
                {
                    return "ShowError";
                }
            }
        }

        public ShowError()
        {
            Page.Title = BasePage.GetGlobalDynamicPage("Prompt_ShowError_Page");
            base.LanguageType = System.Web.HttpContext.Current.Items["Culture"] as string;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LtrErrorMessage.Text = System.Web.HttpContext.Current.Items["ErrorMessage"] as string;
            string returnUrl = System.Web.HttpContext.Current.Items["ReturnUrl"] as string;
            string messageTips = System.Web.HttpContext.Current.Items["MessageTips"] as string;
            if (string.IsNullOrEmpty(returnUrl) && string.IsNullOrEmpty(messageTips))
            {
                // With no referrer there is no page to go back to, so the link closes the window
                // instead.
                if (Request.UrlReferrer == null)
                {
                    LnkReturnUrl.Text = BasePage.GetGlobalDynamicPage("Common_Close");
                    LnkReturnUrl.NavigateUrl = "javascript:window.close();";
                }
                else
                {
                    LnkReturnUrl.NavigateUrl = "javascript:history.back();";
                }
            }
            else if (string.IsNullOrEmpty(messageTips))
            {
                // Absolute http or https URLs and javascript: targets pass through unchanged,
                // matched case-insensitively; anything else, such as a relative path, goes through
                // CombineRawurl.
                if (returnUrl.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) ||
                   returnUrl.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) ||
                   returnUrl.StartsWith("javascript:", StringComparison.CurrentCultureIgnoreCase))
                {
                    LnkReturnUrl.NavigateUrl = returnUrl;
                }
                else
                {
                    LnkReturnUrl.NavigateUrl = BasePage.CombineRawurl(returnUrl);
                }
            }
            else
            {
                LnkReturnUrl.Visible = false;
                MessageTipsLiteral.Text = messageTips;
            }
        }
    }
}

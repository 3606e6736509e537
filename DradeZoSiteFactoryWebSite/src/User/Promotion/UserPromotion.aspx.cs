/*
 * Shows a signed-in user a personal registration link and a button that copies it. Page_Load sets
 * the title on the first load only. On every request it checks that the user's account exists,
 * then rebuilds both literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public class UserPromotion : UserPage
    {
        protected Literal Literal2;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Literal Literal1;
        protected Literal Literal3;
        protected Literal Literal4;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitGetCode;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_UserPromotion_Title;
            }
            if (!UserAccount.Exists(PEContext.Current.User.UserName))
            {
                WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx");
            }
            // The button is emitted as raw HTML. Its onclick selects the element named getCode,
            // copies the selection with document.execCommand('Copy'), then alerts a localized
            // message. Both button texts come from page resources.
            LitBtn.Text = "<input type='button' value='"+Resources.DynamicPageResources.User_Promotion_PromotionShow_12+"' onclick=\"getCode.select();document.execCommand('Copy');alert('" + Resources.DynamicPageResources.User_Promotion_PromotionShow_13 + "')\" />";
            // For user ID 42 the link ends in "Register.aspx?userId=42".
            LitGetCode.Text = FullBasePath + "Register.aspx?userId=" + PEContext.Current.User.UserId;
        }
    }
}

/*
 * Lets a signed-in user list promotion results in a grid and shows each row's state as localized
 * text. Page_Load runs on every request. On the first load it sets the title. On every load it
 * checks that the user's account exists and copies the current user name into a hidden field. The
 * search button rebinds the grid. As each data row binds, the grid's state code is translated.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public class RegisterPromotionQuery :UserPage
    {
        protected Literal Literal4;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Literal LitStart;
        protected DradeZo.Framework.Controls.DatePicker DpkStartDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkStartDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateStartDate;
        protected Literal Literal1;
        protected DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkEndDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateEndDate;
        protected Button BtnSearch;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvPromotionQuery;
        protected ObjectDataSource OdsSearch;
        protected HiddenField HdnUserName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The title is assigned only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_RegisterPromotionQuery_Title;
            }
            // This check runs on every request, postbacks included. If the account is missing,
            // WriteErrMsg is passed a localized message and Account.aspx.
            if (!UserAccount.Exists(PEContext.Current.User.UserName))
            {
                WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx");
            }
            // This runs after the account check on every request, so the field is refilled with
            // the signed-in user's name on each postback too.
            HdnUserName.Value = PEContext.Current.User.UserName;
        }

        protected void BtnSearch_Click(object sender, EventArgs e)  //搜索
        {
            // Rebinding makes the grid fetch and render its rows again from its data source.
            EgvPromotionQuery.DataBind();
        }

        protected void EgvPromotionQuery_RowDataBound(object sender, GridViewRowEventArgs e)    //每行数据绑定
        {
            // Header, footer and pager rows are skipped, because only data rows contain the
            // ELblState label.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ExtendedLabel eLblState = (ExtendedLabel)e.Row.FindControl("ELblState");   //推广效果的状态
                // State code "0" becomes the off text and "1" becomes the on text. Any other
                // value, such as "2", is left unchanged.
                switch (eLblState.Text)
                {
                    case "0":
                        eLblState.Text = Resources.DynamicPageResources.User_Promotion_RegisterPromotionQuery_StateOFF;
                        break;
                    case "1":
                        eLblState.Text = Resources.DynamicPageResources.User_Promotion_RegisterPromotionQuery_StateON;
                        break;
                }
            }  
        }
    }
}

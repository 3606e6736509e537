/*
 * Shows the signed-in user's promotion balance, lets them apply for a payment of a typed amount,
 * and lists their earlier applications. On every request, Page_Load reports an error pointing to
 * Account.aspx if the user has no account record. It then sets the tab layout from the monthly-pay
 * setting, fills the current and available balance labels, and decides whether the unit-amount
 * label is shown. BtnAction_Click submits a new ApplyGatheringInfo through ApplyGathering.Add,
 * which returns an outcome code that CreatMessage turns into the success or error text. The
 * application grid shows each stored state as text, and BtnSearch_Click rebinds it.
 */
namespace DradeZo.SiteFactory.WebSite.User.Promotion
{

    public class GatheringDetail : DradeZo.SiteFactory.Web.UI.UserPage
    {
        protected System.Web.UI.WebControls.Literal LitTitle;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.Localize Localize12;
        protected System.Web.UI.WebControls.Localize Localize13;
        protected System.Web.UI.HtmlControls.HtmlTableCell TabTitle2;
        protected System.Web.UI.WebControls.Localize Localize14;
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvGatheringDetail;
        protected System.Web.UI.WebControls.ObjectDataSource OdsGahteringDetail;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvApplyGathering;
        protected System.Web.UI.WebControls.ObjectDataSource OdsApplyGathering;
        protected System.Web.UI.WebControls.HiddenField HdnKey;
        protected System.Web.UI.WebControls.HiddenField HdnState;
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.Label LblCurrentBalance;
        protected System.Web.UI.WebControls.Localize Localize6;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.WebControls.Label LblAvailableBalance;
        protected System.Web.UI.WebControls.Localize Localize3;
        protected System.Web.UI.WebControls.Localize Localize4;
        protected System.Web.UI.WebControls.TextBox TxtMoney;
        protected System.Web.UI.WebControls.Localize Localize5;
        protected System.Web.UI.WebControls.Button BtnAction;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Localize Localize16;
        protected DradeZo.Framework.Controls.RegexValidator Vmoney;
        protected System.Web.UI.WebControls.Localize Localize10;
        protected DradeZo.Framework.Controls.DatePicker DpkStartDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkStartDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateStartDate;
        protected System.Web.UI.WebControls.Localize Localize11;
        protected DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkEndDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateEndDate;
        protected System.Web.UI.WebControls.Button BtnSearch;
        protected System.Web.UI.WebControls.Label LblMinimumAmount;
        protected System.Web.UI.WebControls.Label LblUnitAmount;

        /// <summary>
        /// Set again on every load from IsPayMonthly: 2 when monthly pay is on and TabTitle2 is
        /// hidden, otherwise 3 with the tab shown.
        /// </summary>
        protected int ShowPayMonthly = 3;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!base.IsPostBack)
            {
                base.Page.Title = Resources.DynamicPageResources.User_Promotion_GatheringDetail_Title;
            }
            if (!DradeZo.SiteFactory.Bll.Promotion.UserAccount.Exists(DradeZo.Framework.Components.PEContext.Current.User.UserName))
            {
                this.WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx");
            }
            string sPayMonthly = DradeZo.Framework.Components.SiteConfig.PromotionConfig.IsPayMonthly;
            // This is an exact, case-sensitive string comparison, so "True" or "TRUE" is treated
            // the same as off.
            if (sPayMonthly == "true")
            {
                ShowPayMonthly = 2;
                TabTitle2.Visible = false;
            }
            else
            {
                ShowPayMonthly = 3;
                TabTitle2.Visible = true;
            }
            // The balances are recomputed on every request, postbacks included.
            decimal balance = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetUserNameBalance(DradeZo.Framework.Components.PEContext.Current.User.UserName);
            this.LblCurrentBalance.Text = balance.ToString("0.00");
            // The available balance is derived from the current balance just read, through
            // GetAvailableBalance, rather than looked up separately.
            this.LblAvailableBalance.Text = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetAvailableBalance(balance).ToString("0.00");
            this.HdnKey.Value = DradeZo.Framework.Components.PEContext.Current.User.UserName;
            // When unit amounts are disabled in the promotion config, LblUnitAmount is hidden;
            // otherwise it is shown.
            bool showUnitAmount = DradeZo.Framework.Components.SiteConfig.PromotionConfig.IsEnabledUnitAmount;
            if (showUnitAmount)
            {
                this.LblUnitAmount.Visible = true;
            }
            else
            {
                this.LblUnitAmount.Visible = false;
            }
        }

        protected void BtnAction_Click(object sender, System.EventArgs e)
        {
            int msgCosd = 0;
            // The typed text is converted with CDecimal. A new application always starts in state
            // 0, stamped with the server's local time. Add returns success or failure and also
            // reports an outcome code through msgCosd, and that code drives the message in both
            // branches.
            if (DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.Add(new DradeZo.SiteFactory.Model.Promotion.ApplyGatheringInfo
            {
                Amount = DradeZo.Framework.Common.DataConverter.CDecimal(this.TxtMoney.Text),
                UserName = DradeZo.Framework.Components.PEContext.Current.User.UserName,
                CreateTime = System.DateTime.Now,
                State = 0
            }, out msgCosd))
            {
                this.WriteSuccessMsg(this.CreatMessage(msgCosd));
            }
            else
            {
                this.WriteErrMsg(this.CreatMessage(msgCosd));
            }
        }

        /// <summary>
        /// Maps Add's outcome code to user text. Codes 0, 1 and 4 are fixed resource strings. Code
        /// 2 appends the configured minimum, so a MinimumAmount of 100 gives the text, then
        /// "100.00", the currency word and "！". Code 3 places the unit amount between two resource
        /// strings. Any other code returns an empty string.
        /// </summary>
        private string CreatMessage(int msgCosd)
        {
            // Both limits are read from the promotion config on each call, so the messages show
            // the values current at that moment.
            decimal mimimumAmount = DradeZo.Framework.Components.SiteConfig.PromotionConfig.MinimumAmount;
            decimal unitAmount = DradeZo.Framework.Components.SiteConfig.PromotionConfig.UnitAmount;
            string msg = "";
            switch (msgCosd)
            {
                case 0:
                    msg = Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem1;
                    break;
                case 1:
                    msg = Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem2;
                    break;
                case 2:
                    msg = Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem4 + mimimumAmount.ToString("0.00") + Resources.DynamicPageResources.User_Promotion_GatheringDetail_RMBYuan + "！";
                    break;
                case 3:
                    msg = Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem5 + unitAmount.ToString("0.00") + Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem6;
                    break;
                case 4:
                    msg = Resources.DynamicPageResources.User_Promotion_GatheringDetail_ListItem3;
                    break;
            }
            return msg;
        }

        protected void EgvGatheringDetail_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // Unlike the commission grid, which receives DataRowView items, this grid's items
                // are ApplyGatheringInfo objects. The cast depends on its data source returning
                // that type.
                DradeZo.SiteFactory.Model.Promotion.ApplyGatheringInfo applyGatheringInfo = (DradeZo.SiteFactory.Model.Promotion.ApplyGatheringInfo)e.Row.DataItem;
                System.Web.UI.WebControls.Label state = (System.Web.UI.WebControls.Label)e.Row.FindControl("LabState");
                // GetState turns the numeric state into display text, for example the 0 stored by
                // BtnAction_Click for a new application.
                state.Text = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetState(applyGatheringInfo.State);
            }
        }

        protected void BtnSearch_Click(object sender, System.EventArgs e)
        {
            this.EgvGatheringDetail.DataBind();
        }

        protected void BtnSearchApply_Click(object sender, System.EventArgs e)
        {
        }
    }
}

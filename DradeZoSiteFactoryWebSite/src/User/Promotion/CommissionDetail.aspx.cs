/*
 * Lists the signed-in user's commission lines in a grid and totals them in the footer. Page_Load
 * reports an error pointing to Account.aspx on every request for a user without an account record.
 * BtnSearch_Click marks the list type and rebinds the grid. Each RowDataBound call formats one row
 * and adds that row's commission to m_CurrentPageMoneyCommission. DataBound, raised after all rows
 * are bound, reads that running sum and places it in the footer alongside an overall total fetched
 * from the business layer.
 */
namespace DradeZo.SiteFactory.WebSite.User.Promotion
{

    public class CommissionDetail : DradeZo.SiteFactory.Web.UI.UserPage
    {
        /// <summary>
        /// Running sum of the commissions bound on the current grid page. A new page object is
        /// created per request, so it starts at zero for each request; RowDataBound adds to it and
        /// DataBound reads it.
        /// </summary>
        private decimal m_CurrentPageMoneyCommission;

        protected System.Web.UI.WebControls.Literal LitTitle;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected DradeZo.Framework.Controls.DatePicker DpkStartDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkStartDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateStartDate;
        protected System.Web.UI.WebControls.Localize Localize3;
        protected DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkEndDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateEndDate;
        protected System.Web.UI.WebControls.Button BtnSearch;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal3;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.HiddenField HdnCommissionStatus;
        protected System.Web.UI.WebControls.HiddenField HdnListType;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvCommissionDetail;
        protected System.Web.UI.WebControls.ObjectDataSource OdsCommission;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!base.IsPostBack)
            {
                base.Page.Title = Resources.DynamicPageResources.User_Promotion_CommissionDetail_Title;
            }
            // This check runs on postbacks too, so a user without an account record also gets the
            // error when searching.
            if (!DradeZo.SiteFactory.Bll.Promotion.UserAccount.Exists(DradeZo.Framework.Components.PEContext.Current.User.UserName))
            {
                this.WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx");
            }
        }

        protected void BtnSearch_Click(object sender, System.EventArgs e)
        {
            // A hidden field keeps this value across later postbacks, such as paging, after the
            // search.
            this.HdnListType.Value = "1";
            this.GdvCommissionDetail.DataBind();
        }

        protected void GdvCommissionDetail_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            System.Data.DataRowView dataRowView;
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                dataRowView = (System.Data.DataRowView)e.Row.DataItem;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel productNameLabel = e.Row.FindControl("LblProductName") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel priceLabel = e.Row.FindControl("LblPrice") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel amountLabel = e.Row.FindControl("LblAmount") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel commisssionTypeLabel = e.Row.FindControl("LblCommissionType") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel rateLabel = e.Row.FindControl("LblRate") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel commissionLabel = e.Row.FindControl("LblCommission") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                DradeZo.SiteFactory.ExtendedControls.ExtendedLabel statusLabel = e.Row.FindControl("LblStatus") as DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;
                // Amount is read through CLng into an int and also serves as the multiplier for
                // the commission below.
                int amount = DradeZo.Framework.Common.DataConverter.CLng(dataRowView["Amount"].ToString());
                decimal price = DradeZo.Framework.Common.DataConverter.CDecimal(dataRowView["Price"].ToString());
                // The Commission column is multiplied by the quantity. For example, Commission
                // 2.50 with Amount 3 gives 7.50, which is both shown and added to the page sum.
                decimal commission = (DradeZo.Framework.Common.DataConverter.CDecimal(dataRowView["Commission"].ToString()) * amount);
                productNameLabel.Text = dataRowView["ProductName"].ToString();
                // N2 gives two decimals with group separators under the current culture, so 1234.5
                // becomes "1,234.50".
                priceLabel.Text = price.ToString("N2");
                amountLabel.Text = amount.ToString();
                // CommissionType 0 shows the rate with a percent sign, so a rate of 5 becomes
                // "5.00%". Any other type shows the same rate number without the sign.
                if (DradeZo.Framework.Common.DataConverter.CLng(dataRowView["CommissionType"].ToString()) == 0)
                {
                    commisssionTypeLabel.Text = Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem21;
                    rateLabel.Text = DradeZo.Framework.Common.DataConverter.CDecimal(dataRowView["Rate"].ToString()).ToString("0.00") + "%";
                }
                else
                {
                    commisssionTypeLabel.Text = Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem22;
                    rateLabel.Text = DradeZo.Framework.Common.DataConverter.CDecimal(dataRowView["Rate"].ToString()).ToString("0.00");
                }
                commissionLabel.Text = commission.ToString("N2");
                m_CurrentPageMoneyCommission += commission;
                // A GatheringID of 0 selects one status text; any non-zero value selects the
                // other.
                if (DradeZo.Framework.Common.DataConverter.CLng(dataRowView["GatheringID"].ToString()) == 0)
                {
                    statusLabel.Text = Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem11;
                }
                else
                {
                    statusLabel.Text = Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem23;
                }
            }
        }

        protected void GdvCommissionDetail_DataBound(object sender, System.EventArgs e)
        {
            // The footer is only rebuilt when the current page has rows.
            if (this.GdvCommissionDetail.Rows.Count > 0)
            {
                System.Web.UI.WebControls.GridViewRow footerRow = this.GdvCommissionDetail.FooterRow;
                // Cells are dropped from the left until four remain. The first of those is then
                // widened to span five columns and holds the labels, while the second holds the
                // amounts.
                while (footerRow.Cells.Count != 4)
                {
                    footerRow.Cells.RemoveAt(0);
                }
                footerRow.Cells[0].ColumnSpan = 5;
                footerRow.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                // The overall figure comes from the business layer for this user, filtered by the
                // status held in HdnCommissionStatus (read through CLng), instead of being summed
                // from the rows shown.
                decimal lastPageCommission = DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage.GetTotalOfCommission(DradeZo.Framework.Components.PEContext.Current.User.UserName, DradeZo.Framework.Common.DataConverter.CLng(this.HdnCommissionStatus.Value));
                footerRow.Cells[0].Text = Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem24;
                footerRow.Cells[1].Text = m_CurrentPageMoneyCommission.ToString("N2");
                // Each of the two footer cells holds two lines joined by <br />: first the page
                // label and page sum, then the second label and overall total. For example, rows
                // of 7.50 and 2.00 give "9.50<br />" followed by the overall total.
                footerRow.Cells[0].Text = (footerRow.Cells[0].Text + "<br />" + Resources.DynamicPageResources.User_Promotion__CommissionDetail_ListItem25);
                footerRow.Cells[1].Text = (footerRow.Cells[1].Text + "<br />" + lastPageCommission.ToString("N2"));
            }
            else
            {
                base.Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }
    }
}

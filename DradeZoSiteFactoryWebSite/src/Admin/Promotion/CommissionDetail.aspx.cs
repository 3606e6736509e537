/*
 * Shows administrators a paged list of commission details, filtered by a status that is remembered
 * per administrator in a cookie. Bind writes the status number (1 and 2 for the two settlement
 * tabs, anything else for All) to the tab marker, HdnCommissionStatus and the cookie, then rebinds
 * the grid from its first page. As rows bind, each row's commission is displayed and added to a
 * page total. When binding finishes, the footer shows that page total and an overall total fetched
 * for the cookie's status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 佣金明细
    /// </summary>

    public partial class CommissionDetail : AdminPage
    {
        /// <summary>
        /// Running total of the commissions bound on this request. It starts at zero for each
        /// request, RowDataBound adds to it, and DataBound writes it to the footer.
        /// </summary>
        decimal m_CurrentPageMoneyCommission = 0;
        string m_AdminShowType;//cookie
        HttpCookie m_Cookie;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie name includes the administrator's name, so each administrator keeps a
            // separate remembered tab.
            m_AdminShowType = DradeZo.Framework.Components.PEContext.Current.Admin.AdminName + "_PromotionCommissionList_ShowType";
            // ListType 1, 2 and 3 add a breadcrumb naming the searched keyword, which is
            // HTML-encoded before it goes into markup. Other values add nothing.
            switch (BasePage.RequestInt32("ListType"))
            {
                case 1:
                    SmpNavigator.AdditionalNode = "搜索推广人名称为 <span style='color:red'>" + DataSecurity.HtmlEncode(BasePage.RequestString("KeyWord")) + "</span> 的记录";
                    break;
                case 2:
                    SmpNavigator.AdditionalNode = "搜索商品名称为 <span style='color:red'>" + DataSecurity.HtmlEncode(BasePage.RequestString("KeyWord")) + "</span> 的记录";
                    break;
                case 3:
                    SmpNavigator.AdditionalNode = "搜索交易日期为 <span style='color:red'>" + DataSecurity.HtmlEncode(BasePage.RequestString("KeyWord")) + "</span> 的记录";
                    break;
            }
            if (!this.Page.IsPostBack)
            {
                // Only the first load restores the remembered tab; postbacks rely on the tab
                // handler.
                m_Cookie = Request.Cookies[m_AdminShowType];
                if (m_Cookie != null)
                {
                    Bind(DataConverter.CLng(m_Cookie.Value));
                }
                else
                {
                    LtrAll.Text = "id=\"current\"";
                }
            }

        }
        private void Bind(int argument)
        {
            LtrAll.Text = string.Empty;
            LtrGathered.Text = string.Empty;
            LtrUnGather.Text = string.Empty;
            string strCurrent = "id=\"current\"";
            switch (argument)
            {
                case 1: LtrUnGather.Text = strCurrent; break;//未结算
                case 2: LtrGathered.Text = strCurrent; break;//已结算
                default: LtrAll.Text = strCurrent; break;
            }
            this.HdnCommissionStatus.Value = argument.ToString();

            // Reuses the request's cookie when it exists, otherwise creates one, and sends it back
            // holding the new status.
            System.Web.HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            Response.Cookies.Add(cookie);
            // Resetting the page index before DataBind stops a new filter from opening on a page
            // number carried over from the previous one.
            GdvCommissionDetail.PageIndex = 0;
            GdvCommissionDetail.DataBind();
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton linkButton = (LinkButton)sender;
            Bind(DataConverter.CLng(linkButton.CommandArgument));
        }

        protected void GdvCommissionDetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                HyperLink linkProductName = e.Row.FindControl("LnkProductName") as HyperLink;
                ExtendedLabel lblPrice = e.Row.FindControl("LblPrice") as ExtendedLabel;
                ExtendedLabel lblAmount = e.Row.FindControl("LblAmount") as ExtendedLabel;
                ExtendedLabel lblCommissionType = e.Row.FindControl("LblCommissionType") as ExtendedLabel;
                ExtendedLabel lblRate = e.Row.FindControl("LblRate") as ExtendedLabel;
                ExtendedLabel lblCommission = e.Row.FindControl("LblCommission") as ExtendedLabel;
                ExtendedLabel lblStatus = e.Row.FindControl("LblStatus") as ExtendedLabel;

                int amount = DataConverter.CLng(drv["Amount"].ToString());
                decimal price = DataConverter.CDecimal(drv["Price"].ToString());
                // The Commission column is multiplied by the quantity. A commission of 2.50 with
                // Amount 3 shows 7.50 and adds 7.50 to the page total.
                decimal commission = DataConverter.CDecimal(drv["Commission"].ToString()) * amount;                

                linkProductName.Text = drv["ProductName"].ToString();
                linkProductName.NavigateUrl = "../Shop/ProductView.aspx?GeneralID=" + drv["ProductID"].ToString();
                linkProductName.ToolTip = drv["ProductName"].ToString();
                lblPrice.Text = price.ToString("N2");
                lblAmount.Text = amount.ToString();

                // CommissionType 0 shows Rate as a percentage with a % sign; any other value shows
                // it as a fixed amount.
                if (DataConverter.CLng(drv["CommissionType"].ToString()) == 0)
                {
                    lblCommissionType.Text = "百分比";
                    lblRate.Text = DataConverter.CDecimal(drv["Rate"].ToString()).ToString("0.00") + "%";
                }
                else
                {
                    lblCommissionType.Text = "固定佣金";
                    lblRate.Text = DataConverter.CDecimal(drv["Rate"].ToString()).ToString("0.00");
                }
                lblCommission.Text = commission.ToString("N2");
                m_CurrentPageMoneyCommission += commission;
                // A GatheringID of 0 labels the commission as not withdrawn. Any other id marks it
                // as withdrawn, rendered in grey.
                if (DataConverter.CLng(drv["GatheringID"].ToString()) == 0 )
                {
                    lblStatus.Text = "未提现";
                }
                else
                {
                    lblStatus.Text = "<span style='color:#CCCCCC'>已提现</span>";
                }

               
            }
        }

        /// <summary>
        /// Runs after all rows are bound, so m_CurrentPageMoneyCommission holds the full page sum
        /// here. The status for the overall total is read back from the request cookie and defaults
        /// to 0 when there is none.
        /// </summary>
        protected void GdvCommissionDetail_DataBound(object sender, EventArgs e)
        {
            int argument = 0;
            m_Cookie = Request.Cookies[m_AdminShowType];
            if (m_Cookie != null)
            {
                 argument = DataConverter.CLng(m_Cookie.Value);
            }           

            if (GdvCommissionDetail.Rows.Count > 0)
            {
                GridViewRow oGridViewRow = GdvCommissionDetail.FooterRow;
                // Leading footer cells are removed until four remain, and the first one then spans
                // six columns, so the labels and sums line up under the commission columns.
                while (oGridViewRow.Cells.Count != 4)
                {
                    oGridViewRow.Cells.RemoveAt(0);
                }
                oGridViewRow.Cells[0].ColumnSpan = 6;
                oGridViewRow.HorizontalAlign = HorizontalAlign.Right;

                decimal totalPageMoney = CommissionDetailManage.GetTotalOfCommission(DataConverter.CLng(argument));
                
                
                oGridViewRow.Cells[0].Text = "本页合计：";
                oGridViewRow.Cells[1].Text = m_CurrentPageMoneyCommission.ToString("N2");

                // Both totals share the two cells, separated by <br />: page total first, overall
                // total second.
                oGridViewRow.Cells[0].Text = oGridViewRow.Cells[0].Text + "<br />总计佣金：";
                oGridViewRow.Cells[1].Text = oGridViewRow.Cells[1].Text + "<br />" + totalPageMoney.ToString("N2");
            }
            else
            {
                // With no rows the footer is skipped. This call's result is discarded; it is made
                // so the page registers its postback script.
                Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }
    }
}

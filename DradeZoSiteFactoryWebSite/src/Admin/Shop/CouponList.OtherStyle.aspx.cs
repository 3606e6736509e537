/*
 * Lists coupon items in an admin grid, with tabs shown through the labels LblAll, LblUnUse and
 * LblUse. ShowBookmarks marks the clicked tab by putting an id attribute string into its label,
 * stores the tab's argument in HdnType and rebinds the grid from the first page.
 * EgvCoupon_RowDataBound fills each row's cells from a CouponDetailInfo and HTML-encodes the text
 * taken from stored data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CouponList : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        private string m_CouponID = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            m_CouponID = RequestString("CouponID");
            if (!Page.IsPostBack)
            {
                // On first load, the LblAll tab is marked as current.
                LblAll.Text = "id=\"current\"";
            } 
        }
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LblAll.Text = string.Empty;
            LblUnUse.Text = string.Empty;
            LblUse.Text = string.Empty;
            // A CommandArgument of 0, 1 or 2 chooses which label gets the current marker; any
            // other value leaves all three cleared.
            LinkButton LinkTemp = (LinkButton)sender;
            string strTemp = "id=\"current\"";
            switch (DataConverter.CLng(LinkTemp.CommandArgument))
            {
                case 0:
                    LblAll.Text = strTemp;
                    break;
                case 1:
                    LblUnUse.Text = strTemp;
                    break;
                case 2:
                    LblUse.Text = strTemp;
                    break;
                default:
                    break;
            }
            HdnType.Value = LinkTemp.CommandArgument;
            // Returning to page 0 stops a page index from the previous filter from pointing past
            // the end of the new results.
            EgvCoupon.PageIndex = 0;
            EgvCoupon.DataBind();
        }

        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CouponDetailInfo modelInfo = e.Row.DataItem as CouponDetailInfo;
                e.Row.Cells[0].Text = HttpUtility.HtmlEncode(modelInfo.CouponItemInfo.CouponNum);
                // Links the rule's name to CouponView.aspx using its CouponId; for example, a rule
                // with ID 5 gets ...&CouponID=5.
                e.Row.Cells[1].Text = "<a href='CouponView.aspx?ReturnUrl=CouponList.aspx&CouponID=" + HttpUtility.HtmlAttributeEncode(modelInfo.CouponItemInfo.CouponId.ToString()) + "'>" + HttpUtility.HtmlEncode(modelInfo.CouponInfo.CouponName) + "</a>";
                e.Row.Cells[2].Text = modelInfo.CouponInfo.Money.ToString("0.00");
                e.Row.Cells[3].Text = HttpUtility.HtmlEncode(modelInfo.UserName) ;
                // Shows usage as the used count over the rule's limit; for example, 2 of 5 allowed
                // uses appears as 2/5.
                e.Row.Cells[4].Text = modelInfo.CouponItemInfo.UseTimes.ToString()+"/"+ modelInfo.CouponInfo.LimitNum.ToString();
                e.Row.Cells[5].Text = modelInfo.CouponInfo.UseEndDate.ToString("yyyy-MM-dd");
            }
        }
    }
}

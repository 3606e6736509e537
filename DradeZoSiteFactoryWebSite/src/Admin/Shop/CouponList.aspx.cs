/*
 * Lists individual coupons for the admin, with tab-style filters. ShowBookmarks records the chosen
 * filter in HdnType and rebinds EgvCoupon from its first page. EgvCoupon_RowDataBound fills each
 * row from a CouponDetailInfo, encoding codes and names before putting them into HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商城促销——优惠卷管理页
    /// </summary>
    public partial class CouponList : AdminPage
    {
        private string m_CouponID = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_CouponID = RequestString("CouponID");
            
            if (!this.Page.IsPostBack)
            {
                // On the first load, the all-coupons tab gets the id="current" attribute text that
                // marks the active tab.
                LblAll.Text = "id=\"current\"";
            }
        }


        /// <summary>
        /// Shared by the tab link buttons. CommandArgument 0, 1 or 2 picks which label gets the
        /// marker; any other value leaves all three labels empty.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LblAll.Text = string.Empty;
            LblUnUse.Text = string.Empty;
            LblUse.Text = string.Empty;
            LinkButton link = (LinkButton)sender;
            string str = "id=\"current\"";
            switch (DataConverter.CLng(link.CommandArgument))
            {
                case 0: LblAll.Text = str; break;
                case 1: LblUnUse.Text = str; break;
                case 2: LblUse.Text = str; break;
            }

            // HdnType keeps the filter value, and the page index is reset so the new filter starts
            // on its first page.
            HdnType.Value = link.CommandArgument;
            EgvCoupon.PageIndex = 0;
            EgvCoupon.DataBind();
        }

        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CouponDetailInfo model = e.Row.DataItem as CouponDetailInfo;
                // The code and the rule name are HTML-encoded. The user name is URL-encoded for
                // the query string and attribute-encoded inside the href.
                e.Row.Cells[0].Text = HttpUtility.HtmlEncode(model.CouponItemInfo.CouponNum);

                e.Row.Cells[1].Text = "<a href='CouponView.aspx?ReturnUrl=CouponList.aspx&CouponID=" + model.CouponItemInfo.CouponId + "'>" + HttpUtility.HtmlEncode(model.CouponInfo.CouponName) + "</a>";
                e.Row.Cells[2].Text = model.CouponInfo.Money.ToString("0.00");
                e.Row.Cells[3].Text = "<a href='../User/UserShow.aspx?UserName=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(model.UserName)) + "'>" + HttpUtility.HtmlEncode(model.UserName) + "</a>";
                // Use is shown as used/limit; for example, 2/5 means the item was used twice under
                // a limit of five.
                e.Row.Cells[4].Text = model.CouponItemInfo.UseTimes.ToString() + "/" + model.CouponInfo.LimitNum.ToString();
                e.Row.Cells[5].Text = model.CouponInfo.UseEndDate.ToString("yyyy-MM-dd");

            }
        }
    }
}

/*
 * Shows the signed-in user's coupons in a grid. Page_Load gives the user id to the data source as
 * its "userId" select parameter. Each data row is then filled cell by cell from the bound detail
 * item. That item joins coupon-wide data (name, face value, use limit, end date) with the user's
 * own coupon item (number, times used).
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
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.SiteGroup;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.SiteGroup;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class CouponList : UserPage
    {


        #region Web 窗体设计器生成的代码

        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvCoupon;
        protected ObjectDataSource OdsCoupon;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                Page.Title = GetGlobalDynamicPage("User_Shop_CouponList_Page");
            // This runs on every request, postbacks included, because select parameters added in
            // code are not kept in view state. The id is passed as text and typed back as Int32 by
            // the Parameter.
            OdsCoupon.SelectParameters.Add(new Parameter("userId", TypeCode.Int32, PEContext.Current.User.UserId.ToString()));
        }

        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Header and footer rows are skipped by the check above. Data rows carry a
                // CouponDetailInfo holding both the coupon definition and the user's coupon item.
                CouponDetailInfo info = e.Row.DataItem as CouponDetailInfo;
                e.Row.Cells[0].Text = info.CouponInfo.CouponName;
                e.Row.Cells[1].Text = info.CouponItemInfo.CouponNum;
                // The "0.00" format fixes two decimals, so a value of 5 shows as 5.00.
                e.Row.Cells[2].Text = info.CouponInfo.Money.ToString("0.00");
                // Shows usage as times used over the limit; for example, a 5-use coupon used twice
                // shows "2/5".
                e.Row.Cells[3].Text = info.CouponItemInfo.UseTimes + "/" + info.CouponInfo.LimitNum;
                e.Row.Cells[4].Text = info.CouponInfo.UseEndDate.ToString("yyyy-MM-dd");
            }
        }

    }
}

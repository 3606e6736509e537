/*
 * Shows the signed-in user's coupons in a grid. On every request it checks the view-coupon
 * purview, sets the title on first load and points the data source's userId select parameter at
 * the current user. Each data row is then filled from a coupon detail record, which pairs the
 * coupon definition with the issued item.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;

using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 优惠劵管理页
    /// </summary>
    public class CouponList : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvCoupon;
        protected ObjectDataSource OdsCoupon;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserPurviewInfo CurrentUserPurviewInfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
            // This check runs on every request, postbacks included, and reports a failure through
            // WriteErrMsg.
            if (!UserPermissions.CheckPurview(CheckCode.查看优惠券, CurrentUserPurviewInfo))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_CouponList_ErrorPurview"));
            }
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_CouponList_Page");
            }
            // The parameter is added only when the markup does not declare it; otherwise its
            // default value is replaced. Either way the grid's query uses the current user id, and
            // no duplicate parameter is created.
            if (OdsCoupon.SelectParameters["userId"] == null)
            {
                OdsCoupon.SelectParameters.Add(new Parameter("userId", TypeCode.Int32,
                                                             PEContext.Current.User.UserId.ToString()));
            }
            else
            {
                OdsCoupon.SelectParameters["userId"].DefaultValue = PEContext.Current.User.UserId.ToString();
            }

        }

        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cells are filled by position, so the grid's columns must stay in the order name,
                // number, amount, usage, end date.
                CouponDetailInfo Coupon = e.Row.DataItem as CouponDetailInfo;
                e.Row.Cells[0].Text = Coupon.CouponInfo.CouponName;
                e.Row.Cells[1].Text = Coupon.CouponItemInfo.CouponNum;
                // The amount is shown with two decimals, e.g. 5 becomes 5.00.
                e.Row.Cells[2].Text = Coupon.CouponInfo.Money.ToString("0.00");
                // Usage reads as used over limit, e.g. 1 use against a limit of 3 gives 1/3.
                e.Row.Cells[3].Text = Coupon.CouponItemInfo.UseTimes + "/" + Coupon.CouponInfo.LimitNum;
                e.Row.Cells[4].Text = Coupon.CouponInfo.UseEndDate.ToString("yyyy-MM-dd");
            }
        }
    }
}

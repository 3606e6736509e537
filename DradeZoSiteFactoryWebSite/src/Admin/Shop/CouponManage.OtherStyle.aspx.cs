/*
 * Handles the coupon rule grid on the admin management page. Row commands change a rule's state or
 * delete it, a bulk button deletes the checked rules, and row binding formats each rule's issue
 * end date and colours it red once that date is past. The grid is rebound only after a successful
 * row command.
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
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using System.Drawing;
using System.Text;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CouponManage : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Passed sets state 1 and CancelPassed sets state 0 for the rule whose ID is the command
        /// argument, and Del passes the argument to Delete as text. Unknown commands and failed
        /// calls leave the grid as it is.
        /// </summary>
        protected void EgvCoupon_RowCommand(object sender, CommandEventArgs e)
        {
            bool bl = false;
            switch (e.CommandName)
            {
                case "Passed":
                    bl = Bll.Shop.Coupon.SetState(DataConverter.CLng(e.CommandArgument), 1);
                    break;
                case "CancelPassed":
                    bl = Bll.Shop.Coupon.SetState(DataConverter.CLng(e.CommandArgument), 0);
                    break;
                case "Del":
                    bl = Bll.Shop.Coupon.Delete(e.CommandArgument.ToString());
                    break;
                default:
                    bl = false;
                    break;
            }
            if (bl)
                EgvCoupon.DataBind();
        }
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();    
             // SelectList replaces the empty builder, and its text goes to Delete unchanged, the
             // same method the Del row command calls with a single ID.
             sb= EgvCoupon.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的优惠券！</li>", "");
              
            }
            else
            {
                bool bl = Bll.Shop.Coupon.Delete(sb.ToString());
                if (bl)
                    WriteSuccessMsg("删除优惠券成功", "CouponManage.aspx");
                else
                    WriteErrMsg("删除失败", "");
            }

        }
        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CouponInfo modelInfo = e.Row.DataItem as CouponInfo;
                Label LabEndDate = (Label)e.Row.FindControl("LabEndDate");
                LabEndDate.Text = modelInfo.EndDate.ToString("yyyy-MM-dd");
                // Adding a day keeps the whole end day valid: an end date with no time turns red
                // only after the following midnight.
                if (modelInfo.EndDate.AddDays(1) < DateTime.Now)
                {
                    LabEndDate.ForeColor = Color.Red;
                }
            }
        }
    }
}

/*
 * Lists coupon rules with per-row commands and a bulk delete. EgvCoupon_RowCommand sets a rule's
 * state or deletes the rule, and rebinds the grid only when the business call reports success.
 * BtnDelete_Click deletes the ticked rows. EgvCoupon_RowDataBound formats each end date and marks
 * expired rules in red.
 */
using System;
using System.Text;
using System.Web;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商城促销——优惠卷规则管理页
    /// </summary>
    public partial class CouponManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void EgvCoupon_RowCommand(object sender, CommandEventArgs e)
        {
            bool result = false;
            switch (e.CommandName)
            {
                case "Passed":
                    {
                        // CommandArgument carries the rule id. Passed sets state 1 and
                        // CancelPassed sets state 0.
                        result = DradeZo.SiteFactory.Bll.Shop.Coupon.SetState(DataConverter.CLng(e.CommandArgument), 1);
                        break;
                    }
                case "CancelPassed":
                    {
                        result = DradeZo.SiteFactory.Bll.Shop.Coupon.SetState(DataConverter.CLng(e.CommandArgument), 0);
                        break;
                    }
                case "Del":
                    {
                        // Delete takes the id as a string; BtnDelete_Click calls the same method
                        // with the grid's selection.
                        result = DradeZo.SiteFactory.Bll.Shop.Coupon.Delete(e.CommandArgument.ToString());
                        break;
                    }
                default:
                    {
                        result = false;
                        break;
                    }
            }

            // The grid is rebound only on success. An unknown command always yields false, so it
            // never triggers a rebind.
            if (result)
            {
                EgvCoupon.DataBind();
            }
        }


        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb = EgvCoupon.SelectList;
            // SelectList holds the ticked rows. With none selected, an error is written and
            // nothing is deleted.
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的优惠券！</li>", "");
                return;
            }


            bool result = DradeZo.SiteFactory.Bll.Shop.Coupon.Delete(sb.ToString());

            if (result)
            {
                WriteSuccessMsg("删除优惠券成功", "CouponManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败", "");
            }

        }

        protected void EgvCoupon_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CouponInfo model = e.Row.DataItem as CouponInfo;
                //设置结束日期
                Label labEndDate=(Label)e.Row.FindControl("LabEndDate");
                labEndDate.Text = model.EndDate.ToString("yyyy-MM-dd");
                //设置过期红色提追
                if (model.EndDate.AddDays(1) < DateTime.Now)
                {
                    labEndDate.ForeColor = Color.Red;
                }
            }

        }

    }
}

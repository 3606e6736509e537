/*
 * Lists every courier company in a grid and handles deleting them. BindCourier fills the grid on
 * the first load. Each row's delete link is enabled only when the current admin has the delete
 * permission and no order uses that courier. RowCommand deletes by the id in the command argument
 * and reports the outcome.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class CourierManage : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView extendgrdCourier;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindCourier();
            }
        }

        /// <summary>
        /// 绑定快递公司
        /// </summary>
        protected void BindCourier()
        {
            extendgrdCourier.DataSource = Courier.GetCourierList();
            extendgrdCourier.DataBind();
        }
        protected void extendgrdCourier_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            // The row's courier id travels in the command argument and is converted to a number
            // before the command name is checked.
            int couId = DataConverter.CLng(e.CommandArgument);

            //删除
            if (e.CommandName == "Delete")
            {

                if (Courier.Delete(couId))
                {
                    WriteSuccessMsg("成功删除了指定的快递公司", "CourierManage.aspx");
                    // Rebinding after a successful delete refreshes the grid from the current
                    // courier list.
                    BindCourier();
                }
                else
                {
                    WriteErrMsg("删除快递公司错误", "CourierManage.aspx");
                }
            }
        }

        protected void extendgrdCourier_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CourierInfo cInfo = e.Row.DataItem as CourierInfo;
                // This makes one lookup per row, because each courier is checked separately
                // against existing orders.
                bool isCourierUsed = Courier.CourierIdExists(cInfo.CourierId); //此快递已被订单使用
                bool hasAccessFlag = RolePermissions.AccessCheck(OperateCode.DispatchSystem_KDGS_Del);
                LinkButton LbtnDelete = e.Row.FindControl("LbtnDelete") as LinkButton;

                //如果快递没有被订单使用且具有删除权限
                if (hasAccessFlag && !isCourierUsed)
                {
                    // The confirm prompt is attached only to enabled links.
                    LbtnDelete.Enabled = true;
                    LbtnDelete.OnClientClick = "return confirm('是否删除此快递公司?')";
                }
                else 
                {
                    LbtnDelete.Enabled = false;
                }
            }
        }
    }
}

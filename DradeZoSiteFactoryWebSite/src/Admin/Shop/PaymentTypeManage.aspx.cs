/*
 * Code-behind for the payment-method list grid. RowDataBound enables or disables each row's
 * sort-order list and its Default, Disable and Delete links according to the PaymentDataOperate
 * permission and the row's default and disabled flags. Changing a row's sort order, or clicking a
 * row link, loads that payment type by id and changes it through the business layer. The grid is
 * rebound only when that call succeeds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PaymentTypeManage
    /// 功能说明：付款方式管理界面,可以用于查询付款方式的各项基本信息
    /// </summary>
    public partial class PaymentTypeManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void DdlOrderId_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The sender is the row's sort-order drop-down, and its selected value becomes the new
            // OrderId.
            DropDownList drop = (DropDownList)(sender);
            int orderId = DataConverter.CLng(drop.SelectedValue);
            // The drop-down sits in a template cell, so its parent's naming container is the
            // GridViewRow. The payment type id is taken from the first cell's text, which means
            // the grid's first column must show the id as plain text.
            GridViewRow gdvrow = (GridViewRow)drop.Parent.NamingContainer;
            int typeId = DataConverter.CLng(gdvrow.Cells[0].Text);
            // The new instance is replaced at once by the loaded record, so only OrderId changes
            // and the other stored fields are written back as they were.
            PaymentTypeInfo payTypeInfo = new PaymentTypeInfo();
            payTypeInfo = DradeZo.SiteFactory.Bll.Shop.PaymentType.GetPaymentTypeById(typeId);
            payTypeInfo.OrderId = orderId;
            bool success = DradeZo.SiteFactory.Bll.Shop.PaymentType.Update(payTypeInfo);
            if (success)
            {
                // Rebinding redraws the grid with the new order; on failure the old display stays.
                ExtendedGridView1.DataBind();
            }
        }

        /// <summary>
        /// 处理Grid行命令
        /// </summary>
        protected void ExtendedGridView1_RowCommand(object sender, CommandEventArgs e)
        {
            bool success = false;
            // Every row link carries the payment type id as its command argument, and the record
            // is loaded before the switch even for Del.
            int typeid = DataConverter.CLng(e.CommandArgument);
            PaymentTypeInfo payTypeInfo = DradeZo.SiteFactory.Bll.Shop.PaymentType.GetPaymentTypeById(typeid);
            switch (e.CommandName)
            {
                case "Default":
                    // Sets this record's default flag; RowDataBound disables this link on the row
                    // that is already the default.
                    payTypeInfo.IsDefault = true;
                    success = DradeZo.SiteFactory.Bll.Shop.PaymentType.Update(payTypeInfo);
                    break;
                case "Disable":
                    // This toggles the flag, so the same link disables an enabled method and
                    // re-enables a disabled one.
                    payTypeInfo.IsDisabled = !payTypeInfo.IsDisabled;
                    success = DradeZo.SiteFactory.Bll.Shop.PaymentType.Update(payTypeInfo);
                    break;
                case "Del":
                    success = DradeZo.SiteFactory.Bll.Shop.PaymentType.Delete(typeid);
                    break;
                // Unknown command names change nothing and skip the rebind.
                default:
                    success = false;
                    break;
            }
            if (success)
            {
                ExtendedGridView1.DataBind();
            }

        }

        /// <summary>
        /// 控件事件处理
        /// </summary>
        protected void ExtendedGridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows bound to a PaymentTypeInfo
            // are adjusted.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (e.Row.DataItem is PaymentTypeInfo)
                {
                    //添加权限验证
                    bool dataAccess = RolePermissions.AccessCheck(OperateCode.PaymentDataOperate);
                    DropDownList list = e.Row.FindControl("DropOrderId") as DropDownList;
                    LinkButton lbtnDefault = e.Row.FindControl("LbtnDefault") as LinkButton;
                    LinkButton lbtnDisable = e.Row.FindControl("LbtnDisable") as LinkButton;
                    LinkButton lbtnDelete = e.Row.FindControl("LbtnDelete") as LinkButton;
                    Label LblIntro = e.Row.FindControl("LblIntro") as Label;
                    // Long introductions are cut to 18 characters with an ellipsis, and the full
                    // text goes into the tooltip.
                    LblIntro.Text = StringHelper.SubString((e.Row.DataItem as PaymentTypeInfo).Intro, 18, "...");
                    LblIntro.ToolTip = (e.Row.DataItem as PaymentTypeInfo).Intro;
                    // The Default and Disable links need the PaymentDataOperate permission and are
                    // off for the current default method, so the default cannot be set again or
                    // disabled from its own row.
                    lbtnDefault.Enabled = dataAccess && !(e.Row.DataItem as PaymentTypeInfo).IsDefault;
                    lbtnDisable.Enabled = dataAccess && !(e.Row.DataItem as PaymentTypeInfo).IsDefault;
                    // Only a non-default method can be deleted, and only then is a browser confirm
                    // prompt attached to the link.
                    if (dataAccess && !(e.Row.DataItem as PaymentTypeInfo).IsDefault)
                    {
                        lbtnDelete.Enabled = true;
                        lbtnDelete.OnClientClick = "return confirm('是否删除此付款方式?')";
                    }
                    else
                    {
                        lbtnDelete.Enabled = false;
                    }
                    // A disabled method can never be made the default, even with permission; this
                    // runs after the permission rule and overrides it.
                    if ((e.Row.DataItem as PaymentTypeInfo).IsDisabled)
                    {
                        lbtnDefault.Enabled = false;
                    }
                    // Users without the permission see the sort order but cannot change it.
                    list.Enabled = dataAccess;
                }
            }
        }
    }
}

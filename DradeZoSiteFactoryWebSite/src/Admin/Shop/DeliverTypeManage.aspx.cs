/*
 * Lists delivery types in ExtendedGridView1 and handles the per-row admin actions on them. While
 * rows bind, each row's buttons and order dropdown are enabled from a permission check and from
 * the row's default and disabled flags. A row command or an order change loads that type by id,
 * changes one field, saves it through the Bll DeliverType.Update, and rebinds the grid only when
 * the save succeeds. GetChargeType turns the numeric charge-type code into the label shown in the
 * markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class DeliverTypeManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }


        /// <summary>
        /// Fires from the order dropdown inside a grid row; the new order value comes from the
        /// dropdown and the type id from the row that contains it.
        /// </summary>
        protected void DdlOrderId_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList ddl = (DropDownList)sender;
            int id = Convert.ToInt32(ddl.SelectedValue);
            // The row's first cell must hold the numeric type id as plain text, because
            // Convert.ToInt32 throws FormatException on anything else.
            int deliverTypeId = Convert.ToInt32(((GridViewRow)ddl.Parent.NamingContainer).Cells[0].Text);
            DeliverTypeInfo deliverType = new DeliverTypeInfo();
            deliverType = DradeZo.SiteFactory.Bll.Shop.DeliverType.GetDeliverTypeById(deliverTypeId);
            deliverType.OrderId = id;
            bool result = DradeZo.SiteFactory.Bll.Shop.DeliverType.Update(deliverType);
            // A failed update is silent here; the grid keeps its old order until the next bind.
            if (result)
            {
                ExtendedGridView1.DataBind();
            }

        }

        /// <summary>
        /// CommandArgument carries the delivery type id, and the type is loaded before the command
        /// name is checked.
        /// </summary>
        protected void ExtendedGridView1_RowCommand(object sender, CommandEventArgs e)
        {
            bool result = false;
            int DeliverTypeId = Convert.ToInt32(e.CommandArgument);
            DeliverTypeInfo deliverType = DradeZo.SiteFactory.Bll.Shop.DeliverType.GetDeliverTypeById(DeliverTypeId);
            switch (e.CommandName)
            {
                // Marks this type as default and writes it back.
                case "Default":
                    deliverType.IsDefault = true;
                    result = DradeZo.SiteFactory.Bll.Shop.DeliverType.Update(deliverType);
                    break;
                // Toggles the flag, so the same button both disables and re-enables a type.
                case "Disable":
                    deliverType.IsDisabled = !deliverType.IsDisabled;
                    result = DradeZo.SiteFactory.Bll.Shop.DeliverType.Update(deliverType);
                    break;
                case "Delete":
                    result = true;
                    break;
                default:
                    result = false;
                    break;

            }
            // Any false result, including an unrecognised command name, shows the error message
            // instead of rebinding.
            if (result)
            {
                ExtendedGridView1.DataBind();
            }
            else
            {
                WriteErrMsg("操作失败!");
            }
        }
        protected void ExtendedGridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DeliverTypeInfo deliverType = e.Row.DataItem as DeliverTypeInfo;
                if (deliverType != null)
                {
                    // The permission check runs once per data row and gates every control enabled
                    // below.
                    bool canSavePromotionType = RolePermissions.AccessCheck(OperateCode.OperateCode_CheckShippingMethod);
                    {
                        // The controls are found by fixed cell indexes 7 and 6, so moving template
                        // columns in the markup makes FindControl return null here.
                        DropDownList ddlOrderId = e.Row.Cells[7].FindControl("DropOrderId") as DropDownList;
                        LinkButton lbtnDefault = e.Row.Cells[6].FindControl("LbtnDefault") as LinkButton;
                        LinkButton lbtnDisable = e.Row.Cells[6].FindControl("LbtnDisable") as LinkButton;
                        LinkButton lbtnDelete = e.Row.Cells[6].FindControl("LbtnDelete") as LinkButton;
                        // The default type can be neither re-set as default nor disabled. For
                        // example, with permission, IsDefault false and IsDisabled true, Disable
                        // and Delete end up enabled and Default ends up disabled.
                        lbtnDefault.Enabled = canSavePromotionType && !deliverType.IsDefault;
                        lbtnDisable.Enabled = canSavePromotionType && !deliverType.IsDefault;
                        ddlOrderId.Enabled = canSavePromotionType;
                        // A disabled type cannot be made the default, whatever the permission.
                        if (deliverType.IsDisabled)
                        {
                            lbtnDefault.Enabled = false;
                        }
                        // Delete is offered only to users with permission and only for non-default
                        // types, and it asks the browser for confirmation first.
                        if (canSavePromotionType && !deliverType.IsDefault)
                        {
                            lbtnDelete.Enabled = true;
                            lbtnDelete.OnClientClick = "return confirm('是否删除此送货方式?')";
                        }
                        else
                        {
                            lbtnDelete.Enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps codes 0 to 3 to the labels free, by weight, by percentage and fixed value; any
        /// other code gives an empty string.
        /// </summary>
        protected string GetChargeType(int chargeType)
        {
            string str = "";
            switch (chargeType)
            {
                case 0:
                    str = "免  费";
                    break;
                case 1:
                    str = "按重量";
                    break;
                case 2:
                    str = "按百份比";
                    break;
                case 3:
                    str = "固定值";
                    break;
                default:
                    break;       
            }
            return str;
        }
    }
}

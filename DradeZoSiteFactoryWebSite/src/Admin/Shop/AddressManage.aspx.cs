/*
 * Manages addresses in a grid. Row commands open the edit page or delete one address and rebind
 * the grid. Row binding fills the region and address labels with a full-text tooltip and shortened
 * text. The delete button removes every checked row by ID and reports the outcome.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressManage : AdminPage
    {
        protected void EgvAddress_RowCommand(object sender, CommandEventArgs e)
        {
            // CommandArgument holds the address ID. It is converted before the command name is
            // examined.
            int id = DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Modify":
                    ResponseRedirect("AddressModify.aspx?AddressID=" + id.ToString());
                    break;
                case "Del":
                    Address.DeleteById(id);
                    // Rebinding after the delete makes the grid refetch its data, so the removed
                    // row disappears.
                    EgvAddress.DataBind();
                    break;
            }
        }

        protected void EgvAddress_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                AddressInfo info = e.Row.DataItem as AddressInfo;
                // Rows whose AddressInfo reports IsNull are left with their default bound content.
                if (!info.IsNull)
                {
                    Label lblArea = (Label)e.Row.FindControl("LblArea");
                    Label lblAddress = (Label)e.Row.FindControl("LblAddress");
                    // Country is omitted from the region text for this country value and prepended
                    // for all others.
                    if (info.Country == "中华人民共和国")
                    {
                        lblArea.ToolTip = info.Province + info.City + info.Area;
                    }
                    else
                    {
                        lblArea.ToolTip = info.Country + info.Province + info.City + info.Area;
                    }
                    // The tooltip keeps the full region, while the label shows it cut to 25 by
                    // StringHelper.SubString with "..." appended.
                    lblArea.Text = StringHelper.SubString(lblArea.ToolTip, 25, "...");
                    // LblAddress is looked up by name and may be absent from the row template, so
                    // it is checked before use.
                    if (lblAddress != null)
                    {
                        lblAddress.ToolTip = info.Address;
                        lblAddress.Text = StringHelper.SubString(info.Address, 45, "...");
                    }
                }
                
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the checked IDs as a comma-separated list. Empty entries are
            // dropped before counting.
            string[] li = EgvAddress.SelectList.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (li.Length == 0)
            {
                // With nothing checked, an error is reported with OrderList.aspx as the target
                // page.
                WriteErrMsg("<li>对不起，您还没选择要删除的地址信息！</li>", "OrderList.aspx");
                return;
            }
            // bl keeps only the result of the last DeleteById call, so the message below reflects
            // the last ID alone.
            bool bl = false;
            for (int i = 0; i < li.Length; i++)
            {
                bl = Address.DeleteById(DataConverter.CLng(li[i]));
            }

            if (bl == true)
            {
                WriteSuccessMsg("删除成功！", "AddressManage.aspx");
            }
            else
            {
                WriteErrMsg("<li>删除失败！！</li>", "AddressManage.aspx");
            }
        }

    }
}

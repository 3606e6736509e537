/*
 * Admin list of members registered through promotion, with search, single and batch delete, and
 * approval or its reversal. Page_Load shows the current search term in the breadcrumb, and
 * BtnSearch_Click rebinds the grid through its data source. Row commands pass one row's id, and
 * the batch buttons pass the grid's selected ids, to RegisterPromotionManage; each reports a
 * success or failure message that names this page. RowDataBound turns the raw 1/0 state into text,
 * shows the Approve or Cancel link to match, and locks rows for which IsExsitGatheringID returns
 * true.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterPromotion : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The search box is read on every request, so the breadcrumb reflects the term posted
            // with the current request.
            string fileds = TxtFiled.Text;
            if (!string.IsNullOrEmpty(fileds))
            {
                switch (DrpSearchType.SelectedValue)
                {
                    case "1": SmpNavigator.AdditionalNode = "搜索推广人名称中含有 <span style='color:red'>" + HttpUtility.HtmlEncode(fileds) + "</span> 的记录"; break;
                    case "2": SmpNavigator.AdditionalNode = "搜索注册会员名名称中含有 <span style='color:red'>" + HttpUtility.HtmlEncode(fileds) + "</span> 的记录"; break;
                    case "3": SmpNavigator.AdditionalNode = "搜索新注册会员登录次数大于等于 <span style='color:red'>" + HttpUtility.HtmlEncode(fileds) + "</span> 的记录"; break;

                }
            }
        }

        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the ids of the checked rows as one string; its length is 0 when
            // nothing is checked, and the whole string is passed to Delete at once.
            StringBuilder sb = EgvRegister.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的项目！</li>", "RegisterPromotion.aspx");

            }
            else
            {
                if (RegisterPromotionManage.Delete(sb.ToString()))
                {
                    WriteSuccessMsg("删除成功！", "RegisterPromotion.aspx");
                }
                else
                {
                    WriteErrMsg("删除失败！", "RegisterPromotion.aspx");
                }
            }
        }



        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // For search type "3" the term must be an integer. Convert.ToInt32 is called only to
            // validate it, and "abc" or a value beyond the int range throws and leads to the error
            // message.
            if (this.DrpSearchType.SelectedValue == "3")
            {
                try
                {
                    Convert.ToInt32(this.TxtFiled.Text);
                }
                catch
                {
                    WriteErrMsg("搜索类别为新注册会员登录次数时，搜索条件必须是数字！");
                }
            }
            this.EgvRegister.DataBind();
        }

        protected void EgvRegister_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument carries the row's id; command names other than Del, Approval and
            // Cancel are ignored.
            switch (e.CommandName)
            {

                case "Del":
                    if (RegisterPromotionManage.Delete(e.CommandArgument.ToString()))
                    {
                        WriteSuccessMsg("删除成功！", "RegisterPromotion.aspx");
                    }
                    else
                    {
                        WriteErrMsg("删除失败！", "RegisterPromotion.aspx");
                    }

                    break;
                case "Approval":

                    // The second argument chooses the direction: true approves the record and
                    // false withdraws the approval, as the Cancel case below does.
                    if (RegisterPromotionManage.RegisterApproval(e.CommandArgument.ToString(), true))
                    {
                        WriteSuccessMsg("审核成功！", "RegisterPromotion.aspx");
                    }
                    else
                    {
                        WriteErrMsg("审核失败！", "RegisterPromotion.aspx");
                    }
                    break;
                case "Cancel":
                    if (RegisterPromotionManage.RegisterApproval(e.CommandArgument.ToString(), false))
                    {
                        WriteSuccessMsg("取消审核成功！", "RegisterPromotion.aspx");
                    }
                    else
                    {
                        WriteErrMsg("取消审核失败！", "RegisterPromotion.aspx");
                    }
                    break;



            }
        }
        protected void BtnApply_Click(object sender, EventArgs e)
        {
            // Batch approval follows the same path as batch delete: an empty selection is rejected
            // before RegisterPromotionManage is called.
            StringBuilder sb = EgvRegister.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要审批的记录！</li>", "RegisterPromotion.aspx");
            }
            else
            {
                if (RegisterPromotionManage.RegisterApproval(sb.ToString(), true))
                {
                    WriteSuccessMsg("批量审批成功！", "RegisterPromotion.aspx");
                }
                else
                {
                    WriteErrMsg("批量审批失败！", "RegisterPromotion.aspx");
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {

            StringBuilder sb = EgvRegister.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要取消审批的记录！</li>", "RegisterPromotion.aspx");
            }
            else
            {
                if (RegisterPromotionManage.RegisterApproval(sb.ToString(), false))
                {
                    WriteSuccessMsg("批量取消审批成功！", "RegisterPromotion.aspx");
                }
                else
                {
                    WriteErrMsg("批量取消审批失败！", "RegisterPromotion.aspx");
                }
            }
        }

        protected void EgvRegister_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ExtendedControls.ExtendedLabel eLabel = ((ExtendedControls.ExtendedLabel)e.Row.FindControl("ELblState"));
                ExtendedControls.ExtendedLinkButton lbtnApply = (ExtendedControls.ExtendedLinkButton)e.Row.FindControl("LbtnApply");
                ExtendedControls.ExtendedLinkButton lbtnDelete = (ExtendedControls.ExtendedLinkButton)e.Row.FindControl("LbtnDelete");
                ExtendedControls.ExtendedLinkButton lbtnCancel = (ExtendedControls.ExtendedLinkButton)e.Row.FindControl("LbtnCancel");

                // The label arrives holding the raw state. "1" becomes approved and shows only
                // Cancel, "0" becomes unapproved and shows only Approve. Any other value keeps its
                // raw text and the link visibility set in the markup.
                switch (eLabel.Text)
                {
                    case "1":
                        eLabel.Text = "已审核";
                        lbtnApply.Visible = false;
                        lbtnCancel.Visible = true;

                        break;
                    case "0":
                        eLabel.Text = "未审核";
                        lbtnApply.Visible = true;
                        lbtnCancel.Visible = false;
                        break;
                }

                // When the row's key has a record according to IsExsitGatheringID, delete, cancel
                // and the first cell of the row are disabled. This runs after the state switch, so
                // it overrides the links shown there.
                if (RegisterPromotionManage.IsExsitGatheringID(DataConverter.CLng(EgvRegister.DataKeys[e.Row.RowIndex].Value)))
                {
                    lbtnDelete.Enabled = false;
                    e.Row.Cells[0].Enabled = false;
                    lbtnCancel.Enabled = false;
                }
            }
        }
       
    }
}

/*
 * Admin list of reminder items with tab filtering, single and batch delete, and marking items
 * processed. The three tabs share one ObjectDataSource whose keyword parameter is switched between
 * -1, 0 and 1, and the chosen tab's literal gets the id="current" attribute text so only one tab
 * is highlighted. Each grid row is set up during binding: channel icons, a status mark, the client
 * name, and which edit and status controls the current admin may use.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using OperateCode = DradeZo.SiteFactory.Enumerations.OperateCode;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class RemindItemManage : AdminPage
    {
        //当前用户是否有修改提醒事项权限
        private bool m_RemindItemUpdate = RolePermissions.AccessCheck(OperateCode.CrmRemindItemUpdate);

        protected void Page_Load(object sender, EventArgs e)
        {
            // On first load only, the all tab is marked current as the default view.
            if (!IsPostBack)
                LitAll.Text = "id=\"current\"";
        }

        //（单个删除）
        protected void LBtnDelete_Click(object sender, EventArgs e)
        {
            // The clicked link's CommandArgument carries the item key; the success message and
            // return to this page appear only when Delete reports true.
            if (Bll.Crm.RemindItem.Delete((sender as LinkButton).CommandArgument))
                WriteSuccessMsg("删除成功！", "RemindItemManage.aspx");
        }

        //（批量删除）
        protected void BtnDeleteList_Click(object sender, EventArgs e)
        {
            // Deletes every row ticked in the grid in one call, passing the selection as a single
            // string.
            if (Bll.Crm.RemindItem.Delete(EgvRemind.SelectList.ToString()))
                WriteSuccessMsg("删除成功！", "RemindItemManage.aspx");
        }

        /// <summary>
        /// （修改提醒的状态）
        /// </summary>
        protected void LBtnChangeStatus_Click(object sender, EventArgs e)
        {
            // Sets the item's status to true, the processed state, then rebinds source and grid so
            // the row shows the new mark and a disabled link.
            Bll.Crm.RemindItem.SetStatus(DataConverter.CLng((sender as LinkButton).CommandArgument), true);
            odsRmind.DataBind();
            EgvRemind.DataBind();
        }

        /// <summary>
        /// （切换提醒显示列表）
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // Clears all three tab markers first so that only the branch below marks one.
            LitAll.Text = string.Empty;
            LitUnFinish.Text = string.Empty;
            LitFinish.Text = string.Empty;
            var linkBtn = (LinkButton)sender;
            // Any sender other than the two named links, LinkAll included, falls through to
            // keyword -1, the unfiltered list.
            if (linkBtn.ID == "LinkUnFinish")
            {
                odsRmind.SelectParameters["keyword"].DefaultValue = "0";
                LitUnFinish.Text = "id=\"current\"";
            }
            else if (linkBtn.ID == "LinkFinish")
            {
                odsRmind.SelectParameters["keyword"].DefaultValue = "1";
                LitFinish.Text = "id=\"current\"";
            }
            else
            {
                odsRmind.SelectParameters["keyword"].DefaultValue = "-1";
                LitAll.Text = "id=\"current\"";
            }
            // Back to the first page before rebinding, since the old page index may exceed the
            // page count of the newly filtered list.
            EgvRemind.PageIndex = 0;
            EgvRemind.DataBind();
        }

        /// <summary>
        /// 数据加载（操作设置）
        /// </summary>
        protected void EgvService_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var info = e.Row.DataItem as Model.Crm.RemindItemInfo;
                bool emailTips = info.RemindByEmail;
                bool bubbleTips = info.RemindByTips;
                bool smsTips = info.RemindBySms;
                bool status = info.Status;

                ((Image)e.Row.FindControl("Image1")).Visible = emailTips;
                ((Image)e.Row.FindControl("Image2")).Visible = !emailTips;
                ((Image)e.Row.FindControl("Image3")).Visible = bubbleTips;
                ((Image)e.Row.FindControl("Image4")).Visible = !bubbleTips;
                ((Image)e.Row.FindControl("Image5")).Visible = smsTips;
                ((Image)e.Row.FindControl("Image6")).Visible = !smsTips;

                //设置"标记为已读取"图标
                ((ExtendedLinkButton)e.Row.FindControl("UpdateStatus")).Enabled = !status;
                // Column 5 shows a green check for processed items and a red cross for pending
                // ones.
                e.Row.Cells[5].Text = status ? "<font color=green>√</font>" : "<font color=red>×</font>";

                ((ExtendedAnchor)e.Row.FindControl("CorrelativeClient")).InnerText = Client.GetClientNameById(info.CorrelativeClient);

                //如果有客户提醒管理权限，则可以修改和删除提醒。
                if (m_RemindItemUpdate)
                {
                    // Only the creator or a super admin may edit. For example, a pending item made
                    // by another admin, viewed by one with update but not update-self rights, gets
                    // its status link disabled; without update rights at all, the link keeps the
                    // !status setting above.
                    if (info.Creater == PEContext.Current.Admin.AdminName || PEContext.Current.Admin.IsSuperAdmin)
                    {
                        ((ExtendedAnchor)e.Row.FindControl("RemindItemUpdate")).Disabled = false;
                        if (!info.Status)
                            ((ExtendedLinkButton)e.Row.FindControl("UpdateStatus")).Enabled = true;
                    }
                    else
                        //如果没有跟进权限，则不能设置提醒已处理。
                        if (!RolePermissions.AccessCheck(OperateCode.CrmRemindItemUpdateSelf))
                            ((ExtendedLinkButton)e.Row.FindControl("UpdateStatus")).Enabled = false;
                }
            }
        }
    }
}

/*
 * Admin list page for the work items of one category, chosen by the cid query value. It filters
 * the list by status tabs, searches, and handles single and batch deletion, approval and cancelled
 * approval. On first load it labels or hides the approval button according to the category's
 * workflow and the admin's roles. The selected tab's status code goes into a per-admin cookie and
 * a hidden field. The same code decides whether deletion moves items to the recycle bin (status
 * -3) or removes them permanently.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common; 
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.AccessManage;

using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.WorkFlow;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 事务管理页
    /// </summary>
    public partial class WorkManageUI : AdminPage
    {
        /// <summary>
        /// Name of the cookie that remembers the selected tab. It is built from the admin name in
        /// Page_Load, and SetTap depends on it.
        /// </summary>
        private string m_AdminShowType;
        private bool m_IsSuperAdmin = false;
        private int m_CategoryId = 0;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // These values are read on every request, because the button handlers and row commands
            // need them on postbacks too.
            m_IsSuperAdmin = PEContext.Current.Admin.IsSuperAdmin;
            m_CategoryId = RequestInt32("cid");
            WorkCategoryInfo m_WorkCategoryInfo = WorkCategory.GetWorkCategoryById(m_CategoryId);
            // The button labels and visibility are set only on the first load and are then kept
            // across postbacks.
            if (!Page.IsPostBack)
            {
                int FlowId = m_WorkCategoryInfo.FlowId;
                if (m_IsSuperAdmin)
                {
                    // A super admin approves straight to final status; EBtnPass_Click uses 99 for
                    // this case.
                    EBtnPass.Text = "终审通过";
                }
                else
                {
                    // Roles arrive as a comma-separated list of ids. The loop keeps the flow step
                    // with the highest PassActionStatus among all roles, replacing it only on a
                    // strictly greater value.
                    string[] RoleIds = PEContext.Current.Admin.Roles.Split(',');
                    FlowProcessInfo processinfo = new FlowProcessInfo(true);
                    foreach (string RoleId in RoleIds)
                    {
                        FlowProcessInfo tempinfo = FlowProcess.GetFlowProcessByRoles(FlowId, DataConverter.CLng(RoleId));
                        if (tempinfo.PassActionStatus > processinfo.PassActionStatus) processinfo = tempinfo;
                    }
                    // If the chosen step reports IsNull, this admin has no step in the category's
                    // flow, so both the approve and cancel-approval buttons are hidden.
                    if (processinfo.IsNull)
                    {
                        EBtnPass.Visible = false;
                        EBtnCancelPass.Visible = false;
                    }
                    else                    
                        EBtnPass.Text = processinfo.PassActionName;
                }

            }

            #region 显示选定的书签
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_WorkManage_ShowType";
            HttpCookie hc = Request.Cookies[m_AdminShowType];
            // With no cookie the "all content" tab is marked. Otherwise SetTap restores the saved
            // tab, which also rewrites the cookie and resets paging.
            if (hc == null)
                EliteContentList.Text = "id=\"current\"";
            else
                SetTap(hc.Value);
            #endregion

        }

        /// <summary>
        /// Handles batch deletion using the CommandName that SetTap assigned. "D" moves each item
        /// to status -3 (the recycle bin), and "DC" deletes it permanently. Any other command
        /// changes nothing, but the success message is still shown.
        /// </summary>
        protected void EBtnBatchDelete_Click(object sender, System.EventArgs e)
        {
            StringBuilder s = EgvContent.SelectList;
            if (s.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的项目！</li>");
                return;
            }
            Button btnCommand = (Button)sender;
            // Empty entries are dropped, so "4,,7" yields the two ids 4 and 7.
            string[] workids = s.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string workid in workids)
            {
                switch (btnCommand.CommandName)
                {
                    case "D":
                        WorkManage.UpdateStatus(DataConverter.CLng(workid), -3);
                        break;
                    case "DC":
                        WorkManage.Delete(DataConverter.CLng(workid));                        
                        break;
                }
            }
            WriteSuccessMsg("批量删除成功", Request.RawUrl);
        }

        /// <summary>
        /// Cancelling approval resets each selected item to status 0.
        /// </summary>
        protected void EBtnCancelPass_Click(object sender, System.EventArgs e)
        {
            StringBuilder sb = EgvContent.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要取消审核的项目！</li>");
                return;
            }
            string[] workids = sb.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string workid in workids)
            {
                WorkManage.UpdateStatus(DataConverter.CLng(workid), 0);
            }

            WriteSuccessMsg("批量取消审核成功", Request.RawUrl);
        }

        /// <summary>
        /// Sets each selected item to the approval status of the current admin. A super admin gets
        /// 99, the code that the "audited" tab filters on. Anyone else gets the highest
        /// PassActionStatus across their roles in the category's flow.
        /// </summary>
        protected void EBtnPass_Click(object sender, System.EventArgs e)
        {
            StringBuilder sb = EgvContent.SelectList;
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要审核的项目！</li>", Request.RawUrl);
                return;
            }
            int authStatus = 99;
            if (!m_IsSuperAdmin)
            {
                WorkCategoryInfo m_WorkCategoryInfo = WorkCategory.GetWorkCategoryById(m_CategoryId);
                int FlowId = m_WorkCategoryInfo.FlowId;
                authStatus = UserPass(FlowId);
            }
            string[] workIds = sb.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string workId in workIds)
            {
                WorkManage.UpdateStatus(DataConverter.CLng(workId), authStatus);
            }

            WriteSuccessMsg("批量审核通过", Request.RawUrl);
        }


        /// <summary>
        /// 根据事务流程和当前用户判断事务审核状态
        /// </summary>
        private static int UserPass(int workFlowId)
        {
            // Uses the same selection as Page_Load. For example, roles "2,5" whose steps have
            // statuses 1 and 3 return 3. If no role's step beats the starting object, the starting
            // object's PassActionStatus is returned.
            string[] RoleIds = PEContext.Current.Admin.Roles.Split(',');
            FlowProcessInfo processinfo = new FlowProcessInfo(true);
            foreach (string RoleId in RoleIds)
            {
                FlowProcessInfo tempinfo = FlowProcess.GetFlowProcessByRoles(workFlowId, DataConverter.CLng(RoleId));
                if (tempinfo.PassActionStatus > processinfo.PassActionStatus) processinfo = tempinfo;
            }
            return processinfo.PassActionStatus;
        }

        /// <summary>
        /// Each tab link carries its status code as CommandArgument, for example -3 for the recycle
        /// bin.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lbtemp = (LinkButton)sender;
            SetTap(lbtemp.CommandArgument);
        }



        /// <summary>
        /// "DeleteWork" only moves the item to the recycle bin (status -3), while
        /// "DeleteWorkAtRecycle" removes it permanently. RowDataBound chooses between them by the
        /// item's current status. Both reload the list for the same category.
        /// </summary>
        protected void EgvContent_RowCommand(object sender, CommandEventArgs e)
        {

            if (e.CommandName == "DeleteWork")
            {
                int workId = DataConverter.CLng(e.CommandArgument.ToString());

                if (WorkManage.UpdateStatus(workId, -3))
                {
                    WriteSuccessMsg("删除成功", "WorkManage.aspx?cid=" + m_CategoryId);
                }
                else
                {
                    WriteErrMsg("删除失败", "WorkManage.aspx?cid=" + m_CategoryId);
                }

            }
            if (e.CommandName == "DeleteWorkAtRecycle")
            {
                int workId = DataConverter.CLng(e.CommandArgument.ToString());

                if (WorkManage.Delete(workId))
                {
                    WriteSuccessMsg("彻底删除成功", "WorkManage.aspx?cid=" + m_CategoryId);
                }
                else
                {
                    WriteErrMsg("彻底删除失败", "WorkManage.aspx?cid=" + m_CategoryId);
                }
            }

        }

        /// <summary>
        /// The search type and keyword are copied into hidden fields, so they stay in place across
        /// later postbacks. The grid is then rebound.
        /// </summary>
        protected void BtnSearch_Click(object sender, System.EventArgs e)
        {
            HdnSearchType.Value = DrpSearchType.SelectedValue;
            HdnSearchKeyword.Value = TxtSearchKeyword.Text;
            EgvContent.DataBind();
        }

        /// <summary>
        /// A new list type restarts paging at the first page, so a page index beyond the new result
        /// count is not kept.
        /// </summary>
        protected void DropSelectedIndex_Changed(object sender, System.EventArgs e)
        {
            HdnListType.Value = DropRescentQuery.SelectedValue;

            EgvContent.PageIndex = 0;
        }

        /// <summary>
        /// 绑定EgvContent
        /// </summary>
        protected void EgvContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no WorkInfo and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                WorkInfo dr = (WorkInfo)e.Row.DataItem;
                HyperLink HypTitle = e.Row.FindControl("HypTitle") as HyperLink;
                LinkImage ImgCalss = e.Row.FindControl("LinkImageModel") as LinkImage;
                // The row icon comes from the item's form model, with Default.gif used when the
                // model has no icon.
                ModelInfo modelInfo = ModelManager.GetCacheModelById(dr.FormId);
                string itemIcon = modelInfo.ItemIcon;
                if (string.IsNullOrEmpty(itemIcon)) itemIcon = "Default.gif";
                ImgCalss.Icon = itemIcon;
                Label LabStatusName = (Label)e.Row.FindControl("LabStatusName");
                LabStatusName.Text = Status.GetStatusNameByStatusCode(dr.Status);
                HypTitle.Text = dr.WorkName;
                HypTitle.NavigateUrl = "WorkView.aspx?WorkID=" + dr.WorkId;

                HyperLink Handle = (HyperLink)e.Row.FindControl("ContentModify");
                LinkButton Delete = (LinkButton)e.Row.FindControl("ContentDelete");
                Handle.Text = "修改";
                Handle.NavigateUrl = "Work.aspx?Action=Modify&WorkID=" + dr.WorkId;
                // An item already in the recycle bin gets a permanent delete link and a matching
                // warning. Any other item gets the recycle delete. EgvContent_RowCommand depends
                // on these command names.
                if (dr.Status == -3)
                {
                    Delete.Text = "彻底删除";
                    Delete.CommandName = "DeleteWorkAtRecycle";
                    Delete.OnClientClick = "if(!this.disabled) return confirm('删除后数据将彻底删除，不可恢复！确实要删除此事务吗？');";
                }
                else
                {
                    Delete.Text = "删除";
                    Delete.CommandName = "DeleteWork";
                    Delete.OnClientClick = "if(!this.disabled) return confirm('删除后你还可以从回收站中还原！确实要删除此事务吗？');";
                }
                
                
                Delete.CommandArgument = dr.WorkId.ToString();
            }
        }

        /// <summary>
        /// 设置标签栏位置
        /// </summary>
        private void SetTap(string tapvalue)
        {
            // All tab markers are cleared first, so exactly one tab is marked as current.
            EliteDraft.Text = "";
            ElitePending.Text = "";
            EliteAudited.Text = "";
            EliteTuigao.Text = "";
            EliteContentList.Text = "";
            EliteRecycle.Text = "";

            int tapvalue_int = DataConverter.CLng(tapvalue);
            string li_id = "id=\"current\"";

            // Maps status codes to tabs: -1 draft, 101 pending, 99 audited, -2 EliteTuigao, -3
            // recycle bin. Any other value marks the "all content" tab.
            switch (tapvalue_int)
            {
                case -1:
                    EliteDraft.Text = li_id;
                    break;
                case 101:
                    ElitePending.Text = li_id;
                    break;
                case 99:
                    EliteAudited.Text = li_id;
                    break;
                case -2:
                    EliteTuigao.Text = li_id;
                    break;
                case -3:
                    EliteRecycle.Text = li_id;
                    break;
                default:
                    EliteContentList.Text = li_id;
                    break;
            }
            // Only the recycle-bin tab makes the batch button delete permanently ("DC"). Every
            // other tab moves items to the bin ("D").
            if (tapvalue_int == -3)
            {
                EBtnBatchDelete.Text = "批量彻底删除";
                EBtnBatchDelete.OnClientClick = "return batchconfirm('确定要彻底删除选中的项目吗？本操作把选中的信息数据完全删除，不可恢复！');";
                EBtnBatchDelete.CommandName = "DC";
            }
            else
            {
                EBtnBatchDelete.Text = "批量删除";
                EBtnBatchDelete.OnClientClick = "return batchconfirm('确定要删除选中的项目吗？本操作把选中的信息移到回收站中。必要时您可从回收站中恢复！');";
                EBtnBatchDelete.CommandName = "D";
            }
            // An existing cookie is reused and updated. No expiry is set, so the browser keeps it
            // only for the session.
            HttpCookie hc = Request.Cookies[m_AdminShowType];
            if (hc == null)
                hc = new HttpCookie(m_AdminShowType, tapvalue);
            else
                hc.Value = tapvalue;

            Response.Cookies.Add(hc);
            // HdnStatus carries the tab's status code for the list, and paging restarts at the
            // first page.
            HdnStatus.Value = tapvalue;
            EgvContent.PageIndex = 0;

        }


    }
}

/*
 * Lists and manages the works of one category, given by the "cid" query value. Page_Load reads the
 * category and, on the first request, labels or hides the pass buttons according to the admin's
 * strongest step in that category's flow. It then restores the admin's last tab from a per-admin
 * cookie through SetTap. SetTap highlights one tab, sets button visibility and the batch-delete
 * mode, rewrites the cookie and stores the tab's status code in HdnStatus. Batch handlers split
 * the grid's comma-separated selection and change each work's status through
 * WorkManage.UpdateStatus, or remove it with WorkManage.Delete. Row commands do the same for a
 * single row.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkManageUI : AdminPage
    {
        /// <summary>
        /// Cookie name built from the admin's name, so each admin's last tab is remembered
        /// separately.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// Read once per request in Page_Load; SetTap and EBtnPass_Click rely on it being set
        /// first.
        /// </summary>
        private bool m_IsSuperAdmin;
        /// <summary>
        /// Category id from the "cid" query value. It picks the workflow for permission checks and
        /// is put back into redirect URLs so the list stays on the same category.
        /// </summary>
        private int m_CategoryId;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral EliteContentList;
        protected LinkButton LinkContentList;
        protected ExtendedLiteral EliteDraft;
        protected LinkButton LinkDraft;
        protected ExtendedLiteral ElitePending;
        protected LinkButton LinkPending;
        protected ExtendedLiteral EliteAudited;
        protected LinkButton LinkAudited;
        protected ExtendedLiteral EliteTuigao;
        protected LinkButton LinkTuigao;
        protected ExtendedLiteral EliteRecycle;
        protected LinkButton LinkRecycle;
        protected DropDownList DropRescentQuery;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvContent;
        protected HiddenField HdnListType;
        protected HiddenField HdnStatus;
        protected HiddenField HdnSearchType;
        protected HiddenField HdnSearchKeyword;
        protected ObjectDataSource OdsContents;
        protected Button EBtnBatchDelete;
        protected Button EBtnPass;
        protected Button EBtnCancelPass;
        protected Button EBtnRestore;
        protected DropDownList DrpSearchType;
        protected TextBox TxtSearchKeyword;
        protected Button BtnSearch;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_IsSuperAdmin = PEContext.Current.Admin.IsSuperAdmin;
            m_CategoryId = RequestInt32("cid");
            WorkCategoryInfo info = WorkCategory.GetWorkCategoryById(m_CategoryId);

            if (!string.IsNullOrEmpty(TxtSearchKeyword.Text))
            {
                // The keyword is HTML-encoded because user text is placed into the breadcrumb
                // markup.
                SmpNavigator.AdditionalNode = "搜索关键字<span style='color:red;'>" + HttpUtility.HtmlEncode(TxtSearchKeyword.Text) + "</span>的结果 ";
            }

            // Button text and visibility persist across postbacks through view state, so the flow
            // lookup runs only on the first request.
            if (!IsPostBack)
            {
                int flowId = info.FlowId;
                if (m_IsSuperAdmin)
                {
                    EBtnPass.Text = "终审通过";
                }
                else
                {
                    // Repeats the search done by GetUserFlowProcess. For roles "2,5" whose steps
                    // have PassActionStatus 1 and 2, the second step wins and its PassActionName
                    // becomes the button label.
                    string[] userRoles = PEContext.Current.Admin.Roles.Split(new[] { ',' });
                    FlowProcessInfo flowProcessInfoMax = new FlowProcessInfo(true);
                    foreach (string role in userRoles)
                    {
                        FlowProcessInfo flowInfo = FlowProcess.GetFlowProcessByRoles(flowId, DataConverter.CLng(role));
                        if (flowInfo.PassActionStatus > flowProcessInfoMax.PassActionStatus)
                            flowProcessInfoMax = flowInfo;
                    }
                    // No role has a step in this flow, so both approval buttons are hidden.
                    if (flowProcessInfoMax.IsNull)
                    {
                        EBtnPass.Visible = false;
                        EBtnCancelPass.Visible = false;
                    }
                    else
                        EBtnPass.Text = flowProcessInfoMax.PassActionName;
                }
            }
            // For an admin named "admin" the cookie is "admin_WorkManage_ShowType".
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_WorkManage_ShowType";
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            // With no cookie only the content-list tab is highlighted. SetTap is not called, so
            // HdnStatus and the batch-delete mode keep their markup values.
            if (cookie == null)
            {
                EliteContentList.Text = "id=\"current\"";
            }
            else
            {
                // Runs on every request, postbacks included, before event handlers. It therefore
                // resets the grid to page 0 each time, and ShowBookmarks calls it again with the
                // clicked tab.
                SetTap(cookie.Value);
            }
        }

        /// <summary>
        /// 批量删除，移除或彻底删除
        /// </summary>
        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            StringBuilder selectedIdString = EgvContent.SelectList;
            if (selectedIdString.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的项目！</li>");
                return;
            }
            // SetTap sets the sender's CommandName: "D" moves each work to status -3 (the recycle
            // tab), "DC" deletes it for good, and any other name changes nothing.
            Button button = (Button)sender;
            // RemoveEmptyEntries drops blanks, so "4,9," yields just 4 and 9.
            string[] idStrings = selectedIdString.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string idString in idStrings)
            {
                switch (button.CommandName)
                {
                    case "D":
                        WorkManage.UpdateStatus(DataConverter.CLng(idString), -3);
                        break;
                    case "DC":
                        WorkManage.Delete(DataConverter.CLng(idString));
                        break;
                }
            }
            WriteSuccessMsg("批量删除成功", Request.RawUrl);
        }

        /// <summary>
        /// 批量取消审核
        /// </summary>
        protected void EBtnCancelPass_Click(object sender, EventArgs e)
        {
            StringBuilder selectedIdString = EgvContent.SelectList;
            if (selectedIdString.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要取消审核的项目！</li>");
                return;
            }
            string[] idStrings = selectedIdString.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string idString in idStrings)
            {
                // Cancelling approval sets status 0, the same value Restore uses.
                WorkManage.UpdateStatus(DataConverter.CLng(idString), 0);
            }
            WriteSuccessMsg("批量取消审核成功", Request.RawUrl);
        }

        /// <summary>
        /// 批量审核
        /// </summary>
        protected void EBtnPass_Click(object sender, EventArgs e)
        {
            StringBuilder selectedIdString = EgvContent.SelectList;
            if (selectedIdString.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要审核的项目！</li>", Request.RawUrl);
                return;
            }

            // 99 is the final approved status shown on the audited tab. Other admins get their
            // highest step status from GetUserFlowProcess. This relies on m_CategoryId, which
            // Page_Load sets before postback event handlers run.
            int status = 99;
            if (!m_IsSuperAdmin)
            {
                var categoryInfo = WorkCategory.GetWorkCategoryById(m_CategoryId);
                int flowid = categoryInfo.FlowId;
                FlowProcessInfo flowProcess = GetUserFlowProcess(flowid);
                if (flowProcess.IsNull)
                {
                    WriteErrMsg("<li>对不起，您没有审核权限！</li>", Request.RawUrl);
                    return;
                }
                status = flowProcess.PassActionStatus;
            }

            string[] idStrings = selectedIdString.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string idString in idStrings)
            {
                WorkManage.UpdateStatus(DataConverter.CLng(idString), status);
            }
            WriteSuccessMsg("批量审核通过", Request.RawUrl);
        }

        /// <summary>
        /// 批量还原
        /// </summary>
        protected void EBtnRestore_Click(object sender, EventArgs e)
        {
            StringBuilder selectedIdString = EgvContent.SelectList;
            if (selectedIdString.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要还原的项目！</li>", Request.RawUrl);
                return;
            }

            // Restoring from the recycle tab (-3) sets status 0.
            int status = 0;

            string[] idStrings = selectedIdString.ToString().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string idString in idStrings)
            {
                WorkManage.UpdateStatus(DataConverter.CLng(idString), status);
            }
            WriteSuccessMsg("批量还原成功", Request.RawUrl);
        }

        /// <summary>
        /// 获得当前用户在某工作流中的审核步骤
        /// </summary>
        private static FlowProcessInfo GetUserFlowProcess(int workFlowId)
        {
            //当前登录用户角色ID列表
            string[] userRoles = PEContext.Current.Admin.Roles.Split(new[] { ',' });
            // Keeps the step with the largest PassActionStatus across the user's roles. Because
            // the comparison is strict, a tie keeps the first role found; no step leaves the null
            // marker.
            FlowProcessInfo flowProcessInfoMax = new FlowProcessInfo(true);
            foreach (string role in userRoles)
            {
                FlowProcessInfo tempFlowProcessInfo = FlowProcess.GetFlowProcessByRoles(workFlowId, DataConverter.CLng(role));
                if (tempFlowProcessInfo.PassActionStatus > flowProcessInfoMax.PassActionStatus)
                    flowProcessInfoMax = tempFlowProcessInfo;
            }
            return flowProcessInfoMax;
        }

        /// <summary>
        /// 导航栏中的书签切换事件
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // The tab link's CommandArgument holds the status code that SetTap maps to a tab.
            LinkButton lb = (LinkButton)sender;
            SetTap(lb.CommandArgument);
        }

        protected void EgvContent_RowCommand(object sender, CommandEventArgs e)
        {
            // Each command name is matched by its own if. Every branch redirects to
            // WorkManage.aspx with the current cid, reporting success or failure from the BLL
            // call's boolean result.
            if (e.CommandName == "DeleteWork")
            {
                int workId = DataConverter.CLng(e.CommandArgument.ToString());
                if (WorkManage.UpdateStatus(workId, -3))
                    WriteSuccessMsg("删除成功", "WorkManage.aspx?cid=" + m_CategoryId);
                else
                    WriteErrMsg("删除失败", "WorkManage.aspx?cid=" + m_CategoryId);
            }
            if (e.CommandName == "DeleteWorkAtRecycle")
            {
                int workId = DataConverter.CLng(e.CommandArgument.ToString());
                if (WorkManage.Delete(workId))
                    WriteSuccessMsg("彻底删除成功", "WorkManage.aspx?cid=" + m_CategoryId);
                else
                    WriteErrMsg("彻底删除失败", "WorkManage.aspx?cid=" + m_CategoryId);
            }
            if (e.CommandName == "Restore")
            {
                int workId = DataConverter.CLng(e.CommandArgument.ToString());
                if (WorkManage.UpdateStatus(workId, 0))
                    WriteSuccessMsg("还原成功", "WorkManage.aspx?cid=" + m_CategoryId);
                else
                    WriteErrMsg("还原失败", "WorkManage.aspx?cid=" + m_CategoryId);
            }
        }

        /// <summary>
        /// 执行搜索
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // The search values are copied into hidden fields so they persist across paging and
            // sorting postbacks before the grid is rebound.
            HdnSearchType.Value = DrpSearchType.SelectedValue;
            HdnSearchKeyword.Value = TxtSearchKeyword.Text;
            EgvContent.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected void DropSelectedIndex_Changed(object sender, EventArgs e)
        {
            HdnListType.Value = DropRescentQuery.SelectedValue;
            // Returns to the first page so a shorter re-sorted list cannot leave the grid past its
            // last page.
            EgvContent.PageIndex = 0;
        }

        protected void EgvContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                WorkInfo info = (WorkInfo)e.Row.DataItem;
                HyperLink hlTitle = e.Row.FindControl("HypTitle") as HyperLink;
                LinkImage _LinkImage = e.Row.FindControl("LinkImageModel") as LinkImage;
                // The row icon comes from the cached model for the work's form id, with
                // "Default.gif" used when that icon is empty.
                string modelIcon = ModelManager.GetCacheModelById(info.FormId).ItemIcon;
                if (string.IsNullOrEmpty(modelIcon)) modelIcon = "Default.gif";
                _LinkImage.Icon = modelIcon;
                Label workStatus = (Label)e.Row.FindControl("LabStatusName");
                workStatus.Text = Status.GetStatusNameByStatusCode(info.Status);

                hlTitle.Text = info.WorkName;
                hlTitle.NavigateUrl = "WorkView.aspx?WorkID=" + info.WorkId;
                HyperLink hlModify = (HyperLink)e.Row.FindControl("ContentModify");
                LinkButton hlDelete = (LinkButton)e.Row.FindControl("ContentDelete");
                LinkButton hlRestore = (LinkButton)e.Row.FindControl("ContentRestore");
                hlModify.Text = "修改";
                hlModify.NavigateUrl = "Work.aspx?Action=Modify&WorkID=" + info.WorkId + "&customformid=" + info.FormId;
                // Rows already in the recycle tab (-3) get permanent delete, a restore link and no
                // modify link. Other rows get a soft delete that moves them to -3.
                if (info.Status == -3)
                {
                    hlDelete.Text = "彻底删除";
                    hlDelete.CommandName = "DeleteWorkAtRecycle";
                    hlDelete.OnClientClick = "if(!this.disabled) return confirm('删除后数据将彻底删除，不可恢复！确实要删除此记录吗？');";
                    hlModify.Visible = false;
                    hlRestore.Visible = true;
                    hlRestore.Text = "还原";
                    hlRestore.CommandName = "Restore";
                    hlRestore.CommandArgument = info.WorkId.ToString();
                }
                else
                {
                    hlDelete.Text = "删除";
                    hlDelete.CommandName = "DeleteWork";
                    hlDelete.OnClientClick = "if(!this.disabled) return confirm('删除后你还可以从回收站中还原！确实要删除此记录吗？');";
                }
                // Set for both branches; EgvContent_RowCommand reads it back as the work id.
                hlDelete.CommandArgument = info.WorkId.ToString();
            }
        }

        /// <summary>
        /// 切换书签
        /// </summary>
        private void SetTap(string tapvalue)
        {
            // All tab highlights are cleared first, so exactly one tab ends up marked.
            EliteDraft.Text = "";
            ElitePending.Text = "";
            EliteAudited.Text = "";
            EliteTuigao.Text = "";
            EliteContentList.Text = "";
            EliteRecycle.Text = "";
            // The value comes from the cookie or a tab link. -1, 101, 99, -2 and -3 mark
            // EliteDraft, ElitePending, EliteAudited, EliteTuigao and EliteRecycle; 100, or any
            // other value, marks EliteContentList.
            int tap = DataConverter.CLng(tapvalue);
            string current = "id=\"current\"";
            switch (tap)
            {
                case -1:
                    EliteDraft.Text = current;
                    EBtnPass.Visible = true;
                    EBtnCancelPass.Visible = true;
                    EBtnRestore.Visible = false;
                    break;
                case 101:
                    ElitePending.Text = current;
                    EBtnPass.Visible = true;
                    EBtnCancelPass.Visible = true;
                    EBtnRestore.Visible = false;
                    break;
                case 99:
                    EliteAudited.Text = current;
                    EBtnPass.Visible = true;
                    EBtnCancelPass.Visible = true;
                    EBtnRestore.Visible = false;
                    break;
                case -2:
                    EliteTuigao.Text = current;
                    EBtnPass.Visible = true;
                    EBtnCancelPass.Visible = true;
                    EBtnRestore.Visible = false;
                    break;
                case -3:
                    EliteRecycle.Text = current;
                    EBtnPass.Visible = false;
                    EBtnCancelPass.Visible = false;
                    EBtnRestore.Visible = true;
                    break;
                case 100:
                default:
                    EliteContentList.Text = current;
                    EBtnPass.Visible = true;
                    EBtnCancelPass.Visible = true;
                    EBtnRestore.Visible = false;
                    break;
            }
            // This runs after the switch because the switch makes the pass buttons visible. Admins
            // without a step in the category's flow lose them on every tab.
            if (!m_IsSuperAdmin && GetUserFlowProcess(WorkCategory.GetWorkCategoryById(m_CategoryId).FlowId).IsNull)
            {
                EBtnPass.Visible = false;
                EBtnCancelPass.Visible = false;
            }
            // The recycle tab switches batch delete to permanent mode ("DC"); every other tab uses
            // "D", which moves items to the recycle tab.
            if (tap == -3)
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

            // The tab is written back so the next visit restores it. No expiry is set, so the
            // browser keeps it as a session cookie.
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, tapvalue);
            }
            else
            {
                cookie.Value = tapvalue;
            }
            Response.Cookies.Add(cookie);
            // HdnStatus carries the selected status code, and the grid returns to page 0 whenever
            // the tab is set.
            HdnStatus.Value = tapvalue;
            EgvContent.PageIndex = 0;
        }
    }
}

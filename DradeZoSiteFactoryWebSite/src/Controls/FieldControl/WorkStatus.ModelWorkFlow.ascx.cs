/*
 * Builds the set of status choices for a submitted work item as a radio list, on first load only.
 * Which choices appear depends on three things: whether the page is an administrator page, whether
 * the item is being added or modified, and what the workflow of the work's category allows for the
 * admin's roles. Super admins and categories with flow id -1 get fixed draft, rejection and pass
 * options. Other admins get the reject and pass actions defined for their roles. Members get draft
 * and contribution, and anonymous visitors get contribution only. On postback the chosen value is
 * copied into FieldValue.
 */
using System;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.WorkFlow;
using DradeZo.SiteFactory.Enumerations;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 投稿状态
    /// </summary>
    public class WorkStatus : BaseFieldControl
    {
        /// <summary>
        /// 状态选择列表
        /// </summary>
        protected RadioButtonList RadlStatus;

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A zero category id is taken to mean an existing work is being edited, so the
                // category is looked up through the work id from the request instead.
                int WorkCategoryId = DataConverter.CLng(HttpContext.Current.Request["WorkCategoryID"]);
                if (0 == WorkCategoryId)//不是添加文章
                    WorkCategoryId = WorkManage.GetWorkInfoById(DataConverter.CLng(HttpContext.Current.Request["WorkID"])).WorkCategoryId;

                if (IsAdminManage)
                {
                    // The flow id and the admin's roles select the process step whose reject and
                    // pass actions are offered below.
                    int flowId = WorkCategory.GetWorkCategoryById(WorkCategoryId).FlowId;
                    string roles = PEContext.Current.Admin.Roles;
                    FlowProcessInfo m_flowProcess = FlowProcess.GetFlowProcessByRoles(flowId, roles);
                    if (RequestStringToLower("Action") == "modify")
                    {
                        ListItem m_list_draft = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Draft"),"-1");
                        // The "no change" item carries the current FieldValue as its value, so
                        // choosing it keeps the status as it is.
                        ListItem m_list_FieldValue = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_NoChange"),FieldValue);
                        m_list_FieldValue.Selected = true;
                        // Flow id -1 is treated like super-admin access: the fixed statuses -1
                        // (draft), -2 (rejection) and 99 (pass) are offered.
                        if (PEContext.Current.Admin.IsSuperAdmin || flowId == -1)
                        {
                            ListItem m_list_back = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Rejection"),"-2");

                            RadlStatus.Items.Add(m_list_draft);
                            RadlStatus.Items.Add(m_list_back);
                            // If the work is already at 99, the no-change item is relabelled as
                            // pass rather than adding a second pass item. Example: with FieldValue
                            // "0" the items are Draft -1, Rejection -2, No change 0 (selected),
                            // Pass 99.
                            if (FieldValue == "99")
                            {
                                m_list_FieldValue.Text = GetGlobalDynamicPage("Controls_FieldControl_StatusType_PassAuditing");
                                RadlStatus.Items.Add(m_list_FieldValue);
                            }
                            else
                            {
                                RadlStatus.Items.Add(m_list_FieldValue);

                                ListItem m_list_sub = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_PassAuditing"),"99");
                                RadlStatus.Items.Add(m_list_sub);
                            }
                        }
                        else if (!m_flowProcess.IsNull)
                        {
                            ListItem m_list_back = new ListItem(m_flowProcess.RejectActionName,m_flowProcess.RejectActionStatus.ToString());
                            ListItem m_list_sub = new ListItem(m_flowProcess.PassActionName,m_flowProcess.PassActionStatus.ToString());

                            RadlStatus.Items.Add(m_list_back);
                            if (FieldValue == m_flowProcess.PassActionStatus.ToString())
                            {
                                m_list_FieldValue.Text = m_flowProcess.PassActionName;
                                RadlStatus.Items.Add(m_list_FieldValue);
                            }
                            else
                            {
                                RadlStatus.Items.Add(m_list_FieldValue);
                                RadlStatus.Items.Add(m_list_sub);
                            }

                        }
                        else
                        {
                            RadlStatus.Items.Add(m_list_FieldValue);
                        }
                    }
                    else
                    {
                        ListItem m_list_draft = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Draft"),"-1");
                        ListItem m_list_Auditing = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_WaitAuditing"),"0");

                        RadlStatus.Items.Add(m_list_draft);
                        RadlStatus.Items.Add(m_list_Auditing);

                        // When adding, waiting-for-audit (0) is preselected, and the pass item
                        // added below is also marked selected.
                        m_list_Auditing.Selected = true;
                        if (PEContext.Current.Admin.IsSuperAdmin || flowId == -1)
                        {
                            ListItem m_list_passed = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_PassAuditing"),"99");
                            m_list_passed.Selected = true;

                            RadlStatus.Items.Add(m_list_passed);
                        }
                        else if (!m_flowProcess.IsNull)
                        {
                            ListItem m_list_passed = new ListItem(m_flowProcess.PassActionName,m_flowProcess.PassActionStatus.ToString());
                            m_list_passed.Selected = true;

                            RadlStatus.Items.Add(m_list_passed);
                        }
                    }
                }
                else
                {
                    if (PEContext.Current.User.Identity.IsAuthenticated)
                    {
                        ListItem m_list_draft = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Draft"),"-1");
                        ListItem m_list_Auditing = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Contribution"),"0");
                        // Here the raw Action value is compared case-sensitively with "Modify",
                        // unlike the lowercased comparison on the admin branch.
                        if (HttpContext.Current.Request["Action"] == "Modify")
                        {
                            // When editing, the draft item is preselected only if the stored
                            // status is exactly "-1"; any other value selects contribution.
                            if (FieldValue == "-1")
                            {
                                m_list_draft.Selected = true;
                            }
                            else
                            {
                                m_list_Auditing.Selected = true;
                            }
                        }
                        else
                        {
                            m_list_Auditing.Selected = true;
                        }

                        RadlStatus.Items.Add(m_list_draft);
                        RadlStatus.Items.Add(m_list_Auditing);
                    }
                    else
                    {
                        // Anonymous visitors can only submit for contribution, with status 0.
                        ListItem m_list_Auditing = new ListItem(GetGlobalDynamicPage("Controls_FieldControl_StatusType_Contribution"),"0");
                        RadlStatus.Items.Add(m_list_Auditing);
                        m_list_Auditing.Selected = true;
                    }
                }
                RadlStatus.RepeatLayout = RepeatLayout.Flow;
                RadlStatus.RepeatDirection = RepeatDirection.Horizontal;
            }
            else
            {
                // Items are built only on the first load, so a postback just reads back the
                // selected value.
                FieldValue = RadlStatus.SelectedValue;
            }
        }

    }
}

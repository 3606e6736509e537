/*
 * Lets an administrator edit the publishing permissions of one member or one member group, chosen
 * by the Id and IdType query values. On first load, five general settings are copied from the
 * stored user or group setting into form controls. Two grids are bound: content nodes with four
 * permission check boxes per row, and specials with one input box. In both grids the first row
 * stands for all entries (id -1), and its client IDs are captured while binding so that the other
 * rows' click scripts can clear it. On submit, the form settings are merged into the stored
 * settings and saved, then each permission is rewritten by deleting old records and adding id
 * lists, with -1 appended when the listed count equals the grid's entries minus one.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class PublishPermissions : AdminPage
    {
        /// <summary>
        /// Accumulates special ids in SaveUserSpecialPermissions; as a field it starts empty on
        /// each request and is filled once per submit.
        /// </summary>
        private StringBuilder m_InputSpecialIds = new StringBuilder();
        private StringBuilder m_ManageSpecialIds = new StringBuilder();
        /// <summary>
        /// Holds a user id or a group id, depending on m_IdType.
        /// </summary>
        private int m_Id;
        private int m_IdType;
        private bool m_IsAnonymous;//是否匿名用户
        /// <summary>
        /// Client IDs of the four check boxes in the all-nodes row, captured in
        /// UserNodeContentSelectPermission and embedded in the onclick scripts of later rows.
        /// </summary>
        private string m_NodeInputId;
        private string m_NodeNoNeedCheckId;
        private string m_NodeManageSelfInfoId;
        private string m_NodeSetToNotCheckId;
        /// <summary>
        /// True when the matching all-nodes box is in effect; set from stored -1 records on first
        /// load and from the row-0 boxes on submit, where it adds every row's id to the list.
        /// </summary>
        private bool m_NodeInputAll;
        private bool m_NodeNoNeedCheckAll;
        private bool m_NodeManageSelfInfoAll;
        private bool m_NodeSetToNotCheckAll;
        /// <summary>
        /// Per-row scratch references reused by the loop in SaveUserNodePermissions.
        /// </summary>
        private CheckBox m_ChkNodeInput;
        private CheckBox m_ChkNodeNoNeedCheck;
        private CheckBox m_ChkNodeManageSelfInfo;
        private CheckBox m_ChkNodeSetToNotCheck;
        /// <summary>
        /// Reset to true in Page_Load and cleared by EgvNodes_RowDataBound when a node has purview
        /// type 3; SetUserContentNodeAll uses them to withhold and disable the all-nodes boxes.
        /// </summary>
        private bool m_IsNodeInputAll;
        private bool m_IsNodeNoNeedCheckAll;
        private bool m_IsNodeManageSelfInfoAll;
        private bool m_IsNodeSetToNotCheckAll;
        /// <summary>
        /// Client ID of the all-specials check box, captured when the -1 special row binds.
        /// </summary>
        private string m_InputSpecialId;
        /// <summary>
        /// Set when a stored input grant covers the all-specials row, after which later rows are
        /// not ticked individually; overwritten from the row-0 box on submit.
        /// </summary>
        private bool m_InputSpecialAll;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before any query value is read.
            RolePermissions.BusinessAccessCheck(OperateCode.User_UserOrHostUserPurview);
            m_Id = RequestInt32("Id");
            m_IdType = RequestInt32("IdType");//0为会员1为会员组
            // Only a group id equal to the anonymous group sets the flag; a user in that group is
            // not flagged here.
            if (IdType_Enmu.Group == (IdType_Enmu)m_IdType && Group_Enum.Anonymous == (Group_Enum)m_Id)
            {
                m_IsAnonymous = true;
            }
            // Reset on every request, postbacks included; only the node grid's RowDataBound clears
            // them.
            m_IsNodeInputAll = true;
            m_IsNodeNoNeedCheckAll = true;
            m_IsNodeManageSelfInfoAll = true;
            m_IsNodeSetToNotCheckAll = true;
            // The positive-id check is skipped for the anonymous group.
            if (m_Id <= 0 && !m_IsAnonymous)
            {
                WriteErrMsg("当前ID不存在！");
            }
            // InitPurview does nothing on postbacks, so the values the admin typed stay in the
            // controls for BtnSubmit_Click.
            InitPurview();
            if (!Page.IsPostBack)
            {
                // On postback the boxes are not re-ticked from storage; SaveUserNodePermissions
                // reads what was posted.
                InitNodePermissions();
            }
        }

        /// <summary>
        /// Copies stored general settings into the form controls through the PurviewInfo setter. A
        /// group with an empty GroupSetting gets new UserPurviewInfo(true); a user with an empty
        /// UserSetting gets the group's setting unless the group is the anonymous one, in which
        /// case the controls keep their markup values. Unlike GetPurviewInfo, IsInheritGroupRole is
        /// not consulted here.
        /// </summary>
        private void InitPurview()
        {
            if (!Page.IsPostBack)
            {
                if (IdType_Enmu.Group == (IdType_Enmu)m_IdType)
                {
                    if (m_IsAnonymous)
                    {
                        // The point fields are hidden for the anonymous group.
                        LblGetPoint.Visible = false;
                        TxtGetPoint.Visible = false;
                        LblGetPoint2.Visible = false;
                    }
                    UserGroupsInfo userGroup = UserGroups.GetUserGroupById((int)DataConverter.CLng(m_Id));
                    if (string.IsNullOrEmpty(userGroup.GroupSetting))
                    {
                        PurviewInfo = new UserPurviewInfo(true);
                    }
                    else
                    {
                        PurviewInfo = UserGroups.GetGroupSetting(userGroup.GroupSetting);
                    }
                }
                else if (IdType_Enmu.User == (IdType_Enmu)m_IdType)
                {
                    UserInfo userInfo = Users.GetUserById(m_Id);

                    if (string.IsNullOrEmpty(userInfo.UserSetting))
                    {
                        UserGroupsInfo userGroup = UserGroups.GetUserGroupById(userInfo.GroupId);
                        if (Group_Enum.Anonymous != (Group_Enum)userGroup.GroupId)
                        {
                            PurviewInfo = UserGroups.GetGroupSetting(userGroup.GroupSetting);
                        }
                    }
                    else
                    {
                        PurviewInfo = (UserPurviewInfo)userInfo.UserPurview;
                    }   
                }
            }
        }

        /// <summary>
        /// Loads the stored settings, not the form. It starts from a default UserPurviewInfo, which
        /// is returned unchanged when IdType is neither group nor user, or when a user falls back
        /// to the anonymous group. A user falls back to the group's setting when UserSetting is
        /// empty or IsInheritGroupRole is set.
        /// </summary>
        private IUserPurviewInfo GetPurviewInfo()
        {
            IUserPurviewInfo purviewInfo = new UserPurviewInfo();
            if (IdType_Enmu.Group == (IdType_Enmu)m_IdType)
            {
                UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById((int)DataConverter.CLng(m_Id));

                if (string.IsNullOrEmpty(userGroupInfo.GroupSetting))
                {
                    purviewInfo = new UserPurviewInfo(true);
                }
                else
                {
                    purviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
                }
            }
            else if (IdType_Enmu.User == (IdType_Enmu)m_IdType)
            {
                UserInfo userInfo = Users.GetUserById(m_Id);


                if (string.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)
                {
                    UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);
                    if ((Group_Enum)userGroupInfo.GroupId != Group_Enum.Anonymous)
                    {
                        purviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
                    }
                }
                else
                {
                    purviewInfo = userInfo.UserPurview;
                }
            }
            return purviewInfo;
        }

        /// <summary>
        /// The getter reloads stored settings via GetPurviewInfo on every access, so fields not on
        /// this form keep their stored values, then it overwrites the five form-backed fields. The
        /// setter copies only those five fields into the controls.
        /// </summary>
        public UserPurviewInfo PurviewInfo
        {
            get
            {
                UserPurviewInfo info = (UserPurviewInfo)GetPurviewInfo();
                info.SetEditor = SetEditor;
                info.MaxPublicInfoOneDay = MaxPublicInfoOneDay;
                info.GetExp = GetExp;
                info.GetPoint = GetPoint;
                info.IsXssFilter = IsXssFilter;
                return info;
            }
            set
            {
                SetEditor = value.SetEditor;
                MaxPublicInfoOneDay = value.MaxPublicInfoOneDay;
                GetExp = value.GetExp;
                GetPoint = value.GetPoint;
                IsXssFilter = value.IsXssFilter;
            }
        }

        public bool SetEditor
        {
            get { return ChkSetEditor.Checked; }
            set { ChkSetEditor.Checked = value; }
        }

        public int MaxPublicInfoOneDay
        {
            // Read from the text box on each access through DataConverter.CLng and narrowed to
            // int.
            get { return (int)DataConverter.CLng(TxtMaxPublicInfoOneDay.Text); }
            set { TxtMaxPublicInfoOneDay.Text = value.ToString(); }
        }

        public int GetExp
        {
            get { return (int)DataConverter.CLng(TxtGetExp.Text); }
            set { TxtGetExp.Text = value.ToString(); }
        }

        public int GetPoint
        {
            get { return (int)DataConverter.CLng(TxtGetPoint.Text); }
            set { TxtGetPoint.Text = value.ToString(); }
        }

        public bool IsXssFilter
        {
            get { return ChkIsXssFilter.Checked; }
            set { ChkIsXssFilter.Checked = value; }
        }

        /// <summary>
        /// Saves the general settings first, then node and special permissions, then emits a script
        /// that closes the browser window. For a group, the merged PurviewInfo is serialized into
        /// GroupSetting and the group is updated. For a user, IsInheritGroupRole is cleared and
        /// saved before SaveUserPurview, whose PurviewInfo argument reloads the user through
        /// GetPurviewInfo.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (IdType_Enmu.Group == (IdType_Enmu)m_IdType)
            {
                UserGroupsInfo userGroupInfo = UserGroups.GetUserGroupById(m_Id);
                Serialize<UserPurviewInfo> serializer = new Serialize<UserPurviewInfo>();
                userGroupInfo.GroupSetting = serializer.SerializeField(PurviewInfo);

                DataActionState result = DataActionState.Error;

                result = UserGroups.Update(userGroupInfo);

                if (DataActionState.Error == result)
                {
                    WriteErrMsg("<li>设置" + userGroupInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
                }
            }
            else if (IdType_Enmu.User == (IdType_Enmu)m_IdType)
            {
                UserInfo userInfo = Users.GetUserById(m_Id);
                // Cleared so the user stops taking the group's settings once it has its own.
                userInfo.IsInheritGroupRole = false;
                if (!Users.Update(userInfo))
                {
                    WriteErrMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
                if (!Users.SaveUserPurview(PurviewInfo, m_Id))
                {
                    WriteErrMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
            }

            // Runs for both groups and users, after the settings branch.
            SaveUserNodePermissions();
            SaveUserSpecialPermissions();
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "windowsclose", "<script type='text/javascript'>window.close();</script>");
        }

        #region 栏目权限
        /// <summary>
        /// 初始化栏目权限
        /// </summary>
        private void InitNodePermissions()
        {
            // The empty list created here is replaced by the query result on the next line.
            IList<RoleNodePermissionsInfo> userNodePermissionsList = new List<RoleNodePermissionsInfo>();
            userNodePermissionsList = UserPermissions.GetNodePermissionsById(m_Id, -2, m_IdType);
            if (!m_IsAnonymous)
            {
                // Columns 4 and 5 hold the manage-own-info and set-to-not-check boxes; they stay
                // hidden for the anonymous group, and SaveUserNodePermissions then skips those two
                // codes.
                EgvNodes.Columns[4].Visible = true;
                EgvNodes.Columns[5].Visible = true;
            }
            // Order matters: SetUserContentNodeAll sets the m_Node*All flags that
            // SetUserContentNode checks, so a stored all-nodes grant keeps per-node boxes for that
            // code unticked.
            SetUserContentNodeAll(userNodePermissionsList);
            SetUserContentNode(userNodePermissionsList);

            LtrShoweShopExplain.Visible = SiteConfig.SiteInfo.ShowPririFen;
        }

        /// <summary>
        /// 设置用户栏目权限
        /// </summary>
        private void SetUserContentNode(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            // Matches each row's node id, taken from cell 0 text, against every stored record,
            // giving rows × records comparisons. A box is ticked only when its operate code
            // matches, the all flag for that code is false, and the box is enabled; type-3 nodes
            // have disabled boxes. Example: a record with NodeId 5 and User_Content_Input, and a
            // row whose cell 0 reads "5", ticks that row's input box unless m_NodeInputAll is
            // true.
            for (int i = 0; i < EgvNodes.Rows.Count; i++)
            {
                CheckBox chkInput = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeInput");
                CheckBox chkNoNeedCheck = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeNoNeedCheck");
                CheckBox chkManageSelfInfo = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeManageSelfInfo");
                CheckBox chkSetToNotCheck = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeSetToNotCheck");
                int nodeId = (int)DataConverter.CLng(EgvNodes.Rows[i].Cells[0].Text);
                for (int j = 0; j < roleNodePermissionsList.Count; j++)
                {
                    if (roleNodePermissionsList[j].NodeId == nodeId)
                    {
                        if ((int)OperateCode.User_Content_Input == (int)roleNodePermissionsList[j].OperateCode && !m_NodeInputAll)
                        {
                            if (chkInput.Enabled)
                            {
                                chkInput.Checked = true;
                            }
                        }
                        if ((int)OperateCode.User_Content_NoNeedCheck == (int)roleNodePermissionsList[j].OperateCode && !m_NodeNoNeedCheckAll)
                        {
                            if (chkNoNeedCheck.Enabled)
                            {
                                chkNoNeedCheck.Checked = true;
                            }
                        }
                        if ((int)OperateCode.User_Content_ManageSelfInfo == (int)roleNodePermissionsList[j].OperateCode && !m_NodeManageSelfInfoAll)
                        {
                            if (chkManageSelfInfo.Enabled)
                            {
                                chkManageSelfInfo.Checked = true;
                            }
                        }
                        if ((int)OperateCode.User_Content_SetToNotCheck == (int)roleNodePermissionsList[j].OperateCode && !m_NodeSetToNotCheckAll)
                        {
                            if (chkSetToNotCheck.Enabled)
                            {
                                chkSetToNotCheck.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置用户栏目全选权限
        /// </summary>
        private void SetUserContentNodeAll(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            // Row 0 is taken as the all-nodes row and must exist; the indexer throws on an empty
            // grid.
            CheckBox chkInputAll = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeInput");
            CheckBox chkNoNeedCheckAll = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeNoNeedCheck");
            CheckBox chkManageSelfInfoAll = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeManageSelfInfo");
            CheckBox chkSetToNotCheckAll = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeSetToNotCheck");
            for (int i = 0; i < roleNodePermissionsList.Count; i++)
            {
                // Stored records with NodeId -1 are the all-nodes grants.
                if (-1 == roleNodePermissionsList[i].NodeId)
                {
                    // Applied only if no type-3 node cleared m_IsNodeInputAll during binding.
                    if ((int)OperateCode.User_Content_Input == (int)roleNodePermissionsList[i].OperateCode && m_IsNodeInputAll)
                    {
                        chkInputAll.Checked = true;
                        m_NodeInputAll = true;
                    }
                    if ((int)OperateCode.User_Content_NoNeedCheck == (int)roleNodePermissionsList[i].OperateCode && m_IsNodeNoNeedCheckAll)
                    {
                        chkNoNeedCheckAll.Checked = true;
                        m_NodeNoNeedCheckAll = true;
                    }
                    if ((int)OperateCode.User_Content_ManageSelfInfo == (int)roleNodePermissionsList[i].OperateCode && m_IsNodeManageSelfInfoAll)
                    {
                        chkManageSelfInfoAll.Checked = true;
                        m_NodeManageSelfInfoAll = true;
                    }
                    if ((int)OperateCode.User_Content_SetToNotCheck == (int)roleNodePermissionsList[i].OperateCode && m_IsNodeSetToNotCheckAll)
                    {
                        chkSetToNotCheckAll.Checked = true;
                        m_NodeSetToNotCheckAll = true;
                    }
                }
            }
            // Disables each all-nodes box once any bound node had purview type 3, so that
            // permission cannot be granted to all nodes at once.
            chkInputAll.Enabled = m_IsNodeInputAll;
            chkNoNeedCheckAll.Enabled = m_IsNodeNoNeedCheckAll;
            chkManageSelfInfoAll.Enabled = m_IsNodeManageSelfInfoAll;
            chkSetToNotCheckAll.Enabled = m_IsNodeSetToNotCheckAll;
        }

        /// <summary>
        /// Appends selectId through StringHelper.AppendString only when isChecked; otherwise the
        /// builder is unchanged.
        /// </summary>
        private static void AppendSelectId(bool isChecked, string selectId, ref StringBuilder roleIdList)
        {
            if (isChecked)
                StringHelper.AppendString(roleIdList, selectId);
        }

        /// <summary>
        /// 增加会员或会员组栏目权限
        /// </summary>
        private void SaveUserNodePermissions()
        {
            // Builds one id list per operate code from the posted grid, then replaces the stored
            // records for each code.
            string nodeId = "";
            StringBuilder m_InputId = new StringBuilder();
            StringBuilder m_NoNeedCheckId = new StringBuilder();
            StringBuilder m_ManageSelfInfoId = new StringBuilder();
            StringBuilder m_SetToNotCheckId = new StringBuilder();
            //全部设置
            m_NodeInputAll = ((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeInput")).Checked;
            m_NodeNoNeedCheckAll = ((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeNoNeedCheck")).Checked;
            // For the anonymous group, the manage-own-info and set-to-not-check all flags are not
            // read from the grid, and their stored records are left untouched below.
            if (!m_IsAnonymous)
            {
                m_NodeManageSelfInfoAll = ((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeManageSelfInfo")).Checked;
                m_NodeSetToNotCheckAll = ((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeSetToNotCheck")).Checked;
            }

            // Every row, row 0 included, can add its data key. Cells 2 to 5 hold the boxes in
            // order: input, no-need-check, manage-own-info, set-to-not-check.
            for (int i = 0; i < EgvNodes.Rows.Count; i++)
            {
                m_ChkNodeInput = (CheckBox)EgvNodes.Rows[i].Cells[2].FindControl("ChkNodeInput");
                m_ChkNodeNoNeedCheck = (CheckBox)EgvNodes.Rows[i].Cells[3].FindControl("ChkNodeNoNeedCheck");
                // The id comes from DataKeys here, whereas SetUserContentNode reads cell 0 text.
                nodeId = EgvNodes.DataKeys[i].Value.ToString();
                //如果全部选中，则给所以节点赋于选择权限
                AppendSelectId(m_ChkNodeInput.Checked || m_NodeInputAll, nodeId, ref m_InputId);
                AppendSelectId(m_ChkNodeNoNeedCheck.Checked || m_NodeNoNeedCheckAll, nodeId, ref m_NoNeedCheckId);
                if (!m_IsAnonymous)
                {
                    m_ChkNodeManageSelfInfo = (CheckBox)EgvNodes.Rows[i].Cells[4].FindControl("ChkNodeManageSelfInfo");
                    m_ChkNodeSetToNotCheck = (CheckBox)EgvNodes.Rows[i].Cells[5].FindControl("ChkNodeSetToNotCheck");
                    AppendSelectId(m_ChkNodeManageSelfInfo.Checked || m_NodeManageSelfInfoAll, nodeId, ref m_ManageSelfInfoId);
                    AppendSelectId(m_ChkNodeSetToNotCheck.Checked || m_NodeSetToNotCheckAll, nodeId, ref m_SetToNotCheckId);
                }
            }
            //如果全部选中，则给全部节点赋于选择权限
            AppendAllId(m_InputId, EgvNodes.Rows.Count - 1);
            // The count passed is the row count minus one, the grid without its all-nodes row; for
            // example, 4 rows with 3 ids listed appends -1.
            AppendAllId(m_NoNeedCheckId, EgvNodes.Rows.Count - 1);

            // Deleting before adding means earlier grants for this code do not survive alongside
            // the new list.
            UserPermissions.DeleteNodePermissions(m_Id, OperateCode.User_Content_Input, m_IdType);
            UserPermissions.AddNodePermissions(m_Id, OperateCode.User_Content_Input, m_InputId.ToString(), m_IdType);

            UserPermissions.DeleteNodePermissions(m_Id, OperateCode.User_Content_NoNeedCheck, m_IdType);
            UserPermissions.AddNodePermissions(m_Id, OperateCode.User_Content_NoNeedCheck, m_NoNeedCheckId.ToString(), m_IdType);

            if (!m_IsAnonymous)
            {
                AppendAllId(m_ManageSelfInfoId, EgvNodes.Rows.Count - 1);
                AppendAllId(m_SetToNotCheckId, EgvNodes.Rows.Count - 1);

                UserPermissions.DeleteNodePermissions(m_Id, OperateCode.User_Content_ManageSelfInfo, m_IdType);
                UserPermissions.AddNodePermissions(m_Id, OperateCode.User_Content_ManageSelfInfo, m_ManageSelfInfoId.ToString(), m_IdType);

                UserPermissions.DeleteNodePermissions(m_Id, OperateCode.User_Content_SetToNotCheck, m_IdType);
                UserPermissions.AddNodePermissions(m_Id, OperateCode.User_Content_SetToNotCheck, m_SetToNotCheckId.ToString(), m_IdType);
            }
        }

        /// <summary>
        /// Wires client-side click handlers. The all-nodes row (NodeId -1) stores its four box
        /// client IDs in fields and calls ChkNodeAll; other rows call ChkWipeOffNodeAll with those
        /// stored IDs. The all-nodes row must therefore bind first, or the IDs are still null and
        /// the script argument is empty.
        /// </summary>
        private void UserNodeContentSelectPermission(GridViewRowEventArgs e, NodeInfo nodeInfo)
        {
            CheckBox chkInput = (CheckBox)e.Row.FindControl("ChkNodeInput");
            CheckBox chkNoNeedCheck = (CheckBox)e.Row.FindControl("ChkNodeNoNeedCheck");
            CheckBox chkManageSelfInfo = (CheckBox)e.Row.FindControl("ChkNodeManageSelfInfo");
            CheckBox chkSetToNotCheck = (CheckBox)e.Row.FindControl("ChkNodeSetToNotCheck");
            if (-1 == nodeInfo.NodeId)
            {
                m_NodeInputId = chkInput.ClientID;
                m_NodeNoNeedCheckId = chkNoNeedCheck.ClientID;
                m_NodeManageSelfInfoId = chkManageSelfInfo.ClientID;
                m_NodeSetToNotCheckId = chkSetToNotCheck.ClientID;
                chkInput.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkInput.ID + "'," + m_NodeInputId + ")");
                chkNoNeedCheck.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkNoNeedCheck.ID + "'," + m_NodeNoNeedCheckId + ")");
                chkManageSelfInfo.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkManageSelfInfo.ID + "'," + m_NodeManageSelfInfoId + ")");
                chkSetToNotCheck.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkSetToNotCheck.ID + "'," + m_NodeSetToNotCheckId + ")");
            }
            else
            {
                chkInput.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodeInputId + ")");
                chkNoNeedCheck.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodeNoNeedCheckId + ")");
                chkManageSelfInfo.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodeManageSelfInfoId + ")");
                chkSetToNotCheck.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodeSetToNotCheckId + ")");
            }
        }

        protected void EgvNodes_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                NodeInfo nodeInfo = new NodeInfo();
                nodeInfo = (NodeInfo)e.Row.DataItem;

                CheckBox chkInput = (CheckBox)e.Row.FindControl("ChkNodeInput");
                CheckBox chkNoNeedCheck = (CheckBox)e.Row.FindControl("ChkNodeNoNeedCheck");
                CheckBox chkManageSelfInfo = (CheckBox)e.Row.FindControl("ChkNodeManageSelfInfo");
                CheckBox chkSetToNotCheck = (CheckBox)e.Row.FindControl("ChkNodeSetToNotCheck");
                var labNodeShowTree = (ExtendedLabel)e.Row.FindControl("LabNodeShowTree");

                //输出每行树形线条和栏目目录
                labNodeShowTree.BeginTag = Nodes.GetTreeLine(nodeInfo.Depth, nodeInfo.ParentPath, nodeInfo.NextId, nodeInfo.Child);//输出每行树形线条
                labNodeShowTree.EndTag = Nodes.GetNodeDir(nodeInfo.Child, nodeInfo.NodeType, nodeInfo.NodeDir);//输出每行节点目录
                // The all-nodes row is recognised by its name here but by NodeId -1 in
                // UserNodeContentSelectPermission.
                if (nodeInfo.NodeName == "所有栏目")
                {
                    labNodeShowTree.BeginTag = labNodeShowTree.BeginTag + "<span style='color:red'>";
                    labNodeShowTree.EndTag = "</span>" + labNodeShowTree.EndTag;
                }
                labNodeShowTree.Text = nodeInfo.NodeName;

                UserNodeContentSelectPermission(e, nodeInfo);

                if (nodeInfo.NodeName != "所有栏目")
                {
                    int nodePurviewType = 0;
                    // Only the direct parent's purview type is read, from the node cache; nodes
                    // with ParentId 0 or less use their own type alone.
                    if (nodeInfo.ParentId > 0) nodePurviewType = Nodes.GetCacheNodeById(nodeInfo.ParentId).PurviewType;
                    // Example: parent type 3 and node type 1 gives 3, locking the row; parent 0
                    // and node 2 gives 2, leaving it editable.
                    if (nodePurviewType < nodeInfo.PurviewType) nodePurviewType = nodeInfo.PurviewType;//取栏目和级栏目中最严格的类型
                    switch (nodePurviewType)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            break;
                        // Type 3 disables and clears all four boxes and clears every m_IsNode*All
                        // flag, so a single such node also blocks the all-nodes boxes in
                        // SetUserContentNodeAll.
                        case 3:
                            chkInput.Enabled = false; chkInput.Checked = false;
                            chkNoNeedCheck.Enabled = false; chkNoNeedCheck.Checked = false;
                            chkManageSelfInfo.Enabled = false;
                            chkManageSelfInfo.Checked = false;
                            chkSetToNotCheck.Enabled = false;
                            chkSetToNotCheck.Checked = false;
                            m_IsNodeInputAll = false;
                            m_IsNodeNoNeedCheckAll = false;
                            m_IsNodeManageSelfInfoAll = false;
                            m_IsNodeSetToNotCheckAll = false;
                            break;
                    }
                }
            }
        }

        #endregion 栏目权限

        #region 专题权限
        protected void EgvSpecial_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                UserSpecialPermissions(e);
            }
        }

        /// <summary>
        /// Renders one special row and ticks it from stored records. Category rows get hidden id
        /// "0" and a hidden box, so SaveUserSpecialPermissions ignores them. Other rows get click
        /// scripts as in the node grid, which relies on the -1 row binding first.
        /// </summary>
        private void UserSpecialPermissions(System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            SpecialTree info = (SpecialTree)e.Row.DataItem;

            var labName = (ExtendedLabel)e.Row.FindControl("LabName");
            CheckBox chkSpecialInput = (CheckBox)e.Row.FindControl("ChkSpecialInput");
            HiddenField hdnSepcialId = (HiddenField)e.Row.FindControl("HdnSpecialId");

            if (null != info)
            {
                labName.Text = info.Name;
                labName.BeginTag = Special.TreeLine(info.TreeLineType);

                if (info.Name == "所有专题")
                {
                    labName.BeginTag = labName.BeginTag + "<span style='color:red'>";
                    labName.EndTag = "</span>";
                }
                if (info.IsSpecialCategory)//是专题类别
                {
                    hdnSepcialId.Value = "0";
                    chkSpecialInput.Visible = false;
                }
                else
                {
                    hdnSepcialId.Value = info.Id.ToString();
                }

                if (!info.IsSpecialCategory)//不是专题类别
                {
                    #region 求得专题权限
                    if (-1 == info.Id)//是否是所有专题
                    {
                        m_InputSpecialId = chkSpecialInput.ClientID;
                        chkSpecialInput.Attributes.Add("onclick", "ChkSpecialAll(this.form,'" + chkSpecialInput.ID + "'," + m_InputSpecialId + ")");
                    }
                    else
                    {
                        chkSpecialInput.Attributes.Add("onclick", "ChkWipeOffSpecialAll(" + m_InputSpecialId + ")");
                    }

                    // One lookup per bound special. Records are kept only for User_Special_Input
                    // whose GroupId equals m_Id, for users as well as groups.
                    IList<RoleSpecialPermissionsInfo> userSpecialList = UserPermissions.GetSpecialPermissionsBySpecialId(info.Id, m_IdType);
                    foreach (RoleSpecialPermissionsInfo roleSpecialPermissionsInfo in userSpecialList)
                    {
                        if ((int)OperateCode.User_Special_Input == (int)roleSpecialPermissionsInfo.OperateCode &&
                            roleSpecialPermissionsInfo.GroupId == m_Id)
                        {
                            // A stored grant on the all row ticks it and sets m_InputSpecialAll,
                            // so later rows are not ticked even if they have their own records.
                            if (-1 == info.Id)
                            {
                                m_InputSpecialAll = true;
                                chkSpecialInput.Checked = true;
                                break;
                            }
                            if (!m_InputSpecialAll)
                            {
                                chkSpecialInput.Checked = true;
                            }
                        }
                    }
                    #endregion

                }
            }
        }

        /// <summary>
        /// Rebuilds the special input grant from the posted grid, with row 0 as the all-specials
        /// box. A row adds its hidden id when that id is not "0" and either its own box or the all
        /// box is ticked. specialCount counts the non-category rows, the all row included.
        /// </summary>
        private void SaveUserSpecialPermissions()
        {
            //全部授权
            m_InputSpecialAll = ((CheckBox)EgvSpecial.Rows[0].FindControl("ChkSpecialInput")).Checked;

            int specialCount = 0;
            foreach (GridViewRow row in EgvSpecial.Rows)
            {
                var chkSpecialInput = (CheckBox)row.FindControl("ChkSpecialInput");
                var hdnSpecialId = (HiddenField)row.FindControl("HdnSpecialId");

                if ((chkSpecialInput.Checked && "0" != hdnSpecialId.Value) || (m_InputSpecialAll && "0" != hdnSpecialId.Value))//如果全部选中则给所以专题赋于可管理权限
                {
                    StringHelper.AppendString(m_InputSpecialIds, hdnSpecialId.Value);
                }
                if ("0" != hdnSpecialId.Value)
                {
                    specialCount++;
                }
            }

            // Example: an all row, one category and three specials give specialCount 4 and
            // countNum 3; with the three specials ticked and the all box clear, the list holds 3
            // ids and -1 is appended.
            AppendAllId(m_InputSpecialIds, specialCount - 1);

            // The delete is called without an operate code, then only User_Special_Input is added
            // back.
            UserPermissions.DeleteSpecialPermissions(m_Id, m_IdType);
            UserPermissions.AddSpecialPermissions(m_Id, OperateCode.User_Special_Input, m_InputSpecialIds.ToString(), m_IdType);
        }
        #endregion 专题权限

        /// <summary>
        /// Appends -1 when the list holds exactly countNum ids, with empty entries dropped before
        /// counting. A comma must appear after the first character, so a single id never triggers
        /// it: with 2 grid rows and one id listed, countNum is 1, but nothing is appended.
        /// </summary>
        private static void AppendAllId(StringBuilder roleIdList, int countNum)
        {
            if (roleIdList.Length > 0)
            {
                string strRoleIdList = roleIdList.ToString();
                if (strRoleIdList.IndexOf(",", StringComparison.Ordinal) > 0)
                {
                    string[] splitIds = strRoleIdList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitIds.Length == countNum)//如果全部选中则给所以节点赋于选择权限
                    {
                        StringHelper.AppendString(roleIdList, "-1");
                    }
                }
            }
        }
    }
}

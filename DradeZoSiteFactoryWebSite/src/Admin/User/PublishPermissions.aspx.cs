/*
 * Lets an administrator set publishing permissions for a member group (IdType 1) or a single
 * member (IdType 0), chosen by the Id and IdType query values; group -2 under IdType 1 is handled
 * as the anonymous group. On first load, the general settings fill the form through the
 * PurviewInfo setter, and stored node and special grants tick the checkboxes in the two grids. Row
 * binding records the client IDs of the all-nodes and all-specials boxes and whether any node is
 * archiving, and later steps rely on both. Submitting writes the settings back, deletes and
 * re-adds each grant kind from the ticked rows, then closes the window by script.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class PublishPermissions : AdminPage
    {
        /// <summary>
        /// Group id when m_IdType is 1 and member id when it is 0, read from the Id query value.
        /// </summary>
        private int m_Id;
        /// <summary>
        /// 1 selects a member group and 0 a single member. Any other value leaves the general
        /// settings at their defaults and skips both branches in BtnSubmit_Click, but the node and
        /// special grants are still saved for it.
        /// </summary>
        private int m_IdType;
        /// <summary>
        /// True only for group -2 under IdType 1. It hides the point fields and the manage-own-info
        /// column, and it keeps that grant out of the save.
        /// </summary>
        private bool m_IsAnonymous;
        /// <summary>
        /// Client IDs of the three checkboxes in the all-nodes row (NodeId -1). They are captured
        /// while that row is bound, so the onclick scripts of later rows can refer to them.
        /// </summary>
        private string m_NodeInputId;
        private string m_NodeNoNeedCheckId;
        private string m_NodeManageSelfInfoId;
        /// <summary>
        /// Set when the all-nodes row grants the matching operation: on load from stored -1 grants,
        /// on save from the row-0 checkboxes. While a flag is set, per-node boxes are not ticked
        /// from stored grants, and every row is saved as granted.
        /// </summary>
        private bool m_NodeInputAll;
        private bool m_NodeNoNeedCheckAll;
        private bool m_NodeManageSelfInfoAll;
        /// <summary>
        /// Scratch references reused row by row in SaveUserNodePermissions.
        /// </summary>
        private CheckBox m_ChkNodeInput;
        private CheckBox m_ChkNodeNoNeedCheck;
        private CheckBox m_ChkNodeManageSelfInfo;
        /// <summary>
        /// Set by EgvNodes_RowDataBound when any node resolves to purview type 3. It makes
        /// SetUserContentNodeAll disable the all-nodes row instead of reading the -1 grants.
        /// </summary>
        private bool m_HasArchivingNode;
        /// <summary>
        /// Client ID of the all-specials checkbox, recorded when the special with Id -1 is bound
        /// and passed to the onclick of each later special row.
        /// </summary>
        private string m_InputSpecialId;
        /// <summary>
        /// Collects the special ids to save; it is filled only in SaveUserSpecialPermissions.
        /// </summary>
        private StringBuilder m_InputSpecialIds = new StringBuilder();
        private StringBuilder m_ManageSpecialIds = new StringBuilder();
        /// <summary>
        /// Set when a stored contribution grant exists for special -1, or, on save, when row 0's
        /// box is ticked. While set, later rows stay unticked on display, and all of them are
        /// saved.
        /// </summary>
        private bool m_InputSpecialAll;

        protected ExtendedGridView EgvNodes;
        protected ObjectDataSource OdsEgvNodes;
        protected Literal LtrShoweShopExplain;
        protected ExtendedGridView EgvSpecial;
        protected ObjectDataSource OdsSpecial;
        protected HtmlTableRow PnlPublicInfo;
        protected CheckBox ChkSetEditor;
        protected ExtendedLabel LblSetEditor;
        protected Label LblMaxPublicInfoOneDay;
        protected TextBox TxtMaxPublicInfoOneDay;
        protected ExtendedLabel LblMaxPublicInfoOneDay2;
        protected RangeValidator VallgMaxPublicInfoOneDay;
        protected Label LblGetExp;
        protected TextBox TxtGetExp;
        protected ExtendedLabel LblGetExp2;
        protected RangeValidator ValgGetExp;
        protected Label LblGetPoint;
        protected TextBox TxtGetPoint;
        protected ExtendedLabel LblGetPoint2;
        protected RangeValidator ValgGetPoint;
        protected CheckBox ChkIsXssFilter;
        protected ExtendedLabel LblIsXssFilter;
        protected Button BtnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before any request value is read.
            RolePermissions.BusinessAccessCheck(OperateCode.微会员_微会员用户权限设置);
            m_Id = RequestInt32("Id");
            m_IdType = RequestInt32("IdType");
            // Group -2 is treated as the anonymous group; any other Id of 0 or below is rejected
            // just below.
            if (1 == m_IdType && -2 == m_Id)
            {
                m_IsAnonymous = true;
            }
            if (m_Id <= 0 && !m_IsAnonymous)
            {
                WriteErrMsg("当前ID不存在！");
            }
            // Runs on every request but acts only on first load. On postback the text boxes and
            // checkboxes therefore keep their posted values for the PurviewInfo getter to read.
            InitPurview();
            if (!Page.IsPostBack)
            {
                // Only on first load, so a postback keeps the ticks the administrator changed
                // instead of reloading them from stored grants.
                InitNodePermissions();
            }
        }

        /// <summary>
        /// Fills the form through the PurviewInfo setter. An empty group setting gives new
        /// UserPurviewInfo(true); otherwise the group's serialized setting is deserialized. A
        /// member with an empty UserSetting gets their group's settings, except that group -2
        /// leaves the controls unchanged.
        /// </summary>
        private void InitPurview()
        {
            if (!Page.IsPostBack)
            {
                if (1 == m_IdType)
                {
                    if (m_IsAnonymous)
                    {
                        // For the anonymous group, the point label, text box and suffix are
                        // hidden.
                        LblGetPoint.Visible = false;
                        TxtGetPoint.Visible = false;
                        LblGetPoint2.Visible = false;
                    }
                    var userGroupsInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_Id));
                    if (string.IsNullOrEmpty(userGroupsInfo.GroupSetting))
                    {
                        PurviewInfo = new UserPurviewInfo(true);
                        return;
                    }
                    PurviewInfo = UserGroups.GetGroupSetting(userGroupsInfo.GroupSetting);
                    return;
                }
                if (0 == m_IdType)
                {
                    // Unlike GetPurviewInfo, this branch ignores IsInheritGroupRole: a member with
                    // a non-empty UserSetting is shown their own settings.
                    var userInfo = Users.GetUserById(m_Id);
                    if (String.IsNullOrEmpty(userInfo.UserSetting))
                    {                        
                            var groupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);
                            // A member in group -2 leaves the controls at their markup defaults.
                            if (-2 != groupInfo.GroupId)
                                PurviewInfo = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                    }
                    else
                    {
                        PurviewInfo = (UserPurviewInfo)userInfo.UserPurview;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored settings that the PurviewInfo getter starts from. It follows the same
        /// group and member rules as InitPurview and also honours IsInheritGroupRole. When nothing
        /// applies, for example another IdType or a member in group -2, it returns a new
        /// UserPurviewInfo().
        /// </summary>
        private IUserPurviewInfo GetPurviewInfo()
        {
            IUserPurviewInfo purviewInfo = new UserPurviewInfo();
            if (1 == m_IdType)
            {
                var userGroupsInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_Id));
                if (string.IsNullOrEmpty(userGroupsInfo.GroupSetting))
                {
                    purviewInfo = new UserPurviewInfo(true);
                }
                else
                {
                    purviewInfo = UserGroups.GetGroupSetting(userGroupsInfo.GroupSetting);
                }
            }
            else if (0 == m_IdType)
            {
                var userInfo = Users.GetUserById(m_Id);
                //当用户继承用户组设置或用户设置为空。则读取用户组设置。当用户继承用户组设置，但用户设置又为空时，仍读取用户组设置。
                if (String.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)
                {
                    var groupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);
                    if (groupInfo.GroupId != -2)
                    {
                        purviewInfo = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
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
        /// 会员权限配置
        /// </summary>
        public UserPurviewInfo PurviewInfo
        {
            get
            {
                // Stored settings supply every field the page does not edit; only the five fields
                // below are replaced with form values. Saving therefore keeps the rest of the
                // stored record unchanged.
                var purviewInfo = (UserPurviewInfo)GetPurviewInfo();
                purviewInfo.SetEditor = SetEditor;
                purviewInfo.MaxPublicInfoOneDay = MaxPublicInfoOneDay;
                purviewInfo.GetExp = GetExp;
                purviewInfo.GetPoint = GetPoint;
                purviewInfo.IsXssFilter = IsXssFilter;
                return purviewInfo;
            }
            set
            {
                // Copies only the five edited fields into their controls; other fields of value
                // are not shown on the page.
                SetEditor = value.SetEditor;
                MaxPublicInfoOneDay = value.MaxPublicInfoOneDay;
                GetExp = value.GetExp;
                GetPoint = value.GetPoint;
                IsXssFilter = value.IsXssFilter;
            }
        }

        /// <summary>
        /// 是否允许编辑器
        /// </summary>
        public bool SetEditor
        {
            get { return ChkSetEditor.Checked; }
            set { ChkSetEditor.Checked = value; }
        }

        /// <summary>
        /// 每天发布的最大信息数
        /// </summary>
        public int MaxPublicInfoOneDay
        {
            // The text is converted through DataConverter.CLng each time the property is read, so
            // the value always reflects the current box contents.
            get { return DataConverter.CLng(TxtMaxPublicInfoOneDay.Text); }
            set { TxtMaxPublicInfoOneDay.Text = value.ToString(); }
        }

        /// <summary>
        /// 每发布一篇文章增加的经验值
        /// </summary>
        public int GetExp
        {
            get { return DataConverter.CLng(TxtGetExp.Text); }
            set { TxtGetExp.Text = value.ToString(); }
        }

        /// <summary>
        /// 每发布一篇文章增加相应的点数
        /// </summary>
        public int GetPoint
        {
            get { return DataConverter.CLng(TxtGetPoint.Text); }
            set { TxtGetPoint.Text = value.ToString(); }
        }

        /// <summary>
        /// 是否進行XSS过滤
        /// </summary>
        public bool IsXssFilter
        {
            get { return ChkIsXssFilter.Checked; }
            set { ChkIsXssFilter.Checked = value; }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Group branch: the merged PurviewInfo is serialized into GroupSetting and saved with
            // the group record.
            if (1 == m_IdType)
            {
                var usergroupinfo = UserGroups.GetUserGroupById(m_Id);
                var serialize = new Serialize<UserPurviewInfo>();
                usergroupinfo.GroupSetting = serialize.SerializeField(PurviewInfo);
                var actionState = DataActionState.Failed;
                actionState = UserGroups.Update(usergroupinfo);
                // Only DataActionState.Failed is treated as a failure here.
                if (DataActionState.Failed == actionState)
                {
                    WriteErrMsg("<li>设置" + usergroupinfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
                }
            }
            else if (0 == m_IdType)
            {
                var userInfo = Users.GetUserById(m_Id);
                // Once this is saved, GetPurviewInfo stops choosing the group setting for this
                // member unless UserSetting is empty.
                userInfo.IsInheritGroupRole = false;                
                if (!Users.Update(userInfo))
                {
                    WriteErrMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
                // PurviewInfo is built here from the stored settings overlaid with the posted form
                // values.
                if (!Users.SaveUserPurview(PurviewInfo, m_Id))
                {
                    WriteErrMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
            }
            // Node grants and then special grants are rewritten from the grids' posted checkboxes
            // for both id types; the page then closes its own window by script.
            SaveUserNodePermissions();
            SaveUserSpecialPermissions();
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "windowsclose",
                                                        "<script type='text/javascript'>window.close();</script>");
        }

        /// <summary>
        /// 初始化栏目信息
        /// </summary>
        private void InitNodePermissions()
        {
            // Stored grants for this id and id type, as NodeId and OperateCode pairs; NodeId -1
            // entries are grants on all nodes. SetUserContentNodeAll must run before
            // SetUserContentNode, because it sets the m_*All flags that the latter checks.
            IList<RoleNodePermissionsInfo> list = new List<RoleNodePermissionsInfo>();
            list = UserPermissions.GetNodePermissionsById(m_Id, -2, m_IdType);
            // Column 4 holds the manage-own-info checkboxes and is made visible only for
            // non-anonymous ids. This matches the save, which leaves that grant out for the
            // anonymous group.
            if (!m_IsAnonymous)
            {
                //非匿名用户需要显示
                EgvNodes.Columns[4].Visible = true;
            }
            //1.设置全部栏目
            SetUserContentNodeAll(list);
            //2.设置栏目
            SetUserContentNode(list);
            //3.展示企业思路
            LtrShoweShopExplain.Visible = VersionHelper.ShowPririFen;
        }

        /// <summary>
        /// 设置所有栏目权限
        /// </summary>
        private void SetUserContentNode(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            // For each row, ticks a box when a stored grant matches both the row's node id, taken
            // from cell 0's text, and the operation. A box is not ticked if the all-nodes flag for
            // that operation is set or if the box was disabled for an archiving node.
            for (int i = 0; i < EgvNodes.Rows.Count; i++)
            {
                CheckBox chkNodeInput = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeInput");
                var chkNodeNoNeedCheck = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeNoNeedCheck");
                var chkNodeManageSelfInfo = (CheckBox)EgvNodes.Rows[i].FindControl("ChkNodeManageSelfInfo");
                var nodeId = DataConverter.CLng(EgvNodes.Rows[i].Cells[0].Text);
                for (int j = 0; j < roleNodePermissionsList.Count; j++)
                {
                    if (roleNodePermissionsList[j].NodeId == nodeId)
                    {
                        if ((int)OperateCode.微会员_发布信息 == (int)roleNodePermissionsList[j].OperateCode && !m_NodeInputAll && chkNodeInput.Enabled)
                        {
                            chkNodeInput.Checked = true;
                        }
                        if ((int)OperateCode.微会员_无需审核 == (int)roleNodePermissionsList[j].OperateCode && !m_NodeNoNeedCheckAll && chkNodeNoNeedCheck.Enabled)
                        {
                            chkNodeNoNeedCheck.Checked = true;
                        }
                        if ((int)OperateCode.微会员_管理自身信息 == (int)roleNodePermissionsList[j].OperateCode && !m_NodeManageSelfInfoAll && chkNodeManageSelfInfo.Enabled)
                        {
                            chkNodeManageSelfInfo.Checked = true;
                        }
                    }
                }
                // A row without its own publish grant, while publishing is not granted on all
                // nodes, gets its other two boxes cleared and disabled. For example, grants (5,
                // publish) and (5, no review) tick both boxes on node 5 and leave manage-own-info
                // enabled, while node 7 with no grants keeps only an unticked publish box enabled.
                if (chkNodeInput.Checked == false && !m_NodeInputAll)
                {
                    chkNodeNoNeedCheck.Checked = false;
                    chkNodeNoNeedCheck.Enabled = false;
                    chkNodeManageSelfInfo.Checked = false;
                    chkNodeManageSelfInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Treats row 0 as the all-nodes row and expects at least one bound row. With no archiving
        /// node bound, each NodeId -1 grant ticks the matching row-0 box and sets its flag; without
        /// the publish grant, the other two row-0 boxes are cleared and disabled. If an archiving
        /// node exists, all three row-0 boxes are disabled and the flags stay false.
        /// </summary>
        private void SetUserContentNodeAll(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            var chkNodeInput = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeInput");
            var chkNodeNoNeedCheck = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeNoNeedCheck");
            var chkNodeManageSelfInfo = (CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeManageSelfInfo");
            if (m_HasArchivingNode == false)
            {
                for (int j = 0; j < roleNodePermissionsList.Count; j++)
                {
                    if (-1 == roleNodePermissionsList[j].NodeId)
                    {
                        if ((int)OperateCode.微会员_发布信息 == (int)roleNodePermissionsList[j].OperateCode)
                        {
                            chkNodeInput.Checked = true;
                            m_NodeInputAll = true;
                        }
                        if ((int)OperateCode.微会员_无需审核 == (int)roleNodePermissionsList[j].OperateCode)
                        {
                            chkNodeNoNeedCheck.Checked = true;
                            m_NodeNoNeedCheckAll = true;
                        }
                        if ((int)OperateCode.微会员_管理自身信息 == (int)roleNodePermissionsList[j].OperateCode)
                        {
                            chkNodeManageSelfInfo.Checked = true;
                            m_NodeManageSelfInfoAll = true;
                        }
                    }
                }

                if (chkNodeInput.Checked == false)
                {
                    chkNodeNoNeedCheck.Checked = false;
                    chkNodeNoNeedCheck.Enabled = false;
                    chkNodeManageSelfInfo.Checked = false;
                    chkNodeManageSelfInfo.Enabled = false;
                    return;
                }
            }
            else
            {
                chkNodeInput.Enabled = false;
                chkNodeNoNeedCheck.Enabled = false;
                chkNodeManageSelfInfo.Enabled = false;
            }
        }

        /// <summary>
        /// 判断此栏目是否选中,如果选中,则放选中列表
        /// </summary>
        /// <param name="isChecked"></param>
        /// <param name="selectId"></param>
        /// <param name="roleIdList"></param>
        private static void AppendSelectId(bool isChecked, string selectId, ref StringBuilder roleIdList)
        {
            if (isChecked)
            {
                StringHelper.AppendString(roleIdList, selectId);
            }
        }

        /// <summary>
        /// 保存用户栏目权限配置
        /// </summary>
        private void SaveUserNodePermissions()
        {
            // Builds one id list per operation from the posted grid, then replaces the stored
            // grants for each operation with its list.
            var nodeId = String.Empty;
            var inputIds = new StringBuilder();
            var nocheckIds = new StringBuilder();
            var selfinfoIds = new StringBuilder();
            // Row 0's boxes are read as the all-nodes choices. For the anonymous group,
            // m_NodeManageSelfInfoAll is not read and keeps its default of false, since
            // InitNodePermissions does not run on postback.
            m_NodeInputAll = ((CheckBox)(EgvNodes.Rows[0].FindControl("ChkNodeInput"))).Checked;
            m_NodeNoNeedCheckAll = ((CheckBox)(EgvNodes.Rows[0].FindControl("ChkNodeNoNeedCheck"))).Checked;
            if (!m_IsAnonymous)
                m_NodeManageSelfInfoAll = ((CheckBox)(EgvNodes.Rows[0].FindControl("ChkNodeManageSelfInfo"))).Checked;
            for (int i = 0; i < EgvNodes.Rows.Count; i++)
            {
                // Cells 2, 3 and 4 hold the publish, no-review and manage-own-info boxes. Here the
                // node id comes from the grid's DataKeys rather than from cell 0's text.
                m_ChkNodeInput = (CheckBox)(EgvNodes.Rows[i].Cells[2].FindControl("ChkNodeInput"));
                m_ChkNodeNoNeedCheck = (CheckBox)(EgvNodes.Rows[i].Cells[3].FindControl("ChkNodeNoNeedCheck"));
                nodeId = EgvNodes.DataKeys[i].Value.ToString();
                // A row is granted when its own box or the row-0 box for that operation is ticked.
                // With row 0 ticked, every row's key, row 0's included, goes into the list.
                AppendSelectId(m_ChkNodeInput.Checked || m_NodeInputAll, nodeId, ref inputIds);
                AppendSelectId(m_ChkNodeNoNeedCheck.Checked || m_NodeNoNeedCheckAll, nodeId, ref nocheckIds);
                if (!m_IsAnonymous)
                {
                    m_ChkNodeManageSelfInfo = (CheckBox)(EgvNodes.Rows[i].Cells[4].FindControl("ChkNodeManageSelfInfo"));
                    AppendSelectId(m_ChkNodeManageSelfInfo.Checked || m_NodeManageSelfInfoAll, nodeId, ref selfinfoIds);
                }
            }
            //如果栏目总数与选中栏目的id总数相同，则判断为选中所有栏目，则在前面添加-1；
            AppendAllId(inputIds, EgvNodes.Rows.Count - 1);
            // The count passed excludes row 0. For example, with row 0 plus nodes 3, 5 and 8,
            // ticking all three nodes but not row 0 gives three ids, which equals 4 - 1, so -1 is
            // added as the all-nodes grant. Ticking row 0 puts four ids in the list, so nothing
            // more is added.
            AppendAllId(nocheckIds, EgvNodes.Rows.Count - 1);
            // Each operation's stored grants are deleted before the new list is added, so a node
            // left unticked loses its grant.
            UserPermissions.DeleteNodePermissions(m_Id, OperateCode.微会员_发布信息, m_IdType);
            UserPermissions.AddNodePermissions(m_Id, OperateCode.微会员_发布信息, inputIds.ToString(), m_IdType);
            UserPermissions.DeleteNodePermissions(m_Id, OperateCode.微会员_无需审核, m_IdType);
            UserPermissions.AddNodePermissions(m_Id, OperateCode.微会员_无需审核, nocheckIds.ToString(), m_IdType);
            // The anonymous group's manage-own-info grants are neither deleted nor re-added.
            if (!m_IsAnonymous)
            {
                AppendAllId(selfinfoIds, EgvNodes.Rows.Count - 1);
                UserPermissions.DeleteNodePermissions(m_Id, OperateCode.微会员_管理自身信息, m_IdType);
                UserPermissions.AddNodePermissions(m_Id, OperateCode.微会员_管理自身信息, selfinfoIds.ToString(), m_IdType);
            }
        }

        /// <summary>
        /// Runs once per bound row. Besides drawing the node tree, it wires the checkbox scripts
        /// and locks archiving rows, setting m_HasArchivingNode, which SetUserContentNodeAll reads
        /// afterwards.
        /// </summary>
        protected void EgvNodes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var nodeInfo = new NodeInfo();
                nodeInfo = (NodeInfo)e.Row.DataItem;
                CheckBox chkNodeInput = (CheckBox)e.Row.FindControl("ChkNodeInput");
                CheckBox chkNodeNoNeedCheck = (CheckBox)e.Row.FindControl("ChkNodeNoNeedCheck");
                var chkNodeManageSelfInfo = (CheckBox)e.Row.FindControl("ChkNodeManageSelfInfo");
                var nodeShowTree = (ExtendedLabel)e.Row.FindControl("LabNodeShowTree");
                nodeShowTree.BeginTag =
                    Nodes.GetTreeLine(nodeInfo.Depth, nodeInfo.ParentPath, nodeInfo.NextId, nodeInfo.Child);
                nodeShowTree.EndTag = Nodes.GetNodeDir(nodeInfo.Child, nodeInfo.NodeType, nodeInfo.NodeDir);
                // The row named 所有栏目 is drawn in red and skips the archiving check below.
                if (nodeInfo.NodeName == "所有栏目")
                {
                    nodeShowTree.BeginTag += "<span style='color:red'>";
                    nodeShowTree.EndTag = "</span>" + nodeShowTree.EndTag;
                }
                nodeShowTree.Text = nodeInfo.NodeName;
                UserNodeContentSelectPermission(e, nodeInfo);

                //对归档栏目选中权限处理
                if (nodeInfo.NodeName != "所有栏目")
                {
                    // The effective purview type is the larger of the parent's and the node's own.
                    // For example, a parent of 3 with a node of 1 gives 3, and the row is locked.
                    // Only the direct parent is looked up, and only when ParentId is above 0.
                    var nodeid = 0;
                    if (nodeInfo.ParentId > 0)
                        nodeid = Nodes.GetCacheNodeById(nodeInfo.ParentId).PurviewType;
                    if (nodeid < nodeInfo.PurviewType)
                        nodeid = nodeInfo.PurviewType;
                    switch (nodeid)
                    {
                        case 0:
                        case 1:
                        case 2:
                            break;
                        // Type 3 clears and disables all three boxes, so SetUserContentNode will
                        // not tick them from stored grants, and it marks the grid as holding an
                        // archiving node. Values other than 0 to 3 leave the row untouched as
                        // well.
                        case 3:
                            chkNodeInput.Enabled = false;
                            chkNodeInput.Checked = false;
                            chkNodeNoNeedCheck.Enabled = false;
                            chkNodeNoNeedCheck.Checked = false;
                            chkNodeManageSelfInfo.Enabled = false;
                            chkNodeManageSelfInfo.Checked = false;
                            m_HasArchivingNode = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 用户发布信息，无需审核，管理自身信息选择权限显示
        /// </summary>
        /// <param name="e"></param>
        /// <param name="nodeInfo"></param>
        private void UserNodeContentSelectPermission(GridViewRowEventArgs e, NodeInfo nodeInfo)
        {
            // Wires the onclick scripts for one row. The NodeId -1 row records its three client
            // IDs and calls the all-nodes scripts; every other row passes those recorded IDs, so
            // it relies on the -1 row being bound first.
            CheckBox chkNodeInput = (CheckBox)e.Row.FindControl("ChkNodeInput");
            CheckBox chkNodeNoNeedCheck = (CheckBox)e.Row.FindControl("ChkNodeNoNeedCheck");
            CheckBox chkNodeManageSelfInfo = (CheckBox)e.Row.FindControl("ChkNodeManageSelfInfo");
            if (-1 == nodeInfo.NodeId)
            {
                m_NodeInputId = chkNodeInput.ClientID;
                m_NodeNoNeedCheckId = chkNodeNoNeedCheck.ClientID;
                m_NodeManageSelfInfoId = chkNodeManageSelfInfo.ClientID;
                // Recorded client IDs are concatenated without quotes, so they reach the script as
                // identifiers, while the server IDs are passed as quoted strings.
                chkNodeInput.Attributes.Add("onclick",
                    "ChkNodeInputAll(" + m_NodeInputId + ",'" + chkNodeInput.ID + "','" +
                    chkNodeNoNeedCheck.ID + "','" + chkNodeManageSelfInfo.ID + "')");
                chkNodeNoNeedCheck.Attributes.Add("onclick",
                                                  "ChkNodeAll(this.form,'" + chkNodeNoNeedCheck.ID + "'," + m_NodeNoNeedCheckId + ")");
                chkNodeManageSelfInfo.Attributes.Add("onclick",
                                                     "ChkNodeAll(this.form,'" + chkNodeManageSelfInfo.ID + "'," + m_NodeManageSelfInfoId + ")");
            }
            else
            {
                if (!m_IsAnonymous)
                {
                    chkNodeInput.Attributes.Add("onclick",
                                            "ChkWipeOffNodeInput(" + m_NodeInputId + ",'" + chkNodeInput.ClientID + "'," +
                                            m_NodeNoNeedCheckId + "," + m_NodeManageSelfInfoId + ")");
                }
                else
                {
                    // For the anonymous group, null takes the place of the manage-own-info ID,
                    // matching its hidden column.
                    chkNodeInput.Attributes.Add("onclick",
                                                 "ChkWipeOffNodeInput(" + m_NodeInputId + ",'" + chkNodeInput.ClientID + "'," +
                                                 m_NodeNoNeedCheckId + ", null)");
                }
                // Clicking a single node's no-review or manage-own-info box calls the script with
                // only the matching all-nodes box ID.
                chkNodeNoNeedCheck.Attributes.Add("onclick",
                                                   "ChkWipeOffNodeAll(" + m_NodeNoNeedCheckId + ")");
                chkNodeManageSelfInfo.Attributes.Add("onclick",
                    "ChkWipeOffNodeAll(" + m_NodeManageSelfInfoId + ")");
            }
        }

        protected void EgvSpecial_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry a SpecialTree item; header and footer rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                UserSpecialPermissions(e);
            }
        }

        /// <summary>
        /// 用户在专题投稿权限中,专题选中或全选
        /// </summary>
        /// <param name="e"></param>
        private void UserSpecialPermissions(GridViewRowEventArgs e)
        {
            var specialCategoryInfo = (SpecialTree)e.Row.DataItem;
            var labName = (ExtendedLabel)e.Row.FindControl("LabName");
            var chkSpecialInput = (CheckBox)e.Row.FindControl("ChkSpecialInput");
            var hdnSpecialId = (HiddenField)e.Row.FindControl("HdnSpecialId");
            // A row without a data item is left as rendered.
            if (null != specialCategoryInfo)
            {
                labName.Text = specialCategoryInfo.Name;
                labName.BeginTag = Special.TreeLine(specialCategoryInfo.TreeLineType);
                if (specialCategoryInfo.Name == "所有专题")
                {
                    labName.BeginTag += "<span style='color:red'>";
                    labName.EndTag = "</span>";
                }
                // Category rows get a hidden id of 0 and no checkbox. SaveUserSpecialPermissions
                // uses that 0 to neither save nor count them.
                if (specialCategoryInfo.IsSpecialCategory)
                {
                    hdnSpecialId.Value = "0";
                    chkSpecialInput.Visible = false;
                }
                else
                {
                    hdnSpecialId.Value = specialCategoryInfo.Id.ToString();
                }
                if (!specialCategoryInfo.IsSpecialCategory)
                {
                    // The special with Id -1 is the all-specials row. Its client ID is stored for
                    // the onclick of each later row, so it must be bound before them.
                    if (-1 == specialCategoryInfo.Id)
                    {
                        m_InputSpecialId = chkSpecialInput.ClientID;
                        chkSpecialInput.Attributes.Add("onclick", "ChkSpecialAll(this.form,'" + chkSpecialInput.ID + "'," +
                                                m_InputSpecialId + ")");
                    }
                    else
                    {
                        chkSpecialInput.Attributes.Add("onclick", "ChkWipeOffSpecialAll(" + m_InputSpecialId + ")");
                    }
                    //记录当前投稿了的会员专题id
                    var roleSpecialPermissions = UserPermissions.GetSpecialPermissionsBySpecialId(specialCategoryInfo.Id, m_IdType);
                    foreach (var roleSpecialPermissionsInfo in roleSpecialPermissions)
                    {
                        if ((int)OperateCode.微会员_专题投稿 ==  (int)roleSpecialPermissionsInfo.OperateCode && roleSpecialPermissionsInfo.GroupId == m_Id)
                        {
                            // A grant on -1 ticks the all-specials box, sets m_InputSpecialAll and
                            // stops the scan. Later rows then stay unticked even when they hold
                            // their own grant.
                            if (-1 == specialCategoryInfo.Id)
                            {
                                m_InputSpecialAll = true;
                                chkSpecialInput.Checked = true;
                                break;
                            }
                            else if (!m_InputSpecialAll)
                            {
                                chkSpecialInput.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存用户专题投稿权限配置
        /// </summary>
        private void SaveUserSpecialPermissions()
        {
            // Row 0 is read as the all-specials choice. Every row whose hidden id is not 0 is
            // counted, and it is saved when its own box or the row-0 box is ticked; category rows
            // are never saved or counted.
            m_InputSpecialAll = ((CheckBox)(EgvSpecial.Rows[0].FindControl("ChkSpecialInput"))).Checked;
            int countNum = 0;
            foreach (GridViewRow gridViewRow in EgvSpecial.Rows)
            {
                var chkSpecialInput = (CheckBox)gridViewRow.FindControl("ChkSpecialInput");
                var hdnSpecialId = (HiddenField)gridViewRow.FindControl("HdnSpecialId");
                if ((chkSpecialInput.Checked && "0" != hdnSpecialId.Value)
                    || (m_InputSpecialAll && "0" != hdnSpecialId.Value))
                    StringHelper.AppendString(m_InputSpecialIds, hdnSpecialId.Value);
                if ("0" != hdnSpecialId.Value)
                    countNum++;
            }
            //如果专题数与选中专题的id总数相同，则判断为选中所有专题，则在前面添加-1；
            AppendAllId(m_InputSpecialIds, countNum - 1);
            // Example: an all-specials row, one category and specials 11 and 12 give a countNum of
            // 3. Ticking only 11 and 12 yields two ids, which equals 3 - 1, so -1 is added;
            // ticking row 0 yields three ids and adds nothing. The stored special grants for the
            // id are then deleted before the new list is added.
            UserPermissions.DeleteSpecialPermissions(m_Id, m_IdType);
            UserPermissions.AddSpecialPermissions(m_Id, OperateCode.微会员_专题投稿, m_InputSpecialIds.ToString(), m_IdType);
        }

        /// <summary>
        /// Appends -1 when the list holds exactly countNum ids after empty entries are dropped. The
        /// list must contain a comma after its first character, so a single id never qualifies:
        /// with only one node row besides row 0, ticking it gives one id and no -1.
        /// </summary>
        private static void AppendAllId(StringBuilder roleIdList, int countNum)
        {
            if (roleIdList.Length > 0)
            {
                var roleIds = roleIdList.ToString();
                if (roleIds.IndexOf(",", StringComparison.Ordinal) > 0)
                {
                    string[] tempArray = roleIds.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (tempArray.Length == countNum)
                    {
                        StringHelper.AppendString(roleIdList, "-1");
                    }
                }
            }
        }
    }
}

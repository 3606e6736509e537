/*
 * Admin page that shows the site's node tree in a grid and lets a member, a member group or the
 * anonymous group be given read and preview rights per node, with grid row 0 standing for all
 * nodes at once. On first load, EgvNodes_RowDataBound runs for each row to draw the tree, attach
 * client click handlers and lock boxes whose effective access level fixes the answer, clearing
 * m_IsNodeSkimAll or m_IsNodePreviewAll when it locks one. InitNodePermissions then ticks boxes
 * from stored permissions, first the all-nodes row and then single rows. On submit,
 * SaveUserNodePermissions turns the ticked boxes into two id lists and replaces the stored read
 * and preview rights with them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Templates;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.AccessManage;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserFrontPermissions : AdminPage
    {
        /// <summary>
        /// Id
        /// </summary>
        private int m_Id;

        /// <summary>
        /// Id0用户,1用户组,2角色
        /// </summary>
        private int m_IdType;

        /// <summary>
        /// Set in Page_Load only for Id -2 with IdType 1; when true, guest-level nodes also get
        /// their preview box locked off in EgvNodes_RowDataBound.
        /// </summary>
        private bool m_IsAnonymous = false;
        /// <summary>
        /// 阅读所有栏目
        /// </summary>
        private string m_NodeSkimId;

        /// <summary>
        /// 预览所有栏目
        /// </summary>
        private string m_NodePreviewId;

        /// <summary>
        /// 阅读所有栏目
        /// </summary>
        private bool m_NodeSkimAll;

        /// <summary>
        /// 预览所有栏目
        /// </summary>
        private bool m_NodePreviewAll;

        /// <summary>
        /// 阅读栏目check框
        /// </summary>
        private CheckBox m_ChkNodeSkim;

        /// <summary>
        /// 预览栏目check框
        /// </summary>
        private CheckBox m_ChkNodePreview;

        /// <summary>
        /// 阅读所有栏目
        /// </summary>
        private bool m_IsNodeSkimAll;

        /// <summary>
        /// 预览所有栏目
        /// </summary>
        private bool m_IsNodePreviewAll;

        protected ExtendedSiteMapPath SmpNavigator;

        #region 权限设置

        /// <summary>
        /// The code treats row 0 as the all-nodes row, the one UserNodeContentSelectPermission
        /// recognizes by NodeId -1 and the save reads as the select-all switch.
        /// </summary>
        protected ExtendedGridView EgvNodes;
        protected System.Web.UI.WebControls.ObjectDataSource OdsEgvNodes;

        #endregion

        protected System.Web.UI.WebControls.Button BtnSubmit;
        protected System.Web.UI.WebControls.Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {

            this.m_Id = RequestInt32("Id");
            this.m_IdType = RequestInt32("IdType");
            // Both flags start true on each request; EgvNodes_RowDataBound clears one when it
            // locks a node row's box, which later disables the matching box in row 0.
            this.m_IsNodeSkimAll = true;
            this.m_IsNodePreviewAll = true;

            // Id -2 with IdType 1 is the only negative Id accepted; any other negative Id writes
            // the error message below.
            if (this.m_Id == -2 && this.m_IdType == 1)
            {
                this.m_IsAnonymous = true;
            }
            if (this.m_Id < 0 && !this.m_IsAnonymous)
            {
                this.WriteErrMsg("当前ID不存在！");
            }

            // Stored rights are loaded into the boxes only on first load, so a postback keeps
            // whatever the user ticked.
            if (!Page.IsPostBack)
            {
                // Reads EgvNodes.Rows, so the grid must already hold its rows and RowDataBound
                // must already have set the lock flags when this runs.
                this.InitNodePermissions();
            }
        }

        #region 设置栏目权限

        /// <summary>
        /// 20090127添加
        /// 作用：初始化栏目权限
        /// </summary>        
        private void InitNodePermissions()
        {
            IList<RoleNodePermissionsInfo> roleNodePermissionsList = new List<RoleNodePermissionsInfo>();
            roleNodePermissionsList = UserPermissions.GetNodePermissionsById(this.m_Id, -2, this.m_IdType);

            // Order matters: SetUserContentNodeAll sets m_NodeSkimAll and m_NodePreviewAll, which
            // SetUserContentNode reads to leave single rows unticked when the all-nodes right is
            // held.
            this.SetUserContentNodeAll(roleNodePermissionsList);
            this.SetUserContentNode(roleNodePermissionsList);
        }

        /// <summary>
        /// 20090127添加
        /// 作用：设置权限
        /// </summary>
        /// <param name="roleNodePermissionsList"></param>
        private void SetUserContentNode(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            for (int i = 0; i < this.EgvNodes.Rows.Count; i++)
            {
                CheckBox chkNodeRead = (CheckBox)this.EgvNodes.Rows[i].FindControl("ChkNodeSkim");

                CheckBox chkNodePreview = (CheckBox)this.EgvNodes.Rows[i].FindControl("ChkNodePreview");

                // When loading, the node id is parsed from the first cell's text, while the save
                // takes it from DataKeys.
                int nodeId = DataConverter.CLng(this.EgvNodes.Rows[i].Cells[0].Text);

                // Every permission entry is checked against every row, so the cost grows with rows
                // times entries; entries for nodes not in the grid are ignored.
                for (int j = 0; j < roleNodePermissionsList.Count; j++)
                {
                    if (roleNodePermissionsList[j].NodeId == nodeId)
                    {
                        // 101005010 ticks the read box and 101005020 the preview box; a box is
                        // ticked only if its all-nodes flag is unset and RowDataBound left it
                        // enabled, so locked boxes keep their forced state.
                        if ((int)roleNodePermissionsList[j].OperateCode == 101005010 && !m_NodeSkimAll && chkNodeRead.Enabled)
                        {
                            chkNodeRead.Checked = true;
                        }
                        if ((int)roleNodePermissionsList[j].OperateCode == 101005020 && !m_NodePreviewAll && chkNodePreview.Enabled)
                        {
                            chkNodePreview.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 20090127添加
        /// 作用：设置所有栏目权限
        /// <param name="roleNodePermissionsList"></param>
        /// </summary>
        private void SetUserContentNodeAll(IList<RoleNodePermissionsInfo> roleNodePermissionsList)
        {
            // Row 0's boxes are the all-nodes boxes; only permission entries with NodeId -1 affect
            // them.
            CheckBox chkNodeSkimAll = (CheckBox)this.EgvNodes.Rows[0].FindControl("ChkNodeSkim");
            CheckBox chkNodePreviewAll = (CheckBox)this.EgvNodes.Rows[0].FindControl("ChkNodePreview");

            for (int j = 0; j < roleNodePermissionsList.Count; j++)
            {
                if (roleNodePermissionsList[j].NodeId == -1)
                {
                    // Either code ticks the row 0 box and sets the matching held flag, but only
                    // while no node row was locked for that right.
                    if ((int)roleNodePermissionsList[j].OperateCode == 101005010 && m_IsNodeSkimAll)
                    {
                        chkNodeSkimAll.Checked = true;
                        m_NodeSkimAll = true;
                    }

                    if ((int)roleNodePermissionsList[j].OperateCode == 101005020 && m_IsNodePreviewAll)
                    {
                        chkNodePreviewAll.Checked = true;
                        m_NodePreviewAll = true;
                    }
                }
            }
            // A locked node row disables the all-nodes box. Example: one node with open access
            // clears m_IsNodeSkimAll, so row 0's read box is shown but cannot be changed.
            chkNodeSkimAll.Enabled = m_IsNodeSkimAll;
            chkNodePreviewAll.Enabled = m_IsNodePreviewAll;
        }

        /// <summary>
        /// 组织ID数量
        /// </summary>
        /// <param name="isChecked"></param>
        /// <param name="selectId"></param>
        /// <param name="roleIdList"></param>
        private static void AppendSelectId(bool isChecked, string selectId, ref StringBuilder roleIdList)
        {
            // Unticked rows add nothing; ticked ones append selectId through
            // StringHelper.AppendString, and AppendAllId later splits the result on commas.
            if (isChecked)
            {
                StringHelper.AppendString(roleIdList, selectId);
            }
        }

        /// <summary>
        /// 20090127添加
        /// 作用：应用栏目权限
        /// </summary>
        /// <returns></returns>        
        private bool SaveUserNodePermissions()
        {
            string nodeId = "";
            ///存选择框内容
            var roleNodeSkimList = new StringBuilder();
            var roleNodePreviewList = new StringBuilder();

            //浏览和预览权限选中
            m_NodeSkimAll = (((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodeSkim")).Checked);
            // A ticked box in row 0 means every row's id goes into that list below, whatever the
            // row's own box says.
            m_NodePreviewAll = (((CheckBox)EgvNodes.Rows[0].FindControl("ChkNodePreview")).Checked);

            for (int i = 0; i < this.EgvNodes.Rows.Count; i++)
            {
                // Boxes are looked up in cells 2 and 3 here, while loading searches the whole row.
                m_ChkNodeSkim = (CheckBox)this.EgvNodes.Rows[i].Cells[2].FindControl("ChkNodeSkim");
                m_ChkNodePreview = (CheckBox)this.EgvNodes.Rows[i].Cells[3].FindControl("ChkNodePreview");
                nodeId = this.EgvNodes.DataKeys[i].Value.ToString();

                // Row 0 is included in the loop, so its own key enters a list whenever its box is
                // ticked.
                AppendSelectId(m_ChkNodeSkim.Checked || m_NodeSkimAll, nodeId, ref roleNodeSkimList);
                AppendSelectId(m_ChkNodePreview.Checked || m_NodePreviewAll, nodeId, ref roleNodePreviewList);
            }

            // Rows.Count - 1 is the number of node rows without row 0. Example: 4 rows, row 0
            // unticked and all three node boxes ticked gives three ids, equal to 3, so -1 is
            // appended; with row 0 ticked its own key is in the list too, giving four ids and no
            // extra -1.
            AppendAllId(roleNodeSkimList, (EgvNodes.Rows.Count - 1));
            AppendAllId(roleNodePreviewList, (EgvNodes.Rows.Count - 1));

            ///删除权限
            UserPermissions.DeleteNodePermissions(this.m_Id, OperateCode.浏览栏目, this.m_IdType);
            // Together with the read delete above, this clears the existing rights before the adds
            // below, so a save replaces the stored rights rather than merging with them.
            UserPermissions.DeleteNodePermissions(this.m_Id, OperateCode.栏目预览, this.m_IdType);
            ///根据选择的参数增加权限
            UserPermissions.AddNodePermissions(this.m_Id, OperateCode.浏览栏目, roleNodeSkimList.ToString(), this.m_IdType);
            UserPermissions.AddNodePermissions(this.m_Id, OperateCode.栏目预览, roleNodePreviewList.ToString(), this.m_IdType);

            // Always returns true, so callers always take their success branch.
            return true;
        }

        protected void EgvNodes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            NodeInfo nodeInfo = new NodeInfo();

            nodeInfo = (NodeInfo)e.Row.DataItem;
            // Only data rows are handled; each gets its tree label, its click handlers and its
            // lock state.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ///阅读栏目check框
                CheckBox chkNodeSkim = (CheckBox)e.Row.FindControl("ChkNodeSkim");

                ///预览栏目check框
                CheckBox chkNodePreview = (CheckBox)e.Row.FindControl("ChkNodePreview");

                ExtendedLabel labNodeShowTree = (ExtendedLabel)e.Row.FindControl("LabNodeShowTree");

                // BeginTag and EndTag wrap the node name: tree-line markup goes before it and
                // directory text after it.
                labNodeShowTree.BeginTag = Nodes.GetTreeLine(nodeInfo.Depth, nodeInfo.ParentPath, nodeInfo.NextId, nodeInfo.Child);
                labNodeShowTree.EndTag = Nodes.GetNodeDir(nodeInfo.Child, nodeInfo.NodeType, nodeInfo.NodeDir);

                // The all-nodes row is matched by display name here and in the check below, while
                // UserNodeContentSelectPermission matches it by NodeId -1.
                if (nodeInfo.NodeName == "所有栏目")
                {
                    labNodeShowTree.BeginTag = labNodeShowTree.BeginTag + "<span style='color:red'>";
                    labNodeShowTree.EndTag = "</span>" + labNodeShowTree.EndTag;
                }
                labNodeShowTree.Text = nodeInfo.NodeName;

                //栏目权限
                this.UserNodeContentSelectPermission(e, nodeInfo);

                if (nodeInfo.NodeName != "所有栏目")
                {
                    ///栏目 树结构权限检测
                    int parentPurview = 0; //此栏目的父栏目的浏览权限  默认为开放浏览
                    // Only the direct parent's level is read, from the node cache; a root node
                    // with ParentId 0 or less starts from 0.
                    if (nodeInfo.ParentId > 0)
                    {
                        parentPurview = Nodes.GetCacheNodeById(nodeInfo.ParentId).PurviewType;
                    }

                    // The higher of the two levels wins. Example: parent 1 and node 2 give 2;
                    // parent 2 and node 0 stay 2.
                    if (parentPurview < nodeInfo.PurviewType)
                    {
                        //如果子栏目的浏览权限超过了父栏目的浏览权限，则用父栏目的浏览权限代替；
                        parentPurview = nodeInfo.PurviewType;
                    }

                    // Each case that locks a box also clears the matching m_IsNode*All flag; a
                    // level with no case, or 会员 for any Id other than -2, leaves both boxes
                    // editable.
                    switch (parentPurview)
                    {
                        case (int)NodePurviewType.开放:
                            chkNodePreview.Enabled = false;
                            chkNodePreview.Checked = true;

                            chkNodeSkim.Enabled = false;
                            chkNodeSkim.Checked = true;

                            m_IsNodePreviewAll = false;
                            m_IsNodeSkimAll = false;
                            break;
                        // Reading is forced on for every target; preview is forced off only for
                        // the anonymous group and stays editable otherwise.
                        case (int)NodePurviewType.游客:
                            if (m_IsAnonymous)
                            {
                                chkNodePreview.Enabled = false;
                                chkNodePreview.Checked = false;
                                m_IsNodePreviewAll = false;
                            }
                            chkNodeSkim.Enabled = false;
                            chkNodeSkim.Checked = true;
                            m_IsNodeSkimAll = false;
                            break;

                        case (int)NodePurviewType.会员:
                            // Only Id -2 is locked out at this level, with both boxes forced off.
                            if (this.m_Id == -2)
                            {
                                chkNodePreview.Enabled = false;
                                chkNodePreview.Checked = false;

                                chkNodeSkim.Enabled = false;
                                chkNodeSkim.Checked = false;

                                m_IsNodeSkimAll = false;
                                m_IsNodePreviewAll = false;
                            }
                            break;

                        // Level 3 forces both boxes off for every target.
                        case 3:
                            chkNodePreview.Enabled = false;
                            chkNodePreview.Checked = false;

                            chkNodeSkim.Enabled = false;
                            chkNodeSkim.Checked = false;

                            m_IsNodeSkimAll = false;
                            m_IsNodePreviewAll = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 20090127添加
        /// 作用：全选
        /// </summary>
        /// <param name="e"></param>
        private void UserNodeContentSelectPermission(GridViewRowEventArgs e, NodeInfo nodeInfo)
        {
            // Both handlers are attached on every bind, so each box's click script is set from the
            // row being bound.
            CheckBox chkNodeSkim = (CheckBox)e.Row.FindControl("ChkNodeSkim");
            CheckBox chkNodePreview = (CheckBox)e.Row.FindControl("ChkNodePreview");

            //权限全选
            if (nodeInfo.NodeId == -1)
            {
                // The all-nodes row stores its boxes' client ids in fields for node rows bound
                // after it; a node row bound first would get an empty ChkWipeOffNodeAll()
                // argument.
                m_NodeSkimId = chkNodeSkim.ClientID;
                m_NodePreviewId = chkNodePreview.ClientID;
                // The server id is quoted but the client id is inserted without quotes, so the
                // script receives it as a bare identifier.
                chkNodeSkim.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkNodeSkim.ID + "'," + m_NodeSkimId + ")");
                chkNodePreview.Attributes.Add("onclick", "ChkNodeAll(this.form,'" + chkNodePreview.ID + "'," + m_NodePreviewId + ")");
            }
            else
            {
                // Node rows pass the all-nodes box's client id so a click on them can act on that
                // box.
                chkNodeSkim.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodeSkimId + ")");
                chkNodePreview.Attributes.Add("onclick", "ChkWipeOffNodeAll(" + m_NodePreviewId + ")");
            }
        }

        #region 增加角色时Id值判断

        /// <summary>
        /// 20090127修改
        /// 判断是否增加对象包含-1项
        /// 说明：判断如果权限中Id数量和后台配置的数量相等则增加-1（全部权限）
        /// </summary>
        /// <param name="roleIdList"></param>
        /// <param name="countNum">后台的权限个数</param>
        private static void AppendAllId(StringBuilder roleIdList, int countNum)
        {
            // An empty list gets no -1.
            if (roleIdList.Length <= 0)
            {
                return;
            }
            string tempStr = roleIdList.ToString();

            // A list with no comma after its first character, such as a single id, returns here,
            // so a one-entry list never gets -1 even when countNum is 1.
            if (tempStr.IndexOf(",", StringComparison.Ordinal) <= 0)
            {
                return;
            }

            var tempArr = tempStr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // -1 is appended only when the split count equals countNum exactly; one more or one
            // fewer adds nothing.
            if (tempArr.Length == countNum)
            {
                StringHelper.AppendString(roleIdList, "-1");
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// IdType 1 saves group rights; IdType 0 turns off group inheritance on the member and then
        /// saves; any other IdType does nothing.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (this.m_IdType == 1)
            {
                if (SaveUserNodePermissions())
                {
                    this.WriteSuccessMsg("<li>设置会员组权限成功！</li>", "UserGroupManage.aspx");
                }
                else
                {
                    this.WriteSuccessMsg("<li>设置会员组权限失败！</li>", "UserGroupManage.aspx");
                }
            }
            else if (this.m_IdType == 0)
            {
                // The member record is updated before rights are saved; if Update returns false an
                // error message is written with the member name.
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(this.m_Id));
                userInfo.IsInheritGroupRole = false;

                if (!Users.Update(userInfo))
                {
                    this.WriteErrMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }

                if (SaveUserNodePermissions())
                {
                    this.WriteSuccessMsg("<li>设置" + userInfo.UserName + "会员权限成功！</li>", "UserShow.aspx?UserID=" + this.m_Id);
                }
                else
                {
                    this.WriteSuccessMsg("<li>设置" + userInfo.UserName + "会员权限失败！</li>", "UserShow.aspx?UserID=" + this.m_Id);
                }
            }
        }

        /// <summary>
        /// Every IdType other than 1, roles included, returns to the member page with the current
        /// Id.
        /// </summary>
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            if (this.m_IdType == 1)
            {
                ResponseRedirect("UserGroupManage.aspx", true);
            }
            else
            {
                ResponseRedirect("UserShow.aspx?UserID=" + this.m_Id, true);
            }
        }
    }
}

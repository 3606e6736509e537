/*
 * Lets an administrator view and change one member group's permissions. Page_Load reads the
 * GroupID query value on every request and rejects ids that are neither positive nor -2. On the
 * first request it shows the group's details and stored settings. Two repeaters over the model
 * list share client ids through public StringBuilders: one builds clickable model rows, the other
 * builds per-model tables of field checkboxes ticked from stored field permissions. On submit, the
 * edited settings are merged into the stored group setting and saved, then the field permissions
 * are replaced, then the function-permission control saves its own part.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Bll.AccessManage;
    using Bll.CommonModel;
    using Bll.UserManage;
    using Controls;
    using Enumerations;
    using ExtendedControls;
    using Framework.Common;
    using Framework.Controls;
    using Model.AccessManage;
    using Model.UserManage;
    using Web.UI;

    #endregion

    /// <summary>
    /// 功能描述:会员组权限设置页面。
    /// </summary>
    public class UserGroupPermissions : AdminPage
    {
        #region 字段

        /// <summary>
        /// Set from the GroupID query value on every request in Page_Load. The submit handler and
        /// the item-bound handlers run later in the page cycle, so they all see the same group. The
        /// only non-positive value let through is -2.
        /// </summary>
        private int m_GroupId;
        /// <summary>
        /// Fixed at 1 in Page_Load and passed unchanged to every field-permission read, delete and
        /// add call on this page.
        /// </summary>
        private int m_IdType;
        private bool m_IsAnonymous;

        /// <summary>
        /// 控件【路径导航】
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// 控件【会员组名称】
        /// </summary>
        protected Label LblGroupName;

        /// <summary>
        /// 控件【会员组类型】
        /// </summary>
        protected Label LblGropType;

        /// <summary>
        /// 控件【会员组描述】
        /// </summary>
        protected Label LblDescription;

        /// <summary>
        /// 控件【功能权限设置】
        /// </summary>
        protected UserPermissionModify UserPermissionModify;

        /// <summary>
        /// 控件【模型隶属】
        /// </summary>
        protected Repeater RptModelList;

        /// <summary>
        /// 控件【数据控件数据管理类】
        /// </summary>
        protected ObjectDataSource OdsModelList;

        /// <summary>
        /// 控件【模型字段权限设置】
        /// </summary>
        protected Repeater RptModelList2;

        /// <summary>
        /// 控件【相关参数设置】
        /// </summary>
        protected UserIndividuation UserIndividuation;

        /// <summary>
        /// 控件【提交】
        /// </summary>
        protected Button BtnSubmit;

        /// <summary>
        /// 控件【取消设置】
        /// </summary>
        protected Button BtnCancel;

        /// <summary>
        /// 隐藏控件【会员组名称】
        /// </summary>
        protected HiddenField HdnGroupName;

        /// <summary>
        /// 隐藏控件【编辑动作编号】
        /// </summary>
        protected HiddenField HdnAction;

        /// <summary>
        /// 隐藏控件【会员组Id】
        /// </summary>
        protected HiddenField HdnGroupId;

        /// <summary>
        /// Parallel lists filled by SaveUserFieldPermissions. Each ticked field appends its model
        /// id here and its field name to the second list in the same step, so the nth entries of
        /// both describe one permission. A new page instance is made for each request, so both
        /// lists start empty on every submit.
        /// </summary>
        private StringBuilder m_modelIdList = new StringBuilder();
        private StringBuilder m_fieldNameList = new StringBuilder();

        /// <summary>
        /// 表格列表
        /// </summary>
        public StringBuilder m_ArrTable = new StringBuilder();

        /// <summary>
        /// 表格列表模型用的
        /// </summary>
        public StringBuilder m_ArrModelTr = new StringBuilder();

        #endregion

        #region 方法

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks as well, so the access check and the id check below also guard the
            // submit and cancel handlers.
            RolePermissions.BusinessAccessCheck(OperateCode.会员组管理40401J00);
            m_GroupId = RequestInt32("GroupID");
            m_IdType = 1;
            m_IsAnonymous = (m_GroupId == -2);
            // Positive ids and -2 pass. For example, 0 or -5 reach WriteErrMsg, while -2 goes on
            // to the group lookup.
            if (m_GroupId <= 0 && m_GroupId != -2)
            {
                WriteErrMsg("当前ID不存在！");
            }
            // Labels and the settings control are filled only on the first request. On postback
            // they are not reloaded here, so the values edited in the form are what the submit
            // path reads.
            if (!Page.IsPostBack)
            {
                UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(m_GroupId);
                LblGroupName.Text = userGroupsInfo.GroupName;
                LblDescription.Text = userGroupsInfo.Description;
                HdnGroupName.Value = userGroupsInfo.GroupName;
                LblGropType.Text = EnumToHtml<GroupType>(userGroupsInfo.GroupType);
                if (!string.IsNullOrEmpty(userGroupsInfo.GroupSetting))
                {
                    // An empty GroupSetting leaves UserIndividuation with its own defaults.
                    UserIndividuation.PurviewInfo = UserGroups.GetGroupSetting(userGroupsInfo.GroupSetting);
                }
            }
        }
        #endregion

        #region GetUserPurviewInfo
        /// <summary>
        /// Starts from the group's stored setting rather than a blank object, so any
        /// UserPurviewInfo properties not copied below keep their saved values. Only the listed
        /// fields are taken from the UserIndividuation control. With no stored setting, a new
        /// UserPurviewInfo is the base.
        /// </summary>
        private UserPurviewInfo GetUserPurviewInfo()
        {
            UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(m_GroupId);
            UserPurviewInfo userPurView = new UserPurviewInfo();
            if (!string.IsNullOrEmpty(userGroupsInfo.GroupSetting))
            {
                userPurView = UserGroups.GetGroupSetting(userGroupsInfo.GroupSetting);
            }
            userPurView.EnableComment = UserIndividuation.PurviewInfo.EnableComment;
            userPurView.CommentNeedCheck = UserIndividuation.PurviewInfo.CommentNeedCheck;
            userPurView.EnableUpload = UserIndividuation.PurviewInfo.EnableUpload;
            userPurView.UploadSize = UserIndividuation.PurviewInfo.UploadSize;
            userPurView.EnableUploadUserPic = UserIndividuation.PurviewInfo.EnableUploadUserPic;
            userPurView.UploadCondition = UserIndividuation.PurviewInfo.UploadCondition;
            userPurView.Discount = UserIndividuation.PurviewInfo.Discount;
            userPurView.Overdraft = UserIndividuation.PurviewInfo.Overdraft;
            userPurView.ChargeByPoint = UserIndividuation.PurviewInfo.ChargeByPoint;
            userPurView.ChargeByValidDate = UserIndividuation.PurviewInfo.ChargeByValidDate;
            userPurView.ChargeByPointOrValidDate = UserIndividuation.PurviewInfo.ChargeByPointOrValidDate;
            userPurView.ChargeByPointAndValidDate = UserIndividuation.PurviewInfo.ChargeByPointAndValidDate;
            userPurView.NotMinusPointNotWriteToLog = UserIndividuation.PurviewInfo.NotMinusPointNotWriteToLog;
            userPurView.WriteToLog = UserIndividuation.PurviewInfo.WriteToLog;
            userPurView.MinusPoint = UserIndividuation.PurviewInfo.MinusPoint;
            userPurView.TotalViewInfoNumber = UserIndividuation.PurviewInfo.TotalViewInfoNumber;
            userPurView.ViewInfoNumberOneDay = UserIndividuation.PurviewInfo.ViewInfoNumberOneDay;
            return userPurView;
        }
        #endregion

        #region ButtonSubmit_Click(修改)

        /// <summary>
        /// Saves in three steps. First the merged setting is serialized into the group record and
        /// updated. Then the model field permissions are replaced, and finally UserPermissionModify
        /// saves its own function permissions.
        /// </summary>
        protected void ButtonSubmit_Click(object sender, EventArgs e)
        {
            UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(DataConverter.CLng(m_GroupId));
            var serialize = new Serialize<UserPurviewInfo>();
            userGroupsInfo.GroupSetting = serialize.SerializeField(GetUserPurviewInfo());
            DataActionState result = DataActionState.Failed;
            result = UserGroups.Update(userGroupsInfo);
            // An update failure is reported through WriteErrMsg, with UserGroupManage.aspx as the
            // link target.
            if (result == DataActionState.Failed)
            {
                WriteErrMsg("<li>设置" + userGroupsInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
            }
            SaveUserFieldPermissions();
            UserPermissionModify.SavePurviewInfo();
        }
        #endregion

        #region ButtonCancel_Click

        /// <summary>
        /// Leaves for the group list without saving anything.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("UserGroupManage.aspx", true);
        }
        #endregion

        #region RptModelList2_ItemDataBound

        /// <summary>
        /// Handles only data rows, skipping header, footer and separator items, and builds one
        /// model's field table.
        /// </summary>
        protected void RptModelList2_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var rptFieldList = e.Item.FindControl("RptFieldList") as Repeater;
                // The inner field list is bound first, so its rows exist for the loop below that
                // ticks their boxes.
                rptFieldList.DataSource = ModelManager.GetFieldListByModelId(((ModelInfo)e.Item.DataItem).ModelId);
                rptFieldList.DataBind();
                IList<RoleFieldPermissionsInfo> roleFieldPermissions = new List<RoleFieldPermissionsInfo>();
                // Stored permissions are matched on both field name and model id, because the same
                // field name can appear under several models.
                roleFieldPermissions = UserPermissions.GetFieldPermissionsByGroupId(m_GroupId, m_IdType);
                var hdnModelId = e.Item.FindControl("HdnModelId") as HiddenField;
                // The model id is read from the item's hidden field, the same control
                // SaveUserFieldPermissions reads on submit.
                int modelId = DataConverter.CLng(hdnModelId.Value);
                foreach (RepeaterItem item in rptFieldList.Items)
                {
                    var hdnFieldName = item.FindControl("HdnFieldName") as HiddenField;
                    var chkFieldPurview = item.FindControl("ChkFieldPurview") as CheckBox;
                    foreach (RoleFieldPermissionsInfo tmpInfo in roleFieldPermissions)
                    {
                        if (tmpInfo.FieldName == hdnFieldName.Value && tmpInfo.ModelId == modelId)
                        {
                            chkFieldPurview.Checked = true;
                        }
                    }
                    // Title, Status and NodeId boxes are disabled so they cannot be changed here;
                    // their ticked state still follows the stored permissions above.
                    if (hdnFieldName.Value == "Title" || hdnFieldName.Value == "Status" || hdnFieldName.Value == "NodeId")
                    {
                        chkFieldPurview.Enabled = false;
                    }
                }
                var model = (HtmlTable)e.Item.FindControl("model");
                // Only the first model's table is shown at first; every later one is hidden with
                // display:none.
                if (e.Item.ItemIndex > 0)
                {
                    model.Style.Add("display", "none");
                }
                // Builds a quoted, comma-separated list of table client ids with no comma before
                // the first, e.g. two items give "id0","id1". A table's position in the list
                // equals its ItemIndex.
                if (m_ArrTable.Length == 0)
                {
                    m_ArrTable.Append("\"" + model.ClientID + "\"");
                }
                else
                {
                    m_ArrTable.Append(",\"" + model.ClientID + "\"");
                }
            }
        }
        #endregion

        #region RptModelList1_ItemDataBound

        /// <summary>
        /// Records each model row's client id in m_ArrModelTr, in the same quoted comma-separated
        /// form as m_ArrTable. The first row gets the class title and later rows get tdbg. The
        /// model name becomes a link that calls the script function Hidd with the item's index,
        /// which is also that row's position in m_ArrModelTr.
        /// </summary>
        protected void RptModelList1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var modelTr = (HtmlTableRow)e.Item.FindControl("ModelTr");
                if (m_ArrModelTr.Length == 0)
                {
                    m_ArrModelTr.Append("\"" + modelTr.ClientID + "\"");
                }
                else
                {
                    m_ArrModelTr.Append(",\"" + modelTr.ClientID + "\"");
                }
                if (e.Item.ItemIndex > 0)
                {
                    modelTr.Attributes.Add("class", "tdbg");
                }
                else
                {
                    modelTr.Attributes.Add("class", "title");
                }
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    var modellist = (ExtendedLabel)e.Item.FindControl("modellist");
                    modellist.BeginTag = "<a href=\"javascript:Hidd(" + e.Item.ItemIndex + ")\">";
                    modellist.Text = ((ModelInfo)e.Item.DataItem).ModelName;
                    modellist.EndTag = "</a>";
                }
            }
        }
        #endregion

        #region SaveUserFieldPermissions

        /// <summary>
        /// Walks every model item in RptModelList2 and every field row inside it, collecting the
        /// ticked fields into the two parallel lists.
        /// </summary>
        private void SaveUserFieldPermissions()
        {
            foreach (RepeaterItem item in RptModelList2.Items)
            {
                var repeaterExtendedFieldsList = item.FindControl("RptFieldList") as Repeater;
                var hdnModelId2 = item.FindControl("HdnModelId") as HiddenField;
                if (repeaterExtendedFieldsList != null)
                {
                    foreach (RepeaterItem repeaterFieldsListItem in repeaterExtendedFieldsList.Items)
                    {
                        var chkFieldPurview = repeaterFieldsListItem.FindControl("ChkFieldPurview") as CheckBox;
                        var hdnFieldName = repeaterFieldsListItem.FindControl("HdnFieldName") as HiddenField;
                        // Unticked boxes add nothing, so after the delete below they hold no
                        // permission.
                        if (chkFieldPurview.Checked)
                        {
                            StringHelper.AppendString(m_modelIdList, hdnModelId2.Value);
                            StringHelper.AppendString(m_fieldNameList, hdnFieldName.Value);
                        }
                    }
                }
            }
            // The group's existing field permissions are deleted first and the ticked set is then
            // added, so the stored set becomes what was ticked on the form.
            UserPermissions.DeleteFieldPermissions(m_GroupId, m_IdType);
            UserPermissions.AddFieldPermissions(m_GroupId, m_modelIdList.ToString(), m_fieldNameList.ToString(),
                                                OperateCode.会员组模型字段管理40401A40, m_IdType);
        }
        #endregion

        #region AppendAllId

        /// <summary>
        /// Appends "-1" when the list holds exactly countNum non-empty comma-separated entries. For
        /// example, "3,5,7" with countNum 3 gains "-1". An empty list returns at once, and so does
        /// a list whose first comma is missing or at position 0, such as "3" or ",3", even when
        /// countNum is 1.
        /// </summary>
        private static void AppendAllId(StringBuilder roleIdList, int countNum)
        {
            if (roleIdList.Length <= 0)
            {
                return;
            }
            string strlist = roleIdList.ToString();
            if (strlist.IndexOf(",", StringComparison.Ordinal) <= 0)
            {
                return;
            }
            string[] s1 = strlist.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (s1.Length == countNum)
            {
                StringHelper.AppendString(roleIdList, "-1");
            }
        }
        #endregion

        #endregion
    }
}

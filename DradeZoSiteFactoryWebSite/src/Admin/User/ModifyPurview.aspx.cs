/*
 * Lets an administrator choose whether a user inherits the group's permissions or has individual
 * ones, and edit the individual settings. Page_Load reads the user from the UserID query value on
 * every request. On first load it shows the permission panel only for non-inheriting users, and
 * fills the individuation control from the user's or the group's stored setting. BtnSubmit_Click
 * either marks the user as inheriting, or saves merged purview values, the user record, per-field
 * permissions and the permission control. The ItemDataBound handlers tick the stored field
 * permissions and build quoted client-ID lists for the model tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class ModifyPurview : AdminPage
    {
        /// <summary>
        /// Read from the UserID query value on each request, so postbacks keep working without view
        /// state.
        /// </summary>
        private int userId;
        /// <summary>
        /// Always 0 on this page; it is passed to every field-permission load, delete and add call.
        /// </summary>
        private int idType;
        /// <summary>
        /// Kept in step with m_fieldNameList: each checked field appends one model id here and one
        /// field name there.
        /// </summary>
        private StringBuilder m_modelIdList = new StringBuilder();
        private StringBuilder m_fieldNameList = new StringBuilder();
        private UserInfo usersInfo;
        /// <summary>
        /// Comma-separated quoted client IDs of the per-model field tables; two items give
        /// "id0","id1".
        /// </summary>
        public StringBuilder m_ArrTable = new StringBuilder();
        public StringBuilder m_ArrModelTr = new StringBuilder();

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Runs in OnInit, before Page_Load, so a caller without this operate code gets a
            // CustomException before any user data is read.
            if (!RolePermissions.AccessCheck(OperateCode.合作平台用户管理_ModifyPurview_SaveModifyPurview))
                throw new CustomException(PEExceptionType.InsufficientProperties);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            userId = RequestInt32("UserID");
            idType = 0;
            // Loaded on postbacks too, because the click and selection handlers read and update
            // this object.
            usersInfo = Users.GetUserById(userId);
            if (!Page.IsPostBack)
            {
                //如果继承用户组权限
                if (usersInfo.IsInheritGroupRole)
                    PnlPermission.Visible = false;
                else
                {
                    PnlPermission.Visible = true;
                    InitUserIndividuation();
                }

                LblUserName.Text = usersInfo.UserName;
                LblGroupName.Text = usersInfo.GroupName;
                // The bool's ToString gives "True" or "False", which must match the radio item
                // values.
                RadlIsInheritGroupRole.SelectedValue = usersInfo.IsInheritGroupRole.ToString();
                HdnUsersId.Value = usersInfo.UserId.ToString();
            }
        }
        /// <summary>
        /// Picks the source of the shown settings. A non-empty UserSetting uses the user's own
        /// purview. Otherwise the group's setting is used, unless the group id is -2 or its setting
        /// is empty, in which case a fresh UserPurviewInfo is used.
        /// </summary>
        private void InitUserIndividuation()
        {
            UserPurviewInfo _purviewInfo = new UserPurviewInfo();
            if (string.IsNullOrEmpty(usersInfo.UserSetting))
            {
                UserGroupsInfo usergroup = UserGroups.GetUserGroupById(usersInfo.GroupId);
                if (usergroup.GroupId != -2 && !string.IsNullOrEmpty(usergroup.GroupSetting))
                    _purviewInfo = UserGroups.GetGroupSetting(usergroup.GroupSetting);
            }
            else
                _purviewInfo = usersInfo.UserPurview;

            UserIndividuation.PurviewInfo = _purviewInfo;
        }
        /// <summary>
        /// Starts from the same base as InitUserIndividuation. It then overwrites only the 17
        /// fields edited in the UserIndividuation control, so every other property of the stored
        /// purview is kept unchanged.
        /// </summary>
        private UserPurviewInfo GetUserPurviewInfo()
        {
            UserPurviewInfo _purviewInfo = new UserPurviewInfo();
            if (string.IsNullOrEmpty(usersInfo.UserSetting))
            {
                UserGroupsInfo usergroup = UserGroups.GetUserGroupById(usersInfo.GroupId);
                if (usergroup.GroupId != -2 && !string.IsNullOrEmpty(usergroup.GroupSetting))
                    _purviewInfo = UserGroups.GetGroupSetting(usergroup.GroupSetting);
            }
            else
                _purviewInfo = usersInfo.UserPurview;

            _purviewInfo.EnableComment = UserIndividuation.PurviewInfo.EnableComment;
            _purviewInfo.CommentNeedCheck = UserIndividuation.PurviewInfo.CommentNeedCheck;
            _purviewInfo.EnableUpload = UserIndividuation.PurviewInfo.EnableUpload;
            _purviewInfo.UploadSize = UserIndividuation.PurviewInfo.UploadSize;
            _purviewInfo.EnableUploadUserPic = UserIndividuation.PurviewInfo.EnableUploadUserPic;
            _purviewInfo.UploadCondition = UserIndividuation.PurviewInfo.UploadCondition;
            _purviewInfo.Discount = UserIndividuation.PurviewInfo.Discount;
            _purviewInfo.Overdraft = UserIndividuation.PurviewInfo.Overdraft;
            _purviewInfo.ChargeByPoint = UserIndividuation.PurviewInfo.ChargeByPoint;
            _purviewInfo.ChargeByValidDate = UserIndividuation.PurviewInfo.ChargeByValidDate;
            _purviewInfo.ChargeByPointOrValidDate = UserIndividuation.PurviewInfo.ChargeByPointOrValidDate;
            _purviewInfo.ChargeByPointAndValidDate = UserIndividuation.PurviewInfo.ChargeByPointAndValidDate;
            _purviewInfo.NotMinusPointNotWriteToLog = UserIndividuation.PurviewInfo.NotMinusPointNotWriteToLog;
            _purviewInfo.WriteToLog = UserIndividuation.PurviewInfo.WriteToLog;
            _purviewInfo.MinusPoint = UserIndividuation.PurviewInfo.MinusPoint;
            _purviewInfo.TotalViewInfoNumber = UserIndividuation.PurviewInfo.TotalViewInfoNumber;
            _purviewInfo.ViewInfoNumberOneDay = UserIndividuation.PurviewInfo.ViewInfoNumberOneDay;
            return _purviewInfo;
        }
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            //如果不继承用户组权限
            if (RadlIsInheritGroupRole.Items[1].Selected)
            {
                // Runs only for the second radio item, the branch that sets IsInheritGroupRole to
                // false. The purview is saved before the flag is updated.
                if (!Users.SaveUserPurview(GetUserPurviewInfo(), userId))
                    WriteErrMsg("<li>保存用户权限信息失败！</li>", "");

                usersInfo.IsInheritGroupRole = false;
                Users.Update(usersInfo);

                // Field permissions and the UserPermissionModify control are saved after the user
                // record, only in the individual-permission branch.
                SaveUserFieldPermissions();
                UserPermissionModify.SavePurviewInfo();
            }
            //如果继承用户组权限
            else
            {
                usersInfo.IsInheritGroupRole = true;
                if (Users.Update(usersInfo))
                    WriteSuccessMsg("<li>修改会员权限成功！</li>", "UserShow.aspx?UserID=" + userId.ToString());
                else
                    WriteErrMsg("<li>保存用户权限信息失败！</li>", "");
            }
        }
        /// <summary>
        /// 保存用户字段操作权限（查看、编辑）
        /// </summary>
        private void SaveUserFieldPermissions()
        {
            // Walks every model item and every field row under it. Each checked box appends its
            // model id and field name as a pair, so the two lists stay aligned by position.
            foreach (RepeaterItem repeateritem in RptModelList2.Items)
            {
                Repeater RptFieldList = repeateritem.FindControl("RptFieldList") as Repeater;
                HiddenField HdnModelId = repeateritem.FindControl("HdnModelId") as HiddenField;
                // A model item without a nested field repeater contributes nothing.
                if (RptFieldList != null)
                {
                    foreach (RepeaterItem ri in RptFieldList.Items)
                    {
                        CheckBox ChkFieldPurview = ri.FindControl("ChkFieldPurview") as CheckBox;
                        HiddenField HdnFieldName = ri.FindControl("HdnFieldName") as HiddenField;
                        if (ChkFieldPurview.Checked)
                        {
                            StringHelper.AppendString(m_modelIdList, HdnModelId.Value);
                            StringHelper.AppendString(m_fieldNameList, HdnFieldName.Value);
                        }
                    }
                }
            }
            // Delete-then-add replaces the user's whole field-permission set. If no box is
            // checked, the add call receives two empty lists.
            UserPermissions.DeleteFieldPermissions(userId, idType);
            UserPermissions.AddFieldPermissions(userId, m_modelIdList.ToString(), m_fieldNameList.ToString(), OperateCode.UserFieldPurview, idType);
        }

        protected void RadlIsInheritGroupRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RadlIsInheritGroupRole.Items[1].Selected)
            {
                // Rebinding both repeaters fires their ItemDataBound handlers, which tick the
                // stored permissions and rebuild the client-ID lists while the second item is
                // selected.
                PnlPermission.Visible = true;
                RptModelList.DataBind();
                RptModelList2.DataBind();
                InitUserIndividuation();
            }
            else
                PnlPermission.Visible = false;
        }

        #region 用户字段权限相关操作
        protected void RptModelList2_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no model data and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // With the inheriting option selected, nothing is bound and the client-ID lists
                // stay empty.
                if (RadlIsInheritGroupRole.Items[1].Selected)
                {
                    Repeater RptFieldList = (Repeater)e.Item.FindControl("RptFieldList");
                    RptFieldList.DataSource = ModelManager.GetFieldListByModelId(((ModelInfo)e.Item.DataItem).ModelId);
                    RptFieldList.DataBind();
                    IList<RoleFieldPermissionsInfo> userfieldpurview = new List<RoleFieldPermissionsInfo>();
                    // The user's stored field permissions are fetched again for each model item.
                    userfieldpurview = UserPermissions.GetFieldPermissionsByGroupId(userId, idType);
                    HiddenField hidmodelid = (e.Item.FindControl("HdnModelId")) as HiddenField;
                    int modelid = DataConverter.CLng(hidmodelid.Value);
                    foreach (RepeaterItem ri in RptFieldList.Items)
                    {
                        HiddenField hidfieldname = (ri.FindControl("HdnFieldName")) as HiddenField;
                        CheckBox chk = (ri.FindControl("ChkFieldPurview")) as CheckBox;
                        foreach (RoleFieldPermissionsInfo userfieldpurvieinfo in userfieldpurview)
                        {
                            // A box is ticked only when both the field name and the model id match
                            // a stored entry, so the same field name in another model stays
                            // unticked.
                            if (userfieldpurvieinfo.FieldName == hidfieldname.Value && userfieldpurvieinfo.ModelId == modelid)
                                chk.Checked = true;
                        }
                        // Title, Status and NodeId boxes are disabled whether or not they are
                        // ticked.
                        if (hidfieldname.Value == "Title" || hidfieldname.Value == "Status" || hidfieldname.Value == "NodeId")//标题,状态,栏目
                            chk.Enabled = false;
                    }
                    //除第一个外隐藏其余table
                    HtmlTable HtmlTabble = (HtmlTable)e.Item.FindControl("model");
                    // Only the first model's table (ItemIndex 0) starts visible; the rest get
                    // display:none.
                    if (e.Item.ItemIndex > 0)
                        HtmlTabble.Style.Add("display", "none");
                    // The first entry is written without a leading comma; later entries get one,
                    // so three models give "a","b","c".
                    if (m_ArrTable.Length == 0)
                        m_ArrTable.Append("\"" + HtmlTabble.ClientID + "\"");
                    else
                        m_ArrTable.Append(",\"" + HtmlTabble.ClientID + "\"");
                }
            }
        }
        /// <summary>
        /// Builds the model tab row for each item. Client IDs are appended to m_ArrModelTr in item
        /// order. The first row gets class "title" and the others "tdbg".
        /// </summary>
        protected void RptModelList1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                if (RadlIsInheritGroupRole.Items[1].Selected)
                {
                    HtmlTableRow ModelTr = (HtmlTableRow)e.Item.FindControl("ModelTr");
                    if (m_ArrModelTr.Length == 0)
                        m_ArrModelTr.Append("\"" + ModelTr.ClientID + "\"");
                    else
                        m_ArrModelTr.Append(",\"" + ModelTr.ClientID + "\"");

                    if (e.Item.ItemIndex > 0)
                        ModelTr.Attributes.Add("class", "tdbg");
                    else
                        ModelTr.Attributes.Add("class", "title");

                    if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                    {
                        ExtendedLabel la = (ExtendedLabel)e.Item.FindControl("modellist");
                        // The link passes the item's zero-based index, so the third model renders
                        // javascript:Hidd(2).
                        la.BeginTag = "<a href=\"javascript:Hidd(" + (e.Item.ItemIndex).ToString() + ")\">";
                        la.Text =  ((ModelInfo)e.Item.DataItem).ModelName;
                        la.EndTag = "</a>";
                    }
                }
            }
        }
        #endregion
    }
}

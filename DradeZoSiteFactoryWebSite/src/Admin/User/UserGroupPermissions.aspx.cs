/*
 * Lets an administrator edit one user group's permission settings and its per-field permissions on
 * content models. Page_Load checks the edit right and reads GroupID into m_GroupId. On the first
 * request it fills the group labels and pushes the stored setting into the UserIndividuation
 * control. The repeater ItemDataBound handlers render model headers and field checkboxes, tick the
 * fields the group already holds, and collect client IDs into m_ArrModelTr and m_ArrTable. On
 * submit, GetUserPurviewInfo merges the control's values into the stored setting and the group is
 * updated. Field permissions and UserPermissionModify are then saved, in that order.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserGroupPermissions : AdminPage
    {
        /// <summary>
        /// Filled by SaveUserFieldPermissions. Each checked field adds its model ID to this builder
        /// and its field name to the next one, so entries pair up by position.
        /// </summary>
        private readonly StringBuilder m_modelIdList = new StringBuilder();
        private readonly StringBuilder m_fieldNameList = new StringBuilder();
        /// <summary>
        /// Holds the comma-separated, quoted client IDs of each model's field table, built while
        /// RptModelList2 binds. It is public, so it can be read outside the class.
        /// </summary>
        public StringBuilder m_ArrTable = new StringBuilder();
        public StringBuilder m_ArrModelTr = new StringBuilder();
        /// <summary>
        /// Set on every request from the GroupID query value. -2 is the only non-positive value
        /// that does not trigger the error message below.
        /// </summary>
        int m_GroupId;
        /// <summary>
        /// Set in Page_Load and passed to every field-permission read, delete and add call.
        /// </summary>
        int m_IdType;
        bool m_IsAnonymous;

        protected void Page_Load(object sender, EventArgs e)
        {
            RolePermissions.BusinessAccessCheck(OperateCode.Con_UserGroup_Edit);
            m_GroupId = RequestInt32("GroupID");
            m_IdType = (int)GetOperateObject.UserGroup;
                      
            m_IsAnonymous = m_GroupId == -2 ? true : false;
   
            // Zero and negatives such as -1 trigger the error message; -2 and any positive ID
            // pass.
            if (m_GroupId <= 0 && m_GroupId != -2)
            {
                WriteErrMsg("当前ID不存在！");
            }          
            // The stored values are loaded only on the first request, so a postback keeps the
            // administrator's edits in the controls instead of overwriting them.
            if (!(Page.IsPostBack))
            {
                var userGroupInfo = UserGroups.GetUserGroupById(m_GroupId);
                LblGroupName.Text = userGroupInfo.GroupName;
                LblDescription.Text = userGroupInfo.Description;
                HdnGroupName.Value = userGroupInfo.GroupName;
                LblGropType.Text = EnumToHtml<GroupType>(userGroupInfo.GroupType);
                if (!string.IsNullOrEmpty(userGroupInfo.GroupSetting)) 
                {
                    UserIndividuation.PurviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
                }
            }

        }

        /// <summary>
        /// Starts from the group's stored setting, or a fresh object when none is saved, so any
        /// field not copied below keeps its saved value. It then overwrites the comment, upload,
        /// discount, charging and view-limit fields with the UserIndividuation control's values.
        /// </summary>
        private UserPurviewInfo GetUserPurviewInfo()
        {
         
            var userGroupInfo = UserGroups.GetUserGroupById(m_GroupId);


            var userPurviewInfo = new UserPurviewInfo();
            if (!string.IsNullOrEmpty(userGroupInfo.GroupSetting))
            {
                userPurviewInfo = UserGroups.GetGroupSetting(userGroupInfo.GroupSetting);
            }

            userPurviewInfo.EnableComment = UserIndividuation.PurviewInfo.EnableComment;
            userPurviewInfo.CommentNeedCheck = UserIndividuation.PurviewInfo.CommentNeedCheck;
            userPurviewInfo.IsAllSupervisionComment = UserIndividuation.PurviewInfo.IsAllSupervisionComment;
            userPurviewInfo.EnableUpload = UserIndividuation.PurviewInfo.EnableUpload;
            userPurviewInfo.UploadSize = UserIndividuation.PurviewInfo.UploadSize;
            userPurviewInfo.EnableUploadUserPic = UserIndividuation.PurviewInfo.EnableUploadUserPic;
            userPurviewInfo.UploadCondition = UserIndividuation.PurviewInfo.UploadCondition;
            userPurviewInfo.Discount = UserIndividuation.PurviewInfo.Discount;


            userPurviewInfo.Overdraft = UserIndividuation.PurviewInfo.Overdraft;
            userPurviewInfo.ChargeByPoint = UserIndividuation.PurviewInfo.ChargeByPoint;
            userPurviewInfo.ChargeByValidDate = UserIndividuation.PurviewInfo.ChargeByValidDate;
            userPurviewInfo.ChargeByPointOrValidDate = UserIndividuation.PurviewInfo.ChargeByPointOrValidDate;
            userPurviewInfo.ChargeByPointAndValidDate = UserIndividuation.PurviewInfo.ChargeByPointAndValidDate;
            userPurviewInfo.NotMinusPointNotWriteToLog = UserIndividuation.PurviewInfo.NotMinusPointNotWriteToLog;
            userPurviewInfo.WriteToLog = UserIndividuation.PurviewInfo.WriteToLog;
            userPurviewInfo.MinusPoint = UserIndividuation.PurviewInfo.MinusPoint;
            userPurviewInfo.TotalViewInfoNumber = UserIndividuation.PurviewInfo.TotalViewInfoNumber;
            userPurviewInfo.ViewInfoNumberOneDay = UserIndividuation.PurviewInfo.ViewInfoNumberOneDay;

            return userPurviewInfo;
        }

        /// <summary>
        /// Saves in a fixed order: first the serialized group setting, then the field checkboxes,
        /// then the UserPermissionModify control's data.
        /// </summary>
        protected void ButtonSubmit_Click(object sender, EventArgs e)
        {
            var groupID = DataConverter.CLng(m_GroupId);

            var userGroupInfo = UserGroups.GetUserGroupById(groupID);

            var serialize = new Serialize<UserPurviewInfo>();

            //GroupSetting：对权限部分进行序列化保存（字符串）
            userGroupInfo.GroupSetting = serialize.SerializeField(GetUserPurviewInfo());

            var result = DataActionState.Failed;

            result = UserGroups.Update(userGroupInfo);

            // Only Failed counts as an error; any other state goes on to save the field
            // permissions.
            if (result == DataActionState.Failed)
            {
                WriteErrMsg("<li>设置" + userGroupInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
            }

            SaveUserFieldPermissions();
            UserPermissionModify.SavePurviewInfo();
        }

        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("UserGroupManage.aspx", true);
        }

        #region 设置会员对字段权限

        /// <summary>
        /// For each model item, binds its field list and ticks fields the group already has a
        /// permission for. It also locks three fields, hides every model table after the first, and
        /// records the table's client ID.
        /// </summary>
        protected void RptModelList2_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var rptFieldList = (Repeater)e.Item.FindControl("RptFieldList");
                rptFieldList.DataSource =
                    ModelManager.GetFieldListByModelId(((ModelInfo)e.Item.DataItem).ModelId);
                rptFieldList.DataBind();

                //把这个角色对这个模型的字段权限集合
                System.Collections.Generic.IList<Model.AccessManage.RoleFieldPermissionsInfo> userFieldPermissionses = new
                    System.Collections.Generic.List<
                    Model.AccessManage.RoleFieldPermissionsInfo>();
                // Fetches all of the group's field permissions across every model; the model check
                // below narrows them to this item.
                userFieldPermissionses = UserPermissions.GetFieldPermissionsByGroupId(m_GroupId, m_IdType);

                var hdnModileId = e.Item.FindControl("HdnModelId") as HiddenField;
                // The model ID comes from the item's hidden field, the same value
                // SaveUserFieldPermissions reads back on submit.
                int modelId = DataConverter.CLng(hdnModileId.Value);

                foreach (RepeaterItem r in rptFieldList.Items)
                {
                    var hdnFieldName = r.FindControl("HdnFieldName") as HiddenField;
                    var chkFieldPurview = r.FindControl("ChkFieldPurview") as CheckBox;

                    foreach (var fieldPermissionsInfo in userFieldPermissionses)
                    {
                        if (fieldPermissionsInfo.FieldName == hdnFieldName.Value &&
                            fieldPermissionsInfo.ModelId == modelId)
                        {
                            chkFieldPurview.Checked = true;
                        }
                    }
                    // The Title, Status and NodeId checkboxes are always disabled, so their state
                    // cannot be changed here.
                    if (hdnFieldName.Value == "Title" || hdnFieldName.Value == "Status" || hdnFieldName.Value == "NodeId")
                    {
                        chkFieldPurview.Enabled = false;
                    }
                }

                var tHeader = (HtmlTable)e.Item.FindControl("model");
                // Only the first model's table (index 0) starts visible; the rest get
                // display:none.
                if (e.Item.ItemIndex > 0)
                {
                    tHeader.Style.Add("display", "none");
                }

                // The first ID is written without a leading comma, so three tables with client IDs
                // A, B and C give "A","B","C".
                if (m_ArrTable.Length == 0)
                {
                    m_ArrTable.Append("\"" + tHeader.ClientID + "\"");
                }
                else
                {
                    m_ArrTable.Append(",\"" + tHeader.ClientID + "\"");
                }
            }
        }

        /// <summary>
        /// Builds each model's header row and records its client ID in m_ArrModelTr. The first row
        /// gets class title and the others tdbg. The model name is rendered as a link that calls
        /// the script function Hidd with the item index.
        /// </summary>
        protected void RptModelList1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var headTr = (HtmlTableRow)e.Item.FindControl("ModelTr");
                if (m_ArrModelTr.Length == 0)
                {
                    m_ArrModelTr.Append("\"" + headTr.ClientID + "\"");
                }
                else
                {
                    m_ArrModelTr.Append(",\"" + headTr.ClientID + "\"");
                }
                if (e.Item.ItemIndex > 0)
                {
                    headTr.Attributes.Add("class", "tdbg");
                }
                else
                {
                    headTr.Attributes.Add("class", "title");
                }
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    var tHeader = (ExtendedControls.ExtendedLabel)e.Item.FindControl("modellist");
                    tHeader.BeginTag = "<a href=\"javascript:Hidd(" + e.Item.ItemIndex + ")\">";
                    tHeader.Text = ((ModelInfo)e.Item.DataItem).ModelName;
                    tHeader.EndTag = "</a>";
                }
            }
        }

        /// <summary>
        /// Collects every checked field across all models into the two builders, then replaces the
        /// group's field permissions wholesale. Deleting first means a box unticked since load
        /// loses its permission.
        /// </summary>
        private void SaveUserFieldPermissions()
        {
            foreach (RepeaterItem r in RptModelList2.Items)
            {
                var rptFieldList = (Repeater)r.FindControl("RptFieldList");
                var hdnModelId = (HiddenField)r.FindControl("HdnModelId");
                if (rptFieldList != null)
                    foreach (RepeaterItem item in rptFieldList.Items)
                    {
                        var chkFieldPurview = (CheckBox)item.FindControl("ChkFieldPurview");
                        var hdnFieldName = (HiddenField)item.FindControl("HdnFieldName");
                        if (chkFieldPurview.Checked)
                        {
                            m_modelIdList.AppendString(hdnModelId.Value);
                            m_fieldNameList.AppendString(hdnFieldName.Value);
                        }
                    }
            }
            // If no box is ticked, the builders stay empty and AddFieldPermissions receives two
            // empty strings.
            UserPermissions.DeleteFieldPermissions(m_GroupId, m_IdType);
            UserPermissions.AddFieldPermissions(m_GroupId, m_modelIdList.ToString(), m_fieldNameList.ToString(),
                            OperateCode.SystemOp_UserField_SetPurview_All, m_IdType);
        }

        /// <summary>
        /// Appends -1 only when the list holds comma-separated entries whose count equals countNum.
        /// For example, "3,5,7" with countNum 3 gets -1 added through AppendString. A single ID
        /// such as "4", or a list whose first comma is at position 0, returns unchanged.
        /// </summary>
        private static void AppendAllId(StringBuilder roleIdList, int countNum)
        {
            if (roleIdList.Length <= 0)
            {
                return;
            }
            string tmpIdList = roleIdList.ToString();
            if (tmpIdList.IndexOf(",", StringComparison.Ordinal) <= 0)
            {
                return;
            }
            string[] sArray = tmpIdList.Split(new[] { ',' },
                                              StringSplitOptions.RemoveEmptyEntries);
            if (sArray.Length == countNum)
            {
                roleIdList.AppendString("-1");
            }
        }

        #endregion
    }
}

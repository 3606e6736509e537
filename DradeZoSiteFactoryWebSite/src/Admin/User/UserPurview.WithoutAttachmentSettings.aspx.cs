/*
 * Admin page that edits some permission settings for either a member group or a single member,
 * chosen by the UserType query value. On first load, Page_Load checks access, reads the query
 * values into fields, shows one settings row by TypeId and fills the form through the PurviewInfo
 * setter from the stored settings. On submit, the PurviewInfo getter reloads the stored settings
 * and lays the form's values over them, so settings the form does not show keep their stored
 * values. The result is saved to the group or member, and a script then closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;



namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserPurview : AdminPage
    {

        #region 变量
        /// <summary>
        /// Query value GroupId; when UserType is "User" it is passed to Users.GetUserById, so in
        /// that case it holds a member id.
        /// </summary>
        private int groupId;
        /// <summary>
        /// Query value TypeId, which picks the single settings row that InitPage makes visible.
        /// </summary>
        private int typeId;
        /// <summary>
        /// Query value UserType; only the exact, case-sensitive strings "Group" and "User" select a
        /// branch in InitPurview, GetPurviewInfo and BtnSubmit_Click, and any other value makes
        /// them do nothing.
        /// </summary>
        private string userType;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            RolePermissions.BusinessAccessCheck(OperateCode.UserManage_Purview);

            // The fields are set on every request, postbacks included, because BtnSubmit_Click and
            // the PurviewInfo getter read them after the form is posted back.
            groupId = RequestInt32("GroupId");
            typeId = RequestInt32("TypeId");
            userType = RequestString("UserType");
            // A GroupId of -2 is the visitor group, whose permissions this page refuses to edit.
            if (-2 == groupId)
            {
                WriteErrMsg(string.Format("<li>游客不能修改权限</li>"), "");
            }
            // Both methods act only on the first request, so values the administrator typed are
            // not overwritten when the form posts back.
            InitPage();
            InitPurview();
        }


        private void InitPurview()
        {
            if (!Page.IsPostBack)
            {
                // Group settings stored as an empty string fall back to the UserPurviewInfo(true)
                // constructor; otherwise GetGroupSetting parses the stored string.
                if (string.CompareOrdinal(userType, "Group") == 0)
                {
                    var groupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(groupId));

                    if (string.IsNullOrEmpty(groupInfo.GroupSetting))
                    {
                        PurviewInfo = new UserPurviewInfo(true);
                    }
                    else
                    {
                        PurviewInfo = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                    }

                }
                else if (string.CompareOrdinal(userType, "User") == 0)
                {
                    var userInfo = Users.GetUserById(groupId);
                    // A member with no settings of their own, or one marked to inherit, is shown
                    // the group's settings; if the member's group is -2 nothing is assigned and
                    // the form keeps its markup defaults.
                    if (string.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)
                    {
                        var groupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);

                        if (groupInfo.GroupId != -2)
                        {
                            PurviewInfo = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                        }
                    }
                    else
                    {
                        PurviewInfo = (UserPurviewInfo)userInfo.UserPurview;
                    }
                }
            }
        }

        private void InitPage()
        {
            if (!Page.IsPostBack)
            {
                // Example: TypeId=3 sets only the favorites row visible; a value outside 1–4
                // changes no row's visibility.
                if (1==typeId)
                {
                   PnlPublicInfo.Visible = true;
                }
                else if (2==typeId)
                {
                    PnlMessage.Visible = true;
                }
                else if (3==typeId)
                {
                    PnlFavorite.Visible = true;
                }
                else if (4 == typeId)
                {
                    PnlShop.Visible = true;
                }
            }
        }

        /// <summary>
        /// Builds the stored permission object the same way InitPurview does, but returns it
        /// instead of loading it into the form. It starts from a new UserPurviewInfo, so an unknown
        /// UserType or a member in group -2 yields that default object.
        /// </summary>
        private IUserPurviewInfo GetPurviewInfo()
        {
            IUserPurviewInfo purview = new UserPurviewInfo();
            if (string.CompareOrdinal(userType, "Group") == 0)
            {
                var groupInfo = UserGroups.GetUserGroupById(DataConverter.CLng(groupId));

                if (string.IsNullOrEmpty(groupInfo.GroupSetting))
                {
                    purview = new UserPurviewInfo(true);
                }
                else
                {
                    purview = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                }

            }
            else if (string.CompareOrdinal(userType, "User") == 0)
            {
                var userInfo = Users.GetUserById(groupId);
                if (string.IsNullOrEmpty(userInfo.UserSetting) || userInfo.IsInheritGroupRole)  //未设置权限或者设置了继承用户组设置
                {
                    var groupInfo = UserGroups.GetUserGroupById(userInfo.GroupId);

                    if (groupInfo.GroupId != -2)
                    {
                        purview = UserGroups.GetGroupSetting(groupInfo.GroupSetting);
                    }
                }
                else
                {
                    purview = userInfo.UserPurview;
                }
            }

            return purview;
        }


        /// <summary>
        /// Reading this property merges two sources: the stored settings from GetPurviewInfo are
        /// the base, and the ten values this form edits replace theirs, so members with no control
        /// here survive a save. Each read queries the store again.
        /// </summary>
        public UserPurviewInfo PurviewInfo
        {
            get
            {
                UserPurviewInfo purview = (UserPurviewInfo)GetPurviewInfo();
                purview.SetEditor = SetEditor;
                purview.MaxPublicInfoOneDay = MaxPublicInfoOneDay;
                purview.GetExp = GetExp;
                purview.GetPoint = GetPoint;
                
                purview.IsXssFilter = IsXssFilter;
                //留言板
                purview.EnableComment = EnableComment;
                purview.CommentNeedCheck = CommentNeedCheck;

                purview.MaxSendToUsers = MaxSendToUsers;

                purview.MaxSaveInfos = MaxSaveInfos;

                purview.SetEnableSale = SetEnableSale;


                return purview;
            }
            set
            {
                // Copies the same ten values into the form controls; other members of the object
                // are not shown on this page.
                SetEditor = value.SetEditor;

                MaxPublicInfoOneDay = value.MaxPublicInfoOneDay;
                GetExp = value.GetExp;
                GetPoint = value.GetPoint;
                IsXssFilter = value.IsXssFilter;
                
                EnableComment = value.EnableComment;
                CommentNeedCheck = value.CommentNeedCheck;


                MaxSendToUsers = value.MaxSendToUsers;

                MaxSaveInfos = value.MaxSaveInfos;

                SetEnableSale = value.SetEnableSale;
            }
        }

        public bool SetEditor
        {
            get { return ChkSetEditor.Checked; }
            set { ChkSetEditor.Checked = value; }
        }

        public int MaxPublicInfoOneDay
        {
            // Numeric settings live in text boxes, are read back through DataConverter.CLng and
            // are written with ToString.
            get { return DataConverter.CLng(TxtMaxPublicInfoOneDay.Text); }
            set { TxtMaxPublicInfoOneDay.Text = value.ToString(); }
        }

        public int GetExp
        {
            get { return DataConverter.CLng(TxtGetExp.Text); }
            set { TxtGetExp.Text = value.ToString(); }
        }

        public int GetPoint
        {
            get { return DataConverter.CLng(TxtGetPoint.Text); }
            set { TxtGetPoint.Text = value.ToString(); }
        }

        public bool IsXssFilter
        {
            get { return (ChkIsXssFilter.Checked); }
            set { ChkIsXssFilter.Checked = value; }
        }

        public bool EnableComment
        {
            get { return (ChkEnableComment.Checked); }
            set { ChkEnableComment.Checked = value; }
        }

        public bool CommentNeedCheck
        {
            get { return (ChkCommentNeedCheck.Checked); }
            set { ChkCommentNeedCheck.Checked = value; }
        }


        public int MaxSendToUsers
        {
            get { return DataConverter.CLng(TxtMaxSendToUsers.Text); }
            set { TxtMaxSendToUsers.Text = value.ToString(); }
        }

        public int MaxSaveInfos
        {
            get { return DataConverter.CLng(TxtMaxSaveInfos.Text); }
            set { TxtMaxSaveInfos.Text = value.ToString(); }
        }

        public bool SetEnableSale
        {
            get { return (ChkSetEnableSale.Checked); }
            set { ChkSetEnableSale.Checked = value; }
        }



        protected void BtnSubmit_Click(object sender, EventArgs e)
        {

            if (string.CompareOrdinal(userType, "Group") == 0)
            {
                var groupInfo = UserGroups.GetUserGroupById(groupId);
                var bllSerialize = new Serialize<UserPurviewInfo>();
                // The merged settings are serialized into the group's GroupSetting string, the
                // same string GetGroupSetting parses when the page loads.
                groupInfo.GroupSetting = bllSerialize.SerializeField(PurviewInfo);
                DataActionState state = DataActionState.Failed;
                state = UserGroups.Update(groupInfo);
                if (DataActionState.Failed == state)
                {
                    WriteErrMsg(string.Format("<li>设置{0}会员组权限失败！</li>", groupInfo.GroupName), "UserGroupManage.aspx");
                }

            }
            else if (string.CompareOrdinal(userType, "User") == 0)
            {
                var userInfo = Users.GetUserById(groupId);
                // The merged settings are read before the inherit flag is cleared. At this point
                // GetPurviewInfo still treats an inheriting member as using the group's settings,
                // so the group values become the base of the member's own settings. Reading after
                // the update would base them on the member's stored UserPurview instead.
                var purview = PurviewInfo;
                // Clearing the flag makes later loads use the member's own settings instead of the
                // group's.
                userInfo.IsInheritGroupRole = false; //取消继承用户组设置自动为单独设置权限
                if (!Users.Update(userInfo))
                {
                    WriteErrMsg(string.Format("<li>设置{0}会员权限失败！</li>", userInfo.UserName), "UserManage.aspx");
                }

                // The settings themselves are saved separately, under the same id, after the
                // member record has been updated.
                if (!Users.SaveUserPurview(purview, groupId))
                {
                    WriteErrMsg(string.Format("<li>设置{0}会员权限失败！</li>", userInfo.UserName), "UserManage.aspx");
                }
            }
            // Registered after both branches, so the window-closing script is emitted on every
            // submit that reaches this line.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "windowsclose", "<script type='text/javascript'>window.close();</script>");
        }
    }
}

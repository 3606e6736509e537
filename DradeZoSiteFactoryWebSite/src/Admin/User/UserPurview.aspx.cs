/*
 * Lets an administrator edit the detailed permissions of one user group or one user, chosen by the
 * GroupId, TypeId and UserType query values read on each load. On the first request the stored
 * settings are loaded into checkboxes and text boxes through the PurviewInfo setter, and TypeId
 * picks which of four panels is shown. On submit the PurviewInfo getter reloads the stored
 * settings and lays the form values over them. The result is saved as the group's serialized
 * GroupSetting, or through the user update and SaveUserPurview, and then the browser window is
 * closed by script. When UserType is "User", GroupId carries the user's id, not a group id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 更改用户组详细权限
    /// </summary>
    public partial class UserPurview : AdminPage
    {
        /// <summary>
        /// Query values for this request, refilled in every Page_Load before any other handler
        /// reads them; for UserType "User" this holds the user id.
        /// </summary>
        private int _groupId;
        private int _typeId;
        private string _userType;

        #region 页面参数

        /// <summary>
        /// 会员组权限
        /// </summary>
        public UserPurviewInfo PurviewInfo
        {
            get
            {
                // Starts from the stored settings, so any member of the settings object that is
                // not bound to a control on this page keeps its saved value instead of a default.
                UserPurviewInfo purviewInfo = (UserPurviewInfo)GetPurviewInfo();
                // Each line below copies one form control's current value over the stored one; on
                // a postback these are the administrator's edits.
                purviewInfo.SetEditor = SetEditor;
                purviewInfo.MaxPublicInfoOneDay = MaxPublicInfoOneDay;
                purviewInfo.GetExp = GetExp;
                purviewInfo.GetPoint = GetPoint;
                purviewInfo.IsXssFilter = IsXssFilter;
                purviewInfo.EnableComment = EnableComment;
                purviewInfo.CommentNeedCheck = CommentNeedCheck;
                purviewInfo.MessageMaxSendToUsers = MessageMaxSendToUsers;
                purviewInfo.IsMessageAllowPostAttach = IsMessageAllowPostAttach;
                purviewInfo.MessageAttachSize = MessageAttachSize;
                purviewInfo.EmailMaxSendToUsers = EmailMaxSendToUsers;
                purviewInfo.IsEmailAllowPostAttach = IsEmailAllowPostAttach;
                purviewInfo.EmailAttachSize = EmailAttachSize;
                purviewInfo.MaxSaveInfos = MaxSaveInfos;
                purviewInfo.SetEnableSale = SetEnableSale;
                return purviewInfo;
            }
            set
            {
                // Pushes each setting into its control; InitPurview uses this only on the first
                // request, so later postbacks keep what the administrator typed.
                SetEditor = value.SetEditor;
                MaxPublicInfoOneDay = value.MaxPublicInfoOneDay;
                GetExp = value.GetExp;
                GetPoint = value.GetPoint;
                IsXssFilter = value.IsXssFilter;
                EnableComment = value.EnableComment;
                CommentNeedCheck = value.CommentNeedCheck;
                MessageMaxSendToUsers = value.MessageMaxSendToUsers;
                IsMessageAllowPostAttach = value.IsMessageAllowPostAttach;
                MessageAttachSize = value.MessageAttachSize;
                EmailMaxSendToUsers = value.EmailMaxSendToUsers;
                IsEmailAllowPostAttach = value.IsEmailAllowPostAttach;
                EmailAttachSize = value.EmailAttachSize;
                MaxSaveInfos = value.MaxSaveInfos;
                SetEnableSale = value.SetEnableSale;
            }
        }

        //是否允许用户使用内容编辑器 
        public bool SetEditor
        {
            get { return ChkSetEditor.Checked; }
            set { ChkSetEditor.Checked = value; }
        }

        //每天发内容总数
        public int MaxPublicInfoOneDay
        {
            // Text box values are turned into integers by DataConverter.CLng; the setter writes
            // the integer back as its decimal text, e.g. 20 becomes "20".
            get { return DataConverter.CLng(TxtMaxPublicInfoOneDay.Text); }
            set { TxtMaxPublicInfoOneDay.Text = value.ToString(); }
        }

        //发布内容增加积分
        public int GetExp
        {
            get { return DataConverter.CLng(TxtGetExp.Text); }
            set { TxtGetExp.Text = value.ToString(); }
        }

        //发布内容增加点券
        public int GetPoint
        {
            get { return DataConverter.CLng(TxtGetPoint.Text); }
            set { TxtGetPoint.Text = value.ToString(); }
        }

        //是否智能过滤Xxs
        public bool IsXssFilter
        {
            get { return ChkIsXssFilter.Checked; }
            set { ChkIsXssFilter.Checked = value; }
        }

        //是否允许发表评论
        public bool EnableComment
        {
            get { return ChkEnableComment.Checked; }
            set { ChkEnableComment.Checked = value; }
        }

        //是否发表评论需审核
        public bool CommentNeedCheck
        {
            get { return ChkCommentNeedCheck.Checked; }
            set { ChkCommentNeedCheck.Checked = value; }
        }

        //每次消息一次最多发送用户数
        public int MessageMaxSendToUsers
        {
            get { return DataConverter.CLng(TxtMessageMaxSendToUsers.Text); }
            set { TxtMessageMaxSendToUsers.Text = value.ToString(); }
        }

        //是否发消息允许附件
        public bool IsMessageAllowPostAttach
        {
            get { return ChkIsMessageAllowPostAttach.Checked; }
            set { ChkIsMessageAllowPostAttach.Checked = value; }
        }

        //发消息的附件大小
        public int MessageAttachSize
        {
            get { return DataConverter.CLng(TxtMessageAttachSize.Text); }
            set { TxtMessageAttachSize.Text = value.ToString(); }
        }

        //每次发送邮件一次最多发送用户数
        public int EmailMaxSendToUsers
        {
            get { return DataConverter.CLng(TxtEmailMaxSendToUsers.Text); }
            set { TxtEmailMaxSendToUsers.Text = value.ToString(); }
        }

        //是否发送邮件允许附件
        public bool IsEmailAllowPostAttach
        {
            get { return ChkEmailAllowPostAttach.Checked; }
            set { ChkEmailAllowPostAttach.Checked = value; }
        }

        //发送邮件的附件大小
        public int EmailAttachSize
        {
            get { return DataConverter.CLng(TxtEmailAttachSize.Text); }
            set { TxtEmailAttachSize.Text = value.ToString(); }
        }

        //最大收藏内容数
        public int MaxSaveInfos
        {
            get { return DataConverter.CLng(TxtMaxSaveInfos.Text); }
            set { TxtMaxSaveInfos.Text = value.ToString(); }
        }

        //设置是否允许开启店铺功能
        public bool SetEnableSale
        {
            get { return ChkSetEnableSale.Checked; }
            set { ChkSetEnableSale.Checked = value; }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before any query value is read or any data is loaded.
            RolePermissions.BusinessAccessCheck(OperateCode.UserPurview);

            _groupId = RequestInt32("GroupId");
            _typeId = RequestInt32("TypeId");
            _userType = RequestString("UserType");
            // A group id of -2 is the guest group, whose permissions this page refuses to edit.
            if (-2 == _groupId)
            {
                WriteErrMsg("<li>游客不能修改权限</li>", "");
            }
            // Both calls act only on the first request; on postbacks panel visibility and control
            // values are left as the postback restores them.
            InitPage();
            InitPurview();
        }

        /// <summary>
        /// 获取权限值
        /// </summary>
        private void InitPurview()
        {
            if (!Page.IsPostBack)
            {
                // Ordinal comparison, so UserType must match "Group" or "User" exactly, including
                // case; any other value leaves the controls at their markup defaults.
                if (string.CompareOrdinal(_userType, "Group") == 0)
                {
                    UserGroupsInfo ugInfo = UserGroups.GetUserGroupById(DataConverter.CLng(_groupId));
                    // A group with no saved setting string gets the object from the
                    // UserPurviewInfo(true) constructor rather than deserialized values.
                    if (string.IsNullOrEmpty(ugInfo.GroupSetting))
                    {
                        PurviewInfo = new UserPurviewInfo(true);
                    }
                    else
                    {
                        PurviewInfo = UserGroups.GetGroupSetting(ugInfo.GroupSetting);
                    }
                }
                else if (string.CompareOrdinal(_userType, "User") == 0)
                {
                    UserInfo uInfo = Users.GetUserById(_groupId);
                    // Unlike GetPurviewInfo, this branch does not look at IsInheritGroupRole: a
                    // user with a saved UserSetting is shown those values even while marked as
                    // inheriting from the group.
                    if (string.IsNullOrEmpty(uInfo.UserSetting))
                    {
                        UserGroupsInfo ugInfo = UserGroups.GetUserGroupById(uInfo.GroupId);
                        // If the user's group is -2, PurviewInfo is not assigned and the controls
                        // stay at their markup defaults.
                        if (ugInfo.GroupId != -2)
                        {
                            PurviewInfo = UserGroups.GetGroupSetting(ugInfo.GroupSetting);
                        }
                    }
                    else
                    {
                        PurviewInfo = uInfo.UserPurview;
                    }
                }

            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            if (!Page.IsPostBack)
            {
                // TypeId selects one section: 1 content publishing, 2 messages, 3 favorites, 4
                // shop; any other value makes none of these four panels visible here.
                if (1 == _typeId)//内容
                {
                    PnlPublicInfo.Visible = true;
                }
                else if (2 == _typeId)//短信
                {
                    PnlMessage.Visible = true;
                }
                else if (3 == _typeId)//收藏
                {
                    PnlFavorite.Visible = true;
                }
                else if (4 == _typeId)//店铺
                {
                    PnlShop.Visible = true;
                }
            }
        }

        /// <summary>
        /// 从数据库中获取权限信息
        /// </summary>
        private IUserPurviewInfo GetPurviewInfo()
        {
            // Default result, kept when UserType matches neither branch or when the user's group
            // is -2.
            IUserPurviewInfo upInfo = new UserPurviewInfo();
            if (string.CompareOrdinal(_userType, "Group") == 0)
            {
                UserGroupsInfo ugInfo = UserGroups.GetUserGroupById(DataConverter.CLng(_groupId));
                if (string.IsNullOrEmpty(ugInfo.GroupSetting))
                {
                    upInfo = new UserPurviewInfo(true);
                }
                else
                {
                    upInfo = UserGroups.GetGroupSetting(ugInfo.GroupSetting);
                }
            }
            else if (string.CompareOrdinal(_userType, "User") == 0)
            {
                UserInfo uInfo = Users.GetUserById(_groupId);
                // A user falls back to the group's settings either when no own settings are stored
                // or when the user is marked as inheriting the group role; e.g. an inheriting user
                // with a stored UserSetting still gets the group values here.
                if (string.IsNullOrEmpty(uInfo.UserSetting) || uInfo.IsInheritGroupRole)
                {
                    UserGroupsInfo ugInfo = UserGroups.GetUserGroupById(uInfo.GroupId);
                    // For the -2 group the default object created above is returned unchanged.
                    if (ugInfo.GroupId != -2)
                    {
                        upInfo = UserGroups.GetGroupSetting(ugInfo.GroupSetting);
                    }
                }
                else
                {
                    upInfo = uInfo.UserPurview;
                }
            }
            return upInfo;
        }

        /// <summary>
        /// 提交权限设置
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (string.CompareOrdinal(_userType, "Group") == 0)
            {
                // The group record is reloaded so the update writes back its other fields as
                // stored, with only GroupSetting replaced.
                UserGroupsInfo ugInfo = UserGroups.GetUserGroupById(_groupId);
                Serialize<UserPurviewInfo> serialize = new Serialize<UserPurviewInfo>();
                // The PurviewInfo getter merges the stored settings with the form, so fields
                // absent from the form survive the round trip into the serialized string.
                ugInfo.GroupSetting = serialize.SerializeField(PurviewInfo);

                DataActionState result = UserGroups.Update(ugInfo);
                if (DataActionState.Failed == result)
                {
                    WriteErrMsg("<li>设置" + ugInfo.GroupName + "会员组权限失败！</li>", "UserGroupManage.aspx");
                }
            }
            else if (string.CompareOrdinal(_userType, "User") == 0)
            {
                UserInfo uInfo = Users.GetUserById(_groupId);
                UserPurviewInfo purviewInfo = PurviewInfo;
                // Turning inheritance off means GetPurviewInfo will afterwards read this user's
                // own settings instead of the group's.
                uInfo.IsInheritGroupRole = false;
                // The inheritance flag is persisted before the settings themselves are saved by
                // SaveUserPurview below.
                if (!Users.Update(uInfo))
                {
                    WriteErrMsg("<li>设置" + uInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
                // PurviewInfo was read before the update above, because its getter reads the user
                // record again to pick its starting values, the group's while the user inherits.
                if (!Users.SaveUserPurview(purviewInfo, _groupId))
                {
                    WriteErrMsg("<li>设置" + uInfo.UserName + "会员权限失败！</li>", "UserManage.aspx");
                }
            }
            // Registered at the end of every submit, for either user type, so the browser window
            // is closed once the handler completes.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "windowsclose", "<script type='text/javascript'>window.close();</script>");
        }
    }
}

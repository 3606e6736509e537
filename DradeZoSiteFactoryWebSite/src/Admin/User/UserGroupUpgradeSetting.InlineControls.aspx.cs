/*
 * Sets the rule by which members of one group are upgraded into another group. On the first
 * request, the target drop-down is filled with every group except -2 and the group being edited.
 * The group's serialized UserGroupUpgradeSetting is then loaded into the form. Choosing a target
 * rewrites nine labels with that group's name. Submit builds a new setting object from the form,
 * serializes it into the group record and updates it. Each auto-upgrade criterion is kept as a
 * Need/Add pair that shares one radio list and one text box; the radio picks which side holds the
 * value.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    #region

    using System;
    using System.Collections.Generic;
    using Bll.AccessManage;
    using Bll.UserManage;
    using Enumerations;
    using ExtendedControls;
    using Framework.Common;
    using Framework.Controls;
    using Model.UserManage;
    using ModelControls;
    using Web.UI;

    #endregion

    /// <summary>
    /// 功能描述:会员组中会员升级参数设置页面。
    /// </summary>
    public class UserGroupUpgradeSetting : AdminPage
    {
        #region 字段

        /// <summary>
        /// 控件【路径导航】
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// 控件【会员组参数设置】
        /// </summary>
        protected Label LblTitle;

        /// <summary>
        /// 控件【正增加的会员组名称】
        /// </summary>
        protected Label LblGroupName;

        /// <summary>
        /// 控件【正增加的会员组类型】
        /// </summary>
        protected Label LblGropType;

        /// <summary>
        /// 控件【正增加的会员组描述】
        /// </summary>
        protected Label LblDescription;

        /// <summary>
        /// 控件【升级到会员组】
        /// </summary>
        protected DropDownList DropUpgradeToUserGroup;

        /// <summary>
        /// 控件【是否自动升级到该级】
        /// </summary>
        protected RadioButtonList RadlAutoUpgrade;

        /// <summary>
        /// 控件【升级到xx组，需要的点券】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup1;

        /// <summary>
        /// 控件【会员升级到xx组的现金值】
        /// </summary>
        protected TextBox TxtMoney;

        /// <summary>
        /// 控件【升级到xx组，需要消费现金】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup2;

        /// <summary>
        /// 控件【会员升级到xx组的现金需要消费的值】
        /// </summary>
        protected TextBox TxtConsumeMoney;

        /// <summary>
        /// 控件【升级到xx组，需要的点券】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup3;

        /// <summary>
        /// 控件【点券名称设置】
        /// </summary>
        protected ShowPointName ShowPointName2;

        /// <summary>
        /// 控件【会员升级到xx组的点券值】
        /// </summary>
        protected TextBox TxtPoint;

        /// <summary>
        /// 控件【升级到xx组，需要消费点券】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup4;

        /// <summary>
        /// 控件【点券名称设置】
        /// </summary>
        protected ShowPointName ShowPointName1;

        /// <summary>
        /// 控件【会员升级到xx组的点券需要消费的值】
        /// </summary>
        protected TextBox TxtConsumePoint;

        /// <summary>
        /// 控件【升级到xx组，有效期增加xx年】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup8;

        /// <summary>
        /// 控件【会员升级到xx组的经验值】
        /// </summary>
        protected TextBox TxtUserExp;

        /// <summary>
        /// 控件【升级zzz到xx组的时候，会自动消费现金多少元并升级】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup5;

        /// <summary>
        /// 控件【会员升级比较现金的符号】
        /// </summary>
        protected RadioButtonList RadlUpgradeMoney;

        /// <summary>
        /// 控件【会员升级比较现金的值】
        /// </summary>
        protected TextBox TxtUpgradeNeedMoney;

        /// <summary>
        /// 控件【升级zzz到xx组的时候，会自动消费点券多少个点券并升级】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup6;

        /// <summary>
        /// 控件【会员升级比较点券的符号】
        /// </summary>
        protected RadioButtonList RadlUpgradePoint;

        /// <summary>
        /// 控件【会员升级比较点券的值】
        /// </summary>
        protected TextBox TxtUpgradeNeedPoint;

        /// <summary>
        /// 控件【点券名称设置】
        /// </summary>
        protected ShowPointName ShowPointName8;

        /// <summary>
        /// 控件【点券名称设置】
        /// </summary>
        protected ShowPointName ShowPointName5;

        /// <summary>
        /// 控件【升级zzz到xx组的时候，会自动设置有效期增加多少年并升级】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup7;

        /// <summary>
        /// 控件【会员升级比较有效期的符号】
        /// </summary>
        protected RadioButtonList RadlUpgradeValidDate;

        /// <summary>
        /// 控件【会员升级比较有效期的值】
        /// </summary>
        protected TextBox TxtUpgradeNeedValidDate;

        /// <summary>
        /// 控件【升级zzz到xx组的时候，会自动设置经验值多少并升级】
        /// </summary>
        protected ExtendedLabel LblUpgradeToUserGroup9;

        /// <summary>
        /// 控件【会员升级比较经验值的符号】
        /// </summary>
        protected RadioButtonList RadlUpgradeUserExp;

        /// <summary>
        /// 控件【会员升级比较经验值的值】
        /// </summary>
        protected TextBox TxtUpgradeNeedUserExp;

        /// <summary>
        /// 控件【提交】
        /// </summary>
        protected Button BtnSubmit;

        /// <summary>
        /// 控件【取消设置】
        /// </summary>
        protected Button BtnCancel;

        #endregion

        #region 方法

        #region Page_Load

        /// <summary>
        /// The drop list is filled before the stored target is selected. A stored target that is not
        /// one of the listed groups, such as a group deleted since, leaves the first group selected.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including the postbacks that run the submit and drop-down
            // handlers.
            RolePermissions.BusinessAccessCheck(OperateCode.会员组管理40401J00);
            if (!Page.IsPostBack)
            {
                int tmpGoupId = RequestInt32("GroupId");
                // Fills the target list before anything is selected in it, which leaves the first
                // remaining group selected and labelled.
                UserGroupList(tmpGoupId);
                UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(tmpGoupId);
                LblGroupName.Text = userGroupsInfo.GroupName;
                LblDescription.Text = userGroupsInfo.Description;
                LblGropType.Text = EnumToHtml<GroupType>(userGroupsInfo.GroupType);

                var serialize = new Serialize<UserGroupUpgradeSettingInfo>();
                var groupUpgradeInfo = new UserGroupUpgradeSettingInfo();
                // With no stored setting, the form keeps its markup defaults, apart from the
                // target list and labels set by UserGroupList.
                if (!string.IsNullOrEmpty(userGroupsInfo.UserGroupUpgradeSetting))
                {
                    groupUpgradeInfo = serialize.DeserializeField(userGroupsInfo.UserGroupUpgradeSetting);
                    if (DropUpgradeToUserGroup.Items.FindByValue(groupUpgradeInfo.UpgradeToUserGroup.ToString()) != null)
                    {
                        DropUpgradeToUserGroup.SelectedValue = groupUpgradeInfo.UpgradeToUserGroup.ToString();
                        InitLabelText(UserGroups.GetUserGroupById(groupUpgradeInfo.UpgradeToUserGroup));
                    }
                    if (groupUpgradeInfo.IsAutoUpgrade)
                    {
                        // Setting Text on a list control selects the item with that value. Here it
                        // is 1 for automatic upgrade and 0 otherwise, matching what
                        // ButtonSubmit_Click reads back.
                        RadlAutoUpgrade.Text = "1";
                    }
                    else
                    {
                        RadlAutoUpgrade.Text = "0";
                    }
                    TxtMoney.Text = groupUpgradeInfo.Money.ToString();
                    TxtConsumeMoney.Text = groupUpgradeInfo.ConsumeMoney.ToString();
                    TxtPoint.Text = groupUpgradeInfo.Point.ToString();
                    TxtConsumePoint.Text = groupUpgradeInfo.ConsumePoint.ToString();
                    TxtUserExp.Text = groupUpgradeInfo.UserExp.ToString();

                    // Radio value 0 shows the Need amount and 1 shows the Add amount. Example:
                    // NeedMoney 50 with AddMoney 0 selects 0 and shows 50. If both were positive,
                    // the Add check runs second and wins. If both are 0, the radio and text box
                    // keep their markup defaults.
                    if (groupUpgradeInfo.AutoUpgradeNeedMoney > 0)
                    {
                        RadlUpgradeMoney.Text = "0";
                        TxtUpgradeNeedMoney.Text = groupUpgradeInfo.AutoUpgradeNeedMoney.ToString();
                    }
                    if (groupUpgradeInfo.AutoUpgradeAddMoney > 0)
                    {
                        RadlUpgradeMoney.Text = "1";
                        TxtUpgradeNeedMoney.Text = groupUpgradeInfo.AutoUpgradeAddMoney.ToString();
                    }

                    // Same Need/Add pairing, for points.
                    if (groupUpgradeInfo.AutoUpgradeNeedPoint > 0)
                    {
                        RadlUpgradePoint.Text = "0";
                        TxtUpgradeNeedPoint.Text = groupUpgradeInfo.AutoUpgradeNeedPoint.ToString();
                    }
                    if (groupUpgradeInfo.AutoUpgradeAddPoint > 0)
                    {
                        RadlUpgradePoint.Text = "1";
                        TxtUpgradeNeedPoint.Text = groupUpgradeInfo.AutoUpgradeAddPoint.ToString();
                    }

                    // Same pairing for the valid-date criterion.
                    if (groupUpgradeInfo.AutoUpgradeNeedValidDate > 0)
                    {
                        RadlUpgradeValidDate.Text = "0";
                        TxtUpgradeNeedValidDate.Text = groupUpgradeInfo.AutoUpgradeNeedValidDate.ToString();
                    }
                    if (groupUpgradeInfo.AutoUpgradeAddValidDate > 0)
                    {
                        RadlUpgradeValidDate.Text = "1";
                        TxtUpgradeNeedValidDate.Text = groupUpgradeInfo.AutoUpgradeAddValidDate.ToString();
                    }
                    // Same pairing for experience.
                    if (groupUpgradeInfo.AutoUpgradeNeedUserExp > 0)
                    {
                        RadlUpgradeUserExp.Text = "0";
                        TxtUpgradeNeedUserExp.Text = groupUpgradeInfo.AutoUpgradeNeedUserExp.ToString();
                    }
                    if (groupUpgradeInfo.AutoUpgradeAddUserExp > 0)
                    {
                        RadlUpgradeUserExp.Text = "1";
                        TxtUpgradeNeedUserExp.Text = groupUpgradeInfo.AutoUpgradeAddUserExp.ToString();
                    }
                }
            }
        }
        #endregion

        #region DropUpgradeToUserGroup_SelectedIndexChanged

        /// <summary>
        /// Rewrites the nine target-name labels for the group just chosen, so the explanatory text
        /// follows the selection.
        /// </summary>
        protected void DropUpgradeToUserGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserGroupsInfo userGroupsInfo =
                UserGroups.GetUserGroupById(DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue));
            InitLabelText(userGroupsInfo);
        }
        #endregion

        #region UserGroupList

        /// <summary>
        /// 会员组列表
        /// </summary>
        protected void UserGroupList(int groupId)
        {
            IList<UserGroupsInfo> userGroupInfoList = UserGroups.GetUserGroupList(0, 0);
            // Removes the group with id -2, which the permissions page treats as anonymous, so it
            // cannot be chosen as a target. Remove is followed at once by break because
            // enumerating a list after changing it throws. Only the first match is removed.
            foreach (UserGroupsInfo tmpinfo in userGroupInfoList)
            {
                if (tmpinfo.GroupId == -2)
                {
                    userGroupInfoList.Remove(tmpinfo);
                    break;
                }
            }
            // Removes the group being edited the same way, so a group cannot name itself as its
            // upgrade target.
            foreach (UserGroupsInfo tmpinfo in userGroupInfoList)
            {
                if (tmpinfo.GroupId == groupId)
                {
                    userGroupInfoList.Remove(tmpinfo);
                    break;
                }
            }
            DropUpgradeToUserGroup.DataSource = userGroupInfoList;
            DropUpgradeToUserGroup.DataTextField = "GroupName";
            DropUpgradeToUserGroup.DataValueField = "GroupId";
            DropUpgradeToUserGroup.DataBind();
            // After binding, a drop-down list reports its first item as selected, so the labels
            // start with the first remaining group. Page_Load may change both afterwards.
            UserGroupsInfo userGroupsInfo =
                UserGroups.GetUserGroupById(DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue));
            InitLabelText(userGroupsInfo);
        }
        #endregion

        #region InitLabelText
        /// <summary>
        /// Writes the group name, wrapped in a blue span, into all nine target labels. When the
        /// lookup returns a group marked IsNull, such as for an id not stored, nothing is written
        /// and the labels keep their previous text.
        /// </summary>
        private void InitLabelText(UserGroupsInfo groupInfo)
        {
            if (!groupInfo.IsNull)
            {
                LblUpgradeToUserGroup1.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup2.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup3.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup4.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup5.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup6.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup7.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup8.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
                LblUpgradeToUserGroup9.Text = "<span style=\"color:blue\">" + groupInfo.GroupName + "</span>";
            }
        }
        #endregion

        #region ButtonSubmit_Click(修改)

        /// <summary>
        /// Builds a fresh setting from the form instead of editing the stored one, so every field
        /// is rewritten on each save.
        /// </summary>
        protected void ButtonSubmit_Click(object sender, EventArgs e)
        {
            var groupUpgradeInfo = new UserGroupUpgradeSettingInfo();
            groupUpgradeInfo.UpgradeToUserGroup = DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue);
            // Any value other than 1, including no selection, stores false.
            if (RadlAutoUpgrade.SelectedValue == "1")
            {
                groupUpgradeInfo.IsAutoUpgrade = true;
            }
            else
            {
                groupUpgradeInfo.IsAutoUpgrade = false;
            }
            groupUpgradeInfo.Money = DataConverter.CLng(TxtMoney.Text);
            groupUpgradeInfo.ConsumeMoney = DataConverter.CLng(TxtConsumeMoney.Text);
            groupUpgradeInfo.Point = DataConverter.CLng(TxtPoint.Text);
            groupUpgradeInfo.ConsumePoint = DataConverter.CLng(TxtConsumePoint.Text);
            groupUpgradeInfo.UserExp = DataConverter.CLng(TxtUserExp.Text);

            // For each criterion the radio decides which side of the Need/Add pair receives the
            // text box value, and the other side is set to 0. This leaves at most one nonzero side
            // per pair, which is the shape Page_Load reads back. Example: radio 1 with text 200
            // stores Need 0 and Add 200.
            if (RadlUpgradeMoney.SelectedValue == "0")
            {
                groupUpgradeInfo.AutoUpgradeNeedMoney = DataConverter.CLng(TxtUpgradeNeedMoney.Text);
                groupUpgradeInfo.AutoUpgradeAddMoney = 0;
            }
            else
            {
                groupUpgradeInfo.AutoUpgradeNeedMoney = 0;
                groupUpgradeInfo.AutoUpgradeAddMoney = DataConverter.CLng(TxtUpgradeNeedMoney.Text);
            }
            if (RadlUpgradePoint.SelectedValue == "0")
            {
                groupUpgradeInfo.AutoUpgradeNeedPoint = DataConverter.CLng(TxtUpgradeNeedPoint.Text);
                groupUpgradeInfo.AutoUpgradeAddPoint = 0;
            }
            else
            {
                groupUpgradeInfo.AutoUpgradeNeedPoint = 0;
                groupUpgradeInfo.AutoUpgradeAddPoint = DataConverter.CLng(TxtUpgradeNeedPoint.Text);
            }
            if (RadlUpgradeValidDate.SelectedValue == "0")
            {
                groupUpgradeInfo.AutoUpgradeNeedValidDate = DataConverter.CLng(TxtUpgradeNeedValidDate.Text);
                groupUpgradeInfo.AutoUpgradeAddValidDate = 0;
            }
            else
            {
                groupUpgradeInfo.AutoUpgradeNeedValidDate = 0;
                groupUpgradeInfo.AutoUpgradeAddValidDate = DataConverter.CLng(TxtUpgradeNeedValidDate.Text);
            }
            if (RadlUpgradeUserExp.SelectedValue == "0")
            {
                groupUpgradeInfo.AutoUpgradeNeedUserExp = DataConverter.CLng(TxtUpgradeNeedUserExp.Text);
                groupUpgradeInfo.AutoUpgradeAddUserExp = 0;
            }
            else
            {
                groupUpgradeInfo.AutoUpgradeNeedUserExp = 0;
                groupUpgradeInfo.AutoUpgradeAddUserExp = DataConverter.CLng(TxtUpgradeNeedUserExp.Text);
            }
            // The group id is read from the query string again, since the page holds no field for
            // it across postbacks.
            int groupId = RequestInt32("GroupId");
            UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(groupId);
            var serialize = new Serialize<UserGroupUpgradeSettingInfo>();
            userGroupsInfo.UserGroupUpgradeSetting = serialize.SerializeField(groupUpgradeInfo);
            DataActionState result = DataActionState.Failed;
            result = UserGroups.Update(userGroupsInfo);
            // On success, a message links back to UserGroupManage.aspx. Any other state reports an
            // error with an empty link.
            if (result == DataActionState.Success)
            {
                WriteSuccessMsg("<li>会员组中会员自动升级参数设置保存成功！</li>", "UserGroupManage.aspx");
            }
            else
            {
                WriteErrMsg("<li>会员组中会员自动升级参数设置保存失败！</li>", "");
            }
        }
        #endregion

        #region ButtonCancel_Click

        /// <summary>
        /// Returns to the group list without saving.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("UserGroupManage.aspx", true);
        }
        #endregion

        #endregion
    }
}

/*
 * Lets an administrator configure how members of one user group are upgraded to another group. On
 * the first request it binds the target-group drop-down and shows the group's details. When an
 * upgrade setting is saved, it also deserializes that setting into the controls. Changing the
 * drop-down refreshes the nine target-name labels through InitLabelText. Submit builds a new
 * UserGroupUpgradeSettingInfo from the controls, serializes it into UserGroupUpgradeSetting and
 * updates the group. For money, points, valid date and experience, a radio list sends one textbox
 * value to either a Need or an Add field, and the other is stored as 0.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserGroupUpgradeSetting : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           RolePermissions.BusinessAccessCheck(OperateCode.Con_UserGroup_Edit);

            if (!IsPostBack)
            {
              // The group ID is read from the query string here and again in ButtonSubmit_Click,
              // since no field keeps it between requests.
              var GroupId = RequestInt32("GroupId");
              UserGroupList(GroupId);

              var userGroupInfo = UserGroups.GetUserGroupById(GroupId);
              // The validator messages include the point name configured in SiteConfig.
              RangePoint.ErrorMessage = "设置的总" + Framework.Components.SiteConfig.UserConfig.PointName + "须在1至9999之间";
              RangCusumePoint.ErrorMessage = "设置的累记消费" + Framework.Components.SiteConfig.UserConfig.PointName + "须在1至9999之间";

                LblGroupName.Text = userGroupInfo.GroupName;
                LblDescription.Text = userGroupInfo.Description;
                LblGropType.Text = EnumToHtml<GroupType>(userGroupInfo.GroupType);

                //判断是否设置过会员升级参数
                var serialize = new Serialize<UserGroupUpgradeSettingInfo>();
                var groupSetting = new UserGroupUpgradeSettingInfo();

                // With no saved setting, the controls keep their markup defaults and the labels
                // show the drop-down's first group, as set by UserGroupList.
                if (!String.IsNullOrEmpty(userGroupInfo.UserGroupUpgradeSetting))
                {
                    groupSetting = serialize.DeserializeField(userGroupInfo.UserGroupUpgradeSetting);
                    // The drop-down is already bound by UserGroupList. A saved target that is not
                    // one of its items, such as a group deleted since, leaves the first group
                    // selected.
                    if (DropUpgradeToUserGroup.Items.FindByValue(groupSetting.UpgradeToUserGroup.ToString()) != null)
                        DropUpgradeToUserGroup.SelectedValue = groupSetting.UpgradeToUserGroup.ToString();

                    // The labels follow the saved target even when it is missing from the
                    // drop-down. InitLabelText leaves them as they are if the looked-up group
                    // reports IsNull.
                    var upGradeGroup =
                      UserGroups.GetUserGroupById(groupSetting.UpgradeToUserGroup);
                    InitLabelText(upGradeGroup);

                    // Setting a list control's Text selects the item with that value; submit reads
                    // "1" back as true.
                    if (groupSetting.IsAutoUpgrade)
                        RadlAutoUpgrade.Text = "1";
                    else
                        RadlAutoUpgrade.Text = "0";
                    TxtMoney.Text = groupSetting.Money.ToString();
                    TxtConsumeMoney.Text = groupSetting.ConsumeMoney.ToString();
                    TxtPoint.Text = groupSetting.Point.ToString();
                    TxtConsumePoint.Text = groupSetting.ConsumePoint.ToString();
                    TxtUserExp.Text = groupSetting.UserExp.ToString();

                    // Submit stores at most one of each Need/Add pair as nonzero, so normally only
                    // one branch runs: NeedMoney 0 and AddMoney 50 select "1" and show 50. If both
                    // were positive, the Add branch, checked second, wins. If both are 0, the
                    // radio list and textbox keep their defaults.
                    if (groupSetting.AutoUpgradeNeedMoney > 0)
                    {
                        RadlUpgradeMoney.Text = "0";
                        TxtUpgradeNeedMoney.Text = groupSetting.AutoUpgradeNeedMoney.ToString();
                    }
                    if (groupSetting.AutoUpgradeAddMoney > 0)
                    {
                        RadlUpgradeMoney.Text = "1";
                        TxtUpgradeNeedMoney.Text = groupSetting.AutoUpgradeAddMoney.ToString();
                    }

                    // The point, valid-date and experience pairs follow the same rule as money.
                    if (groupSetting.AutoUpgradeNeedPoint > 0)
                    {
                        RadlUpgradePoint.Text = "0";
                        TxtUpgradeNeedPoint.Text = groupSetting.AutoUpgradeNeedPoint.ToString();
                    }
                    if (groupSetting.AutoUpgradeAddPoint > 0)
                    {
                        RadlUpgradePoint.Text = "1";
                        TxtUpgradeNeedPoint.Text = groupSetting.AutoUpgradeAddPoint.ToString();
                    }

                    if (groupSetting.AutoUpgradeNeedValidDate > 0)
                    {
                        RadlUpgradeValidDate.Text = "0";
                        TxtUpgradeNeedValidDate.Text = groupSetting.AutoUpgradeNeedValidDate.ToString();
                    }
                    if (groupSetting.AutoUpgradeAddValidDate > 0)
                    {
                        RadlUpgradeValidDate.Text = "1";
                        TxtUpgradeNeedValidDate.Text = groupSetting.AutoUpgradeAddValidDate.ToString();
                    }

                    if (groupSetting.AutoUpgradeNeedUserExp > 0)
                    {
                        RadlUpgradeUserExp.Text = "0";
                        TxtUpgradeNeedUserExp.Text = groupSetting.AutoUpgradeNeedUserExp.ToString();
                    }
                    if (groupSetting.AutoUpgradeAddUserExp > 0)
                    {
                        RadlUpgradeUserExp.Text = "1";
                        TxtUpgradeNeedUserExp.Text = groupSetting.AutoUpgradeAddUserExp.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the newly chosen target's name in all nine labels; the other inputs are left
        /// untouched.
        /// </summary>
        protected void DropUpgradeToUserGroup_SelectedIndexChanged(object sender, EventArgs e) 
        {
              var upGradeGroup =
                        UserGroups.GetUserGroupById(DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue));
                    InitLabelText(upGradeGroup);
        }

        /// <summary>
        /// Removes the group with ID -2 and the page's own group, so a group cannot be chosen as
        /// its own upgrade target. Each loop breaks right after Remove because changing a List
        /// during foreach would throw on the next iteration.
        /// </summary>
        protected void UserGroupList(int groupId)
        {
            System.Collections.Generic.IList<Model.UserManage.UserGroupsInfo> list = UserGroups.GetUserGroupList(0, 0);
            //反注册用户组不能设置权限
            foreach (var groupsInfo in list)
            {
                if (groupsInfo.GroupId == -2)
                {
                    list.Remove(groupsInfo);
                    break;
                }
            }
            foreach (var groupsInfo in list)
            {
                if (groupsInfo.GroupId == groupId)
                {
                    list.Remove(groupsInfo);
                    break;
                }
            }
            DropUpgradeToUserGroup.DataSource = list;
            DropUpgradeToUserGroup.DataTextField = "GroupName";
            DropUpgradeToUserGroup.DataValueField = "GroupId";
            DropUpgradeToUserGroup.DataBind();
            {
                // After DataBind the first item is selected, so the labels start with the first
                // remaining group's name.
                var upGradeGroup = 
                    UserGroups.GetUserGroupById(DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue));

                InitLabelText(upGradeGroup);
            }
        }

        /// <summary>
        /// Writes the same group name, wrapped in a blue span, to all nine labels. A group
        /// reporting IsNull leaves every label unchanged.
        /// </summary>
        private void InitLabelText(Model.UserManage.UserGroupsInfo groupInfo)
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

        /// <summary>
        /// Builds the setting from scratch, so any property of UserGroupUpgradeSettingInfo not
        /// assigned here is saved with its fresh-object value, replacing what was stored.
        /// </summary>
        protected void ButtonSubmit_Click(object sender, EventArgs e)
        {
            var serialize = new Serialize<UserGroupUpgradeSettingInfo>();

            var upgradeSetting = new UserGroupUpgradeSettingInfo();

            upgradeSetting.UpgradeToUserGroup = DataConverter.CLng(DropUpgradeToUserGroup.SelectedValue);

            // Any value other than "1", including no selection, turns auto-upgrade off.
            if (RadlAutoUpgrade.SelectedValue == "1")
                upgradeSetting.IsAutoUpgrade = true;
            else
                upgradeSetting.IsAutoUpgrade = false;

            upgradeSetting.Money = DataConverter.CLng(TxtMoney.Text);
            upgradeSetting.ConsumeMoney = DataConverter.CLng(TxtConsumeMoney.Text);
            upgradeSetting.Point = DataConverter.CLng(TxtPoint.Text);
            upgradeSetting.ConsumePoint = DataConverter.CLng(TxtConsumePoint.Text);
            upgradeSetting.UserExp = DataConverter.CLng(TxtUserExp.Text);
            // "0" puts the textbox value in the Need field and anything else puts it in the Add
            // field, zeroing the other. For example, "1" with 200 saves AddMoney 200 and NeedMoney
            // 0, which Page_Load later shows as "1" and 200.
            if (RadlUpgradeMoney.SelectedValue == "0")
            {
                upgradeSetting.AutoUpgradeNeedMoney = DataConverter.CLng(TxtUpgradeNeedMoney.Text);
                upgradeSetting.AutoUpgradeAddMoney = 0;
            }
            else
            {
                upgradeSetting.AutoUpgradeNeedMoney = 0;
                upgradeSetting.AutoUpgradeAddMoney = DataConverter.CLng(TxtUpgradeNeedMoney.Text);
            }
            // Points, valid date and experience use the same choice as money.
            if (RadlUpgradePoint.SelectedValue == "0")
            {
                upgradeSetting.AutoUpgradeNeedPoint = DataConverter.CLng(TxtUpgradeNeedPoint.Text);
                upgradeSetting.AutoUpgradeAddPoint = 0;
            }
            else
            {
                upgradeSetting.AutoUpgradeNeedPoint = 0;
                upgradeSetting.AutoUpgradeAddPoint = DataConverter.CLng(TxtUpgradeNeedPoint.Text);
            }
            if (RadlUpgradeValidDate.SelectedValue == "0")
            {
                upgradeSetting.AutoUpgradeNeedValidDate = DataConverter.CLng(TxtUpgradeNeedValidDate.Text);
                upgradeSetting.AutoUpgradeAddValidDate = 0;
            }
            else
            {
                upgradeSetting.AutoUpgradeNeedValidDate = 0;
                upgradeSetting.AutoUpgradeAddValidDate = DataConverter.CLng(TxtUpgradeNeedValidDate.Text);
            }
            if (RadlUpgradeUserExp.SelectedValue == "0")
            {
                upgradeSetting.AutoUpgradeNeedUserExp = DataConverter.CLng(TxtUpgradeNeedUserExp.Text);
                upgradeSetting.AutoUpgradeAddUserExp = 0;
            }
            else
            {
                upgradeSetting.AutoUpgradeNeedUserExp = 0;
                upgradeSetting.AutoUpgradeAddUserExp = DataConverter.CLng(TxtUpgradeNeedUserExp.Text);
            }
            // The group to update comes from the query string, not from the drop-down, which holds
            // the target.
            int groupId = RequestInt32("GroupId");
            var userGroupInfo = UserGroups.GetUserGroupById(groupId);
            userGroupInfo.UserGroupUpgradeSetting = serialize.SerializeField(upgradeSetting);
            var result = DataActionState.Failed;

            result = UserGroups.Update(userGroupInfo);

            // On failure WriteErrMsg gets an empty string where the success message passes
            // UserGroupManage.aspx.
            if (result == DataActionState.Success)
            {
                WriteSuccessMsg("<li>会员组中会员自动升级参数设置保存成功！</li>", "UserGroupManage.aspx");
            }
            else
            {
                WriteErrMsg("<li>会员组中会员自动升级参数设置保存失败！</li>", "");
            }

        }

        /// <summary>
        /// Returns to UserGroupManage.aspx without saving anything.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("UserGroupManage.aspx", true);
        }
    }
}

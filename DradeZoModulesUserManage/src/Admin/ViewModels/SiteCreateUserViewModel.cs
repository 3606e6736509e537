/*
 * Form model for creating a member within a site. It collects the account name, profile and
 * contact fields, and a password entered twice. Uniqueness of the name, nickname, email and phone
 * is checked remotely, and the creation time is filled automatically.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    public class SiteCreateUserViewModel
    {
        [Id]
        public int Id { get; set; }

        [Required]
        [RemoteExists]
        [UserName("会员名")]
        public string UserName { get; set; }

        /// <summary>
        /// The remote nickname check sends no Id, because a new member has none to exclude.
        /// </summary>
        [Required]
        [Text("昵称")]
        [RemoteExists("CheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！")]
        public string NickName { get; set; }

        [Text("编号")]
        public string BusinessId { get; set; }

        [IntegerSelect("会员类型", ShowForEdit = true, ShowForDisplay = true)]
        public int? UserTypeId { get; set; }

        [TreeSelect("所属部门")]
        public int? DepartmentId { get; set; }

        [Text("职位")]
        public string Position { get; set; }

        [Text("办公室内线")]
        public string OfficeIntranet { get; set; }

        [Text("办公室外线")]
        public string OfficeOutline { get; set; }

        /// <summary>
        /// Must be at least 8 characters.
        /// </summary>
        [Required]
        [Password("登录密码", MinLength = 8)]
        public string Password { get; set; }

        /// <summary>
        /// Must equal Password exactly, or the form shows the mismatch message.
        /// </summary>
        [Required]
        [Compare("Password", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认密码", MinLength = 8)]
        public string ConfirmPassword { get; set; }

        [RemoteExists]
        [Email("电子邮件")]
        public string Email { get; set; }

        [Required]
        [RemoteExists]
        [Telephone("联系电话")]
        public string PhoneNumber { get; set; }

        [IdCard("身份证号")]
        public string IdentityNumber { get; set; }

        /// <summary>
        /// When the lunar calendar is chosen, Birthday holds the Gregorian date matching the lunar
        /// birth date.
        /// </summary>
        [ToolTip("生日祝福日历选择为农历时，出生日期需填写农历出生日期对应的公历日期。")]
        [Enum("生日祝福日历")]
        public BirthdayType BirthdayType { get; set; }

        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// Not shown in the edit form.
        /// </summary>
        [BirthDay("农历生日", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01", ShowForEdit = false)]
        public DateTime? LunarBirthday { get; set; }

        [GridColumn("会员状态")]
        [GridFilter]
        [Enum("会员状态")]
        public UserStatus Status { get; set; }

        /// <summary>
        /// Set to the current time and not editable afterwards.
        /// </summary>
        [Unmodifiable]
        [CurrentDateTime("创建时间")]
        public DateTime? CreateTime { get; set; }

        [UploadImage("会员头像", "CreateUserViewModelHead", true)]
        public string Avatar { get; set; }

        /// <summary>
        /// Group membership: a grid column built from each group's UserGroupName and Id, and a
        /// two-pane list selector linked to the UserGroup controller. It skips validation and is
        /// hidden in the edit form.
        /// </summary>
        [IgnoreValidation]
        [GridColumn("会员组", ComplexModelInclude = "UserGroupName,Id", Sortable = false)]
        [IntegerMultipleSelect("成员列表", MultipleSelectUIType.List, LinkController = "UserGroup", SelectableHeader = "可选会员组", SelectionHeader = "已选择会员组", GroupName = "user", ShowForEdit = false)]
        public virtual ICollection<UserGroup> UserGroups { get; set; }
    }
}

/*
 * Form model for editing a member within a site. It keeps the create form's profile, contact and
 * group fields but has no password fields. The member name is a plain text field. The hidden
 * password hash is carried as described on that property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    public class SiteModifyUserViewModel
    {
        [Id]
        public int Id { get; set; }

        /// <summary>
        /// Still required and checked for uniqueness remotely, but rendered as plain text rather
        /// than with the member-name attribute.
        /// </summary>
        [Required]
        [RemoteExists]
        [Text("会员名")]
        public string UserName { get; set; }

        /// <summary>
        /// The remote nickname check also sends Id, so the server can tell which member is being
        /// edited.
        /// </summary>
        [Required]
        [Text("昵称")]
        [RemoteExists("CheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！", OtherProperty = "Id")]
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
        /// With the lunar calendar chosen, Birthday still holds the Gregorian equivalent of the
        /// lunar birth date.
        /// </summary>
        [ToolTip("生日祝福日历选择为农历时，出生日期需填写农历出生日期对应的公历日期。")]
        [Enum("生日祝福日历")]
        public BirthdayType BirthdayType { get; set; }

        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// Not shown in the edit form.
        /// </summary>
        [BirthDay("农历生日", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01",ShowForEdit = false)]
        public DateTime? LunarBirthday { get; set; }

        /// <summary>
        /// Shown as a grid column and available as a grid filter.
        /// </summary>
        [GridColumn("会员状态")]
        [GridFilter]
        [Enum("会员状态")]
        public UserStatus Status { get; set; }

        [UploadImage("会员头像", "CreateUserViewModelHead", true)]
        public string Avatar { get; set; }

        /// <summary>
        /// The edit pages neither fill it from the stored user nor copy it back, so the password
        /// stays as it was.
        /// </summary>
        [Text("密码哈希码", Hidden = true)]
        public string PasswordHash { get; set; }

        /// <summary>
        /// Groups are picked in a two-pane list linked to the UserGroup controller. It skips
        /// validation and is hidden in the edit form.
        /// </summary>
        [IgnoreValidation]
        [IntegerMultipleSelect("会员组列表", MultipleSelectUIType.List, LinkController = "UserGroup", SelectableHeader = "可选会员组", SelectionHeader = "已选择会员组", GroupName = "user", ShowForEdit = false)]
        public virtual ICollection<UserGroup> UserGroups { get; set; }
    }
}

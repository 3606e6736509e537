/*
 * Form model for editing an existing member. Its attributes drive how each field is labelled,
 * rendered, listed in grids and validated. Several fields are checked remotely for duplicates, and
 * some are kept out of the edit form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    public class ModifyUserViewModel
    {
        [Id]
        public int Id { get; set; }

        [Required]
        [RemoteExists]
        [UserName("会员名")]
        public string UserName { get; set; }

        /// <summary>
        /// The remote nickname check also sends Id, so the server can tell which member is being
        /// edited.
        /// </summary>
        [Required]
        [Text("昵称")]
        [RemoteExists("CheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！", OtherProperty = "Id")]
        public string NickName { get; set; }

        [Required]
        [RemoteExists]
        [Telephone("联系电话")]
        public string PhoneNumber { get; set; }

        [Text("编号")]
        public string BusinessId { get; set; }

        [IntegerSelect("会员类型", ShowForDisplay = true, ShowForEdit = true)]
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

        [IdCard("身份证号")]
        public string IdentityNumber { get; set; }

        /// <summary>
        /// When the lunar calendar is chosen, Birthday must still hold a Gregorian date: the one
        /// that matches the lunar birth date.
        /// </summary>
        [ToolTip("生日祝福日历选择为农历时，出生日期需填写农历出生日期对应的公历日期。")]
        [Enum("生日祝福日历")]
        public BirthdayType BirthdayType { get; set; }

        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// Not shown in the edit form, so it is not entered directly here.
        /// </summary>
        [BirthDay("农历生日", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01", ShowForEdit = false)]
        public DateTime? LunarBirthday { get; set; }

        /// <summary>
        /// Hidden both when displaying and when editing.
        /// </summary>
        [IntegerSelect("所属会员组", ShowForEdit = false, ShowForDisplay = false)]
        public int GroupId { get; set; }

        /// <summary>
        /// Also used as a grid column and a grid filter.
        /// </summary>
        [GridColumn("会员状态")]
        [GridFilter]
        [Enum("用户状态")]
        public UserStatus Status { get; set; }

        [UploadImage("会员头像", "CreateUserViewModelHead", true)]
        public string Avatar { get; set; }

        /// <summary>
        /// The edit pages neither fill it from the stored user nor copy it back, so the stored
        /// password hash never reaches the form and stays as it was.
        /// </summary>
        [Text("密码哈希码", Hidden = true)]
        public string PasswordHash { get; set; }

        /// <summary>
        /// Shown in the grid from each site's SiteId and SiteName, and bound through SiteId. It
        /// skips validation and is hidden in the edit form.
        /// </summary>
        [GridColumn("站点", ComplexModelInclude = "SiteId,SiteName", Sortable = false)]
        [IgnoreValidation]
        [IntegerMultipleSelect("站点", MultipleSelectUIType.CheckBox, ShowForEdit = false, BindPropertyName = "SiteId")]
        public List<Site> Sites { get; set; }
    }
}

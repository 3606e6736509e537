/*
 * Declares the form models for account pages and the admin user-list model. The form pages cover
 * email confirmation, external-login completion, forgot password, registration, password reset and
 * bulk user-group assignment. Validation is declared only through attributes: DataAnnotations
 * Required and Compare, plus framework attributes for formats, captcha, remote uniqueness checks
 * and SMS/email code buttons that call named Account actions. In UserManageViewModel, the Grid*
 * attributes choose which fields are searchable, filterable or shown as columns.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DradeZo.Modules.UserManage.ViewModels
{
    /// <summary>
    /// None of these properties has a validation attribute. When a value isn't posted, Id binds as
    /// 0 and the strings as null.
    /// </summary>
    public class EmailConfirmViewModel
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
    }
    /// <summary>
    /// 生成的外部登录用户
    /// </summary>
    public class ExternalLoginConfirmationViewModel
    {
        /// <summary>
        /// UserName is Required but PassWord isn't, so a blank password still passes validation.
        /// </summary>
        [Required]
        [Display(Name = "会员名")]
        public string UserName { get; set; }

        [Display(Name = "密码")]
        public string PassWord { get; set; }
    }

    /// <summary>
    /// 忘记密码视图模型
    /// </summary>
    public class ForgotPasswordViewModel
    {
        /// <summary>
        /// Email must be present and well-formed. ValidateCode has no Required attribute of its
        /// own.
        /// </summary>
        [Email("电子邮件")]
        [Required]
        public string Email { get; set; }

        [Captcha("验证码")]
        public string ValidateCode { get; set; }       
    }

    /// <summary>
    /// 注册视图模型
    /// </summary>
    public class RegisterViewModel
    {
        /// <summary>
        /// 会员名
        /// </summary>
        [UserName("会员名")]
        [Required]
        public string UserName { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        [Required]
        [RemoteExists("AjaxCheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！")]
        [Text("会员昵称")]
        public virtual string NickName { get; set; }
        /// <summary>
        /// This RemoteExists names no action, unlike NickName and PhoneNumber, which name theirs. A
        /// taken address fails with the message given.
        /// </summary>
        [Required]
        [RemoteExists(ErrorMessage = "您输入的电子邮件已经注册了，请换一个其他电子邮件试试吧。")]
        [Email("电子邮件")]
        public string Email { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        [Required]
        [Password("登录密码", MinLength = 8)]
        public string Password { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>
        [Required]
        [Compare("Password", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认密码", MinLength = 8)]
        public string ConfirmPassword { get; set; }

        #region 生日
        /// <summary>
        /// BirthdayType is a non-nullable enum, so it defaults to the enum's zero value when not
        /// posted. Both dates are nullable and are only checked for format, for example 1990-01-01.
        /// </summary>
        [Enum("生日祝福日历", SelectUIType.Select)]
        public BirthdayType BirthdayType { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 阴历出生日期
        /// </summary>
        [BirthDay("阴历生日", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? LunarBirthday { get; set; }
        #endregion

        /// <summary>
        /// 联系电话
        /// </summary>
        [Required]
        [Telephone("联系电话")]
        [RemoteExists("AjaxCheckPhoneNumber", ErrorMessage = "您输入的手机号码已经注册了，请换一个其他手机号码试试吧。")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// BasisElement ties this button to the PhoneNumber input, and GetCodeFunction names the
        /// Account action it calls. The code field itself carries no Required.
        /// </summary>
        [PhoneMessageValidate("短信验证", Controller = "Account", GetCodeFunction = "AjaxGetPhoneMessageValidateCode", ButtonText = "获取验证码", BasisElement = "PhoneNumber")]
        public string PhoneMessageValidateCode { get; set; }

        /// <summary>
        /// This is the email counterpart: it calls AjaxGetRegisterEmailMessageValidateCode and is
        /// tied to the Email input. It has no Required either.
        /// </summary>
        [EmailMessageValidate("邮箱验证", Controller = "Account", GetCodeFunction = "AjaxGetRegisterEmailMessageValidateCode", ButtonText = "获取验证码", BasisElement = "Email")]
        public string EmailMessageValidateCode { get; set; }
    }

    /// <summary>
    /// 重置密码
    /// </summary>
    public class ResetPasswordViewModel
    {
        /// <summary>
        /// Id and Key carry no validation and are posted together with the new password.
        /// </summary>
        public int Id { get; set; }
        public string Key { get; set; }

        /// <summary>
        /// Each password needs at least 8 characters. Compare makes "abcd1234" against "abcd1235"
        /// fail with the mismatch message.
        /// </summary>
        [Required]
        [Password("新密码", MinLength = 8)]
        public string Password { get; set; }

        [Required]
        [Compare("Password", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认密码", MinLength = 8)]
        public string ConfirmPassword { get; set; }
    }

    /// <summary>
    /// 会员用户组批量设置模板类
    /// </summary>
    public class UserGroupRelationViewModel
    {
        /// <summary>
        /// Required on a collection only rejects null, so an empty list passes validation. This
        /// applies to both lists.
        /// </summary>
        [Required]
        public ICollection<int> UserIds { get; set; }

        /// <summary>
        /// 会员组编号集合
        /// </summary>
        [Required]
        public ICollection<int> UserGroupIds { get; set; }
    }

    /// <summary>
    /// 用户会员中心管理模型
    /// </summary>
    public class UserManageViewModel
    {
        /// <summary>
        /// Id is marked as the key and is also a grid search field.
        /// </summary>
        [Id]
        [GridSearch]
        public int Id { get; set; }

        /// <summary>
        /// 会员名
        /// </summary>
        [UserName("会员名")]
        [Required]
        [Unmodifiable]
        [RemoteExists]
        [GridSearch]
        [GridColumn(CustomFormatter="lockUserFormatter")]
        public string UserName { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        [GridColumn(Link = "Details")]
        public string NickName { get; set; }
        /// <summary>
        /// UserTypeId is the editable select. The UserType navigation below is hidden on edit and
        /// display forms and appears only as a non-sortable grid column.
        /// </summary>
        [DynamicMetadata]
        [IntegerSelect("会员类型", ShowForEdit = true, ShowForDisplay = true)]
        [GridFilter]
        public int? UserTypeId { get; set; }

        [DynamicMetadata]
        [SimpleText("会员类型", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Sortable = false)]
        public virtual UserType UserType { get; set; }


        /// <summary>
        /// ComplexModelInclude passes the SiteId and Id sub-fields to the client formatter
        /// UserSiteFormatter. Sorting is turned off for this collection column.
        /// </summary>
        [DynamicMetadata]
        [GridColumn("所属站点", ComplexModelInclude = "SiteId,Id", CustomFormatter = "UserSiteFormatter", Sortable = false)]
        public virtual ICollection<UserSiteRelation> UserSiteRelations { get; set; }

        /// <summary>
        /// UserGroupId only drives the group filter. As a non-nullable int, it defaults to 0 when
        /// unset.
        /// </summary>
        [GridFilter(Label = "会员组")]
        public int UserGroupId { get; set; }

        /// <summary>
        /// This follows the same pattern as the site column: UserGroupName and Id go to
        /// UserGroupFormatter, and sorting is off.
        /// </summary>
        [DynamicMetadata]
        [GridColumn("会员组", ComplexModelInclude = "UserGroupName,Id", CustomFormatter = "UserGroupFormatter", Sortable = false)]
        public virtual ICollection<UserGroup> UserGroups { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [Text("编号")]
        public string BusinessId { get; set; }

        /// <summary>
        /// 职务
        /// </summary>
        [MultilineText("职务", MaxLength = 1000)]
        public string Position { get; set; }

        /// <summary>
        /// 办公室内线
        /// </summary>
        [Text("办公室内线")]
        public string OfficeIntranet { get; set; }

        /// <summary>
        /// 办公室外线
        /// </summary>
        [Text("办公室外线")]
        public string OfficeOutline { get; set; }

        /// <summary>
        /// 登陆次数
        /// </summary>
        [Integer("登录次数", ShowForEdit = false)]
        [GridColumn("登录次数")]
        [GridFilter]
        public int LoginTimes { get; set; }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        [CurrentDateTime("最后登录时间", ShowForEdit = false)]
        [Unmodifiable]
        [GridColumn("最后登录时间")]
        [GridFilter]
        public DateTime? LastLoginTime { get; set; }
        /// <summary>
        /// 最后登录IP地址
        /// </summary>
        [Unmodifiable]
        [ClientIPAddress("最后登录IP地址", ShowForEdit = false)]
        [GridColumn("最后登录IP地址")]
        public string LastLoginIPAddress { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>
        [CurrentDateTime("创建时间")]
        [Unmodifiable]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// Status is a hidden grid column but can still be filtered on.
        /// </summary>
        [Enum("会员状态", SelectUIType.Select)]
        [GridColumn("会员状态", Hidden = true)]
        [GridFilter]
        public UserStatus Status { get; set; }

        /// <summary>
        /// DepartmentId is nullable, so a user with no department holds null. It is chosen through
        /// a tree select and is also a grid filter.
        /// </summary>
        [GridFilter]
        [TreeSelect("所属部门")]
        public int? DepartmentId { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;



namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    /// <summary>
    /// 创建用户视图类
    /// </summary>
    public class CreateUserViewModel
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        [Id]
        public int Id { get; set; }


        /// <summary>
        /// 用户名
        /// </summary>
        [Required]
        [RemoteExists]
        [UserName("会员名")]
        public string UserName { get; set; }


        /// <summary>
        /// 昵称
        /// </summary>
        [Required]
        [Text("昵称")]
        [RemoteExists("CheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！")]
        public string NickName { get; set; }


        /// <summary>
        /// 密码
        /// </summary>
        [Required]
        [DradeZo.Foundation.Annotations.Password("登录密码", MinLength = 8)]
        public string Password { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>
        [Required]
        [Compare("Password", ErrorMessage = "两次输入的密码不一致！")]
        [DradeZo.Foundation.Annotations.Password("确认密码", MinLength = 8)]
        public string ConfirmPassword { get; set; }
       
        /// <summary>
        /// 联系电话
        /// </summary>
        [Required]
        [RemoteExists]
        [Telephone("联系电话")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [Text("编号")]
        public string BusinessId { get; set; }


        /// <summary>
        /// 会员类型编号
        /// </summary>
        [IntegerSelect("会员类型", ShowForDisplay = true, ShowForEdit = true)]
        public int? UserTypeId { get; set; }

        /// <summary>
        /// 部门编号
        /// </summary>
        [TreeSelect("所属部门")]
        public int? DepartmentId { get; set; }


        /// <summary>
        /// 邮箱
        /// </summary>
        [RemoteExists]
        [Email("电子邮件")]
        public string Email { get; set; }


        /// <summary>
        /// 身份证号
        /// </summary>
        [IdCard("身份证号")]
        public string IdentityNumber { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        [Text("职位")]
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
        /// 生日类型。公历/农历
        /// </summary>
        [Enum("生日祝福日历")]
        [ToolTip("生日祝福日历选择为农历时，出生日期需填写农历出生日期对应的公历日期。")]
        public BirthdayType BirthdayType { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 农历生日
        /// </summary>
        [BirthDay("农历生日", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01",ShowForEdit = false)]
        public DateTime? LunarBirthday { get; set; }


        /// <summary>
        /// 会员状态
        /// </summary>
        [GridColumn("会员状态")]
        [GridFilter]
        [Enum("会员状态")]
        public UserStatus Status { get; set; }



        /// <summary>
        /// 创建日期
        /// </summary>
        [Unmodifiable]
        [DradeZo.Foundation.Annotations.CurrentDateTime("创建时间")]
        public DateTime? CreateTime { get; set; }



        /// <summary>
        /// 会员头像
        /// </summary>
        [Foundation.Annotations.UploadImage("会员头像", "CreateUserViewModelHead", true)]
        public string Avatar { get; set; }



        #region 多对多关系

        /// <summary>
        /// 会员组
        /// </summary>
        [IgnoreValidation]
        [GridColumn("会员组", ComplexModelInclude = "UserGroupName,Id", Sortable = false)]
        [IntegerMultipleSelect("会员组列表", LinkController = "UserGroup", ShowForEdit = false, GroupName = "user", SelectableHeader = "可选会员组", SelectionHeader = "已选择会员组")]
        public virtual ICollection<UserGroup> UserGroups { get; set; }


        /// <summary>
        /// 可绑定站点
        /// </summary>
        [GridColumn("站点", ComplexModelInclude = "SiteId,SiteName", Sortable = false)]
        [IgnoreValidation]
        [IntegerMultipleSelect("站点", BindPropertyName="SiteId", ShowForEdit = false)]
        public List<Site> Sites { get; set; }
        #endregion

       
      
    }
}

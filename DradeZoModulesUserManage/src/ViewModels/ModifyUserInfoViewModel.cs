/*
 * Profile edit form with a required user name and a required nickname, whose uniqueness is checked
 * remotely through AjaxCheckNickName. It also holds an avatar upload, a position and birthday
 * fields. The avatar is excluded from import and is uploaded under the "CreateUserViewModelHead"
 * key, which is the stem of the provider class registered at startup.
 */
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.UserManage.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class ModifyUserInfoViewModel
    {
        /// <summary>
        /// 会员名
        /// </summary>
        [Required]
        [UserName("会员名")]
        public string UserName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [Required]
        [Text("昵称")]
        [RemoteExists("AjaxCheckNickName", ErrorMessage = "这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！")]
        public virtual string NickName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [ExcludeImport]
        [UploadImage("会员头像", "CreateUserViewModelHead", true, Width = 200)]
        public string Avatar { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        [Text("职位")]
        public string Position { get; set; }

        #region 生日
        /// <summary>
        /// This model shows the birthday enum as an exclusive radio, while RegisterViewModel uses a
        /// Select. As a non-nullable enum, it defaults to its zero value.
        /// </summary>
        [Enum("生日祝福日历", SelectUIType.ExclusiveRadio)]
        public BirthdayType BirthdayType { get; set; }
        /// <summary>
        /// 出生日期
        /// </summary>
        [BirthDay("出生日期", ErrorMessage = "请填写正确的日期格式， 例： 1990-01-01")]
        public DateTime? Birthday { get; set; }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Principal;
using Microsoft.AspNet.Identity.EntityFramework;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员（.NET Framework 版：ASP.NET Identity 的用户）
    /// </summary>
    [Table("PE_Common_User")]
    [DisplayName("会员")]
    public class User : IdentityUser<int, UserLogin, UserRole, UserClaim>, IUser
    {
        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        public string NickName { get; set; }

        /// <summary>
        /// 会员状态
        /// </summary>
        [Enum("会员状态")]
        public UserStatus Status { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [Text("编号")]
        public string BusinessId { get; set; }

        /// <summary>
        /// 会员类型Id
        /// </summary>
        [IntegerSelect("会员类型")]
        public int? UserTypeId { get; set; }

        /// <summary>
        /// 会员类型
        /// </summary>
        public virtual UserType UserType { get; set; }

        /// <summary>
        /// 所属部门Id
        /// </summary>
        [TreeSelect("所属部门")]
        public int? DepartmentId { get; set; }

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
        /// 身份证号
        /// </summary>
        [Text("身份证号")]
        public string IdentityNumber { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [Text("会员头像")]
        public string Avatar { get; set; }

        /// <summary>
        /// 生日类型：公历/农历
        /// </summary>
        [Enum("生日祝福日历")]
        public BirthdayType BirthdayType { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [Date("出生日期")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 农历生日
        /// </summary>
        [Date("农历生日")]
        public DateTime? LunarBirthday { get; set; }

        /// <summary>
        /// 登录次数
        /// </summary>
        [Integer("登录次数")]
        public int LoginTimes { get; set; }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        [DateTime("最后登录时间")]
        public DateTime? LastLoginTime { get; set; }

        /// <summary>
        /// 最后登录IP地址
        /// </summary>
        [Text("最后登录IP地址")]
        public string LastLoginIPAddress { get; set; }

        /// <summary>
        /// 最后一次登录失败的时间
        /// </summary>
        [DateTime("最后登录失败时间", ShowForDisplay = false)]
        public DateTime? LastLoginErrorTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DateTime("创建时间")]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 微信小程序登录信息（openId:sessionKey）
        /// </summary>
        [Text(Hidden = true)]
        public string WeixinMiniProgramLoginInfo { get; set; }

        /// <summary>
        /// 微信小程序登录信息的键
        /// </summary>
        [Text(Hidden = true)]
        public string WeixinMiniProgramLoginInfoKey { get; set; }

        /// <summary>
        /// 会员组（列表按会员组筛选时的数据源所在的属性，不存于表）
        /// </summary>
        [NotMapped]
        [IntegerSelect("会员组")]
        public int UserGroupId { get; set; }

        /// <summary>
        /// 所属会员组
        /// </summary>
        public virtual ICollection<UserGroup> UserGroups { get; set; } = new List<UserGroup>();

        /// <summary>
        /// 所属站点
        /// </summary>
        public virtual ICollection<UserSiteRelation> UserSiteRelations { get; set; } = new List<UserSiteRelation>();
    }
}

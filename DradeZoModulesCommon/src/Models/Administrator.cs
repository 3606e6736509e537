using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class Administrator : DradeZo.Foundation.Principal.IAdministrator
    {
        /// <summary>
        /// 管理员Id
        /// </summary>
        [Key]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 管理员名
        /// </summary>
        public string AdministratorName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 密码（散列）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// 所属部门Id
        /// </summary>
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 主管理员组Id
        /// </summary>
        public int? PrimaryGroupId { get; set; }

        /// <summary>
        /// 主管理员组
        /// </summary>
        public AdministratorGroup PrimaryGroup { get; set; }

        /// <summary>
        /// 基本权限组
        /// </summary>
        public string AdministratorBasePermissionGroup { get; set; }

        /// <summary>
        /// 是否超级管理员
        /// </summary>
        public bool IsSuperAdmin { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 绑定的会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}

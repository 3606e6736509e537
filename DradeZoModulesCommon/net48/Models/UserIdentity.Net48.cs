using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNet.Identity.EntityFramework;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员的外部登录（如微信），NickName 为外部账号的昵称
    /// </summary>
    [Table("PE_Common_UserLogin")]
    public class UserLogin : IdentityUserLogin<int>
    {
        /// <summary>
        /// 外部账号的昵称
        /// </summary>
        public string NickName { get; set; }
    }

    /// <summary>
    /// 会员与角色的关系
    /// </summary>
    [Table("PE_Common_UserRole")]
    public class UserRole : IdentityUserRole<int>
    {
    }

    /// <summary>
    /// 会员的声明
    /// </summary>
    [Table("PE_Common_UserClaim")]
    public class UserClaim : IdentityUserClaim<int>
    {
    }

    /// <summary>
    /// 会员的角色
    /// </summary>
    [Table("PE_Common_UserIdentityRole")]
    public class UserIdentityRole : IdentityRole<int, UserRole>
    {
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Principal;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员组（.NET Framework 版：每个站点有自己的会员组）
    /// </summary>
    [Table("PE_Common_UserGroup")]
    [DisplayName("会员组")]
    public class UserGroup : IUserGroup
    {
        /// <summary>
        /// 会员组Id
        /// </summary>
        [Key]
        [Id]
        public int UserGroupId { get; set; }

        /// <summary>
        /// 会员组名称
        /// </summary>
        [Required]
        [Text("会员组名称")]
        public string UserGroupName { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        [IntegerSelect("所属站点")]
        public int SiteId { get; set; }

        /// <summary>
        /// 会员组描述
        /// </summary>
        [MultilineText("会员组描述")]
        public string Description { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Unmodifiable]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 会员
        /// </summary>
        [IntegerMultipleSelect("成员列表")]
        public virtual ICollection<User> Users { get; set; } = new List<User>();
    }
}

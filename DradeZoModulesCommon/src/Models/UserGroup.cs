using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员组
    /// </summary>
    public class UserGroup : DradeZo.Foundation.Principal.IUserGroup
    {
        /// <summary>
        /// 会员组Id
        /// </summary>
        [Key]
        public int UserGroupId { get; set; }

        /// <summary>
        /// 会员组名称
        /// </summary>
        public string UserGroupName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 管理员组
    /// </summary>
    public class AdministratorGroup
    {
        /// <summary>
        /// 管理员组Id
        /// </summary>
        [Key]
        public int AdministratorGroupId { get; set; }

        /// <summary>
        /// 管理员组名称
        /// </summary>
        public string AdministratorGroupName { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 栏目允许推送的指定站点（接口）
    /// </summary>
    public class NodeAllowDesignatedSiteRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int NodeAllowDesignatedSiteRelationId { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int? NodeId { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// 站点或接口
        /// </summary>
        public PushedFilter SiteOrInterface { get; set; }

        /// <summary>
        /// 指定站点（接口）Id
        /// </summary>
        public int DesignatedSiteId { get; set; }

        /// <summary>
        /// 指定站点（接口）标识值
        /// </summary>
        public string DesignatedSiteIdValue { get; set; }
    }
}

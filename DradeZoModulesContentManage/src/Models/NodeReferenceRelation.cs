using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点引用关系
    /// </summary>
    public class NodeReferenceRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// 被引用的节点Id
        /// </summary>
        public int ReferenceNodeId { get; set; }

        /// <summary>
        /// 被引用的节点
        /// </summary>
        public Node ReferenceNode { get; set; }
    }
}

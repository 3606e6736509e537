using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点采集（自动推送）关系
    /// </summary>
    public class NodeCollectRelation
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
        /// 栏目
        /// </summary>
        public virtual Node Node { get; set; }

        /// <summary>
        /// 采集到的节点Id
        /// </summary>
        public int CollectNodeId { get; set; }

        /// <summary>
        /// 是否自动推送
        /// </summary>
        public bool IsAutoPush { get; set; }

        /// <summary>
        /// 数据交换接口Id
        /// </summary>
        public int DataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 接口目标节点Id
        /// </summary>
        public int SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 接口目标节点名称
        /// </summary>
        public string SiteInterfaceTargetNodeName { get; set; }

        /// <summary>
        /// 接口目标节点路径
        /// </summary>
        public string SiteInterfaceTargetNodePath { get; set; }

        /// <summary>
        /// 接口目标站点Id
        /// </summary>
        public int SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 接口目标站点名称
        /// </summary>
        public string SiteInterfaceTargetSiteName { get; set; }
    }
}

/*
 * Request model for cloning a node from one source site to a list of target sites, with flags for
 * which parts to copy.
 */
using System.Collections.Generic;

using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 克隆节点视图模型
    /// </summary>
    public class CloneNodeViewModel
    {
        /// <summary>
        /// 克隆站点
        /// </summary>
        [IntegerSelect("被克隆站点", DataSource = "SourceSite")]
        public int SourceSiteId { get; set; }

        /// <summary>
        /// 目标站点
        /// </summary>
        public List<int> TargetSiteIds { get; set; }
        
        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 是否克隆子
        /// </summary>
        public bool IsCloneChildNode { get; set; } = true;

        /// <summary>
        /// Like IsCloneChildNode, these flags start true, so a model built in code clones children,
        /// PC and phone unless a caller clears them.
        /// </summary>
        public bool IsClonePC { get; set; } = true;

        public bool IsClonePhone { get; set; } = true;
    }
}

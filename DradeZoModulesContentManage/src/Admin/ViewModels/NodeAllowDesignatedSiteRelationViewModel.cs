namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using DradeZo.Foundation.Annotations;
    using DradeZo.Modules.ContentManage.Models;
    using System.Collections.Generic;

    /// <summary>
    /// 指定站点配置
    /// </summary>
    public class NodeAllowDesignatedSiteRelationViewModel
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 指定站点
        /// </summary>
        public IEnumerable<NodeAllowDesignatedSiteRelation> NodeAllowDesignatedSiteRelations { get; set; }

        /// <summary>
        /// 节点站点权限类型
        /// </summary>
        [Enum("节点站点权限", SelectUIType.CheckboxList)]
        public SendPermissionType SendPermissionType { get; set; }
    }
}

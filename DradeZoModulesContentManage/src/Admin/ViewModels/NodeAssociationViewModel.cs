namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using System.Collections.Generic;
    using Foundation.Annotations;

    /// <summary>
    /// 数据资源配置关联视图模型
    /// </summary>
    public class NodeAssociationViewModel
    {
        /// <summary>
        ///  节点Id
        /// </summary>
        public int NodeId { get; set; }

        #region v5.22.相关资源

        /// <summary>
        ///  引用的节点Id
        /// </summary>
        public List<int> ReferenceNodeIds { get; set; }

        /// <summary>
        ///  引用的节点显示
        /// </summary>
        public string ReferenceNodeDisplay { get; set; }

        /// <summary>
        ///  被引用的节点Id
        /// </summary>
        public List<int> ReferencedByNodeIds { get; set; }

        /// <summary>
        ///  被引用的节点显示
        /// </summary>
        public string ReferencedByNodeDisplay { get; set; }

        /// <summary>
        ///  采集的节点Id
        /// </summary>
        public List<int> CollectNodeIds { get; set; }

        /// <summary>
        ///  采集的节点显示
        /// </summary>
        public string CollectNodeDisplay { get; set; }

        /// <summary>
        ///  被采集的节点Id
        /// </summary>
        public List<int> CollectedByNodeIds { get; set; }

        /// <summary>
        ///  被采集的节点显示
        /// </summary>
        public string CollectedByNodeDisplay { get; set; }

        #endregion v5.22.相关资源

        #region v5.42 信息发布到外部接口

        /// <summary>
        /// 配置发布到外部接口的目标
        /// </summary>
        public List<ExternalInterfaceTargetInfo> ExternalInterfaceTargetInfos { get; set; }

        #endregion v5.42 信息发布到外部接口

        #region v5.43 栏目自动进行推送

        /// <summary>
        ///  自动推送栏目Id
        /// </summary>
        public string IsAutoPushNodeIdsStr { get; set; }

        #endregion v5.43 栏目自动进行推送

        #region v5.45 栏目收自动审核

        /// <summary>
        /// 栏目自动审核设置
        /// </summary>
        public string IsAutoApproveNodeIdsStr { get; set; }

        #endregion v5.45 栏目收自动审核
    }


}

using System.Collections.Concurrent;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// One target of a data exchange interface: a site and a node in it. Names are carried next to
    /// the ids for display. All properties are settable, and the parameterless constructor allows
    /// creation by binding or serialization.
    /// </summary>
    public class ExternalInterfaceTargetInfo
    {
        /// <summary>
        /// 数据交换接口Id
        /// </summary>
        public int DataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 接口名称
        /// </summary>
        public string DataExchangeInterfaceName { get; set; }
        
        /// <summary>
        /// 目标站点Id
        /// </summary>
        public int SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 目标站点名称
        /// </summary>
        public string SiteInterfaceTargetSiteName { get; set; }


        /// <summary>
        /// 目标节点Id
        /// </summary>
        public int SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 目标栏目名称
        /// </summary>
        public string SiteInterfaceTargetNodeName { get; set; }


        public string SiteInterfaceTargetNodePath { get; set; }

       
        /// <summary>
        /// 是否为自动发布
        /// </summary>
        public bool IsAutoPush { get; set; }

        /// <summary>
        /// 采集（推送来源）栏目Id
        /// </summary>
        public int CollectNodeId { get; set; }

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ExternalInterfaceTargetInfo()
        {
                
        }

        #endregion

    }
}

using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// Lists push targets. Each item pairs one data interface with the site and node it sends to.
    /// IsAutoPush and IsAutoApprove are set per item, so targets in one list can differ.
    /// TargetIntos starts out null.
    /// </summary>
    public class PushTargetInfoModel
    {
        /// <summary>
        /// 数据接口目标信息
        /// </summary>
        public List<PushTargetInfoItemModel> TargetIntos { get; set; }

        /// <summary>
        /// 数据报送目标业务处理
        /// </summary>
        public class PushTargetInfoItemModel
        {
            /// <summary>
            /// 数据接口表的Id
            /// </summary>
            public int DataExchangeInterfaceId { get; set; }
            /// <summary>
            /// 数据报送目标站点Id
            /// </summary>
            public int SiteId { get; set; }
            /// <summary>
            /// 数据报送目标站点名称
            /// </summary>
            public string SiteName { get; set; }
            /// <summary>
            /// 数据报送目标栏目Id
            /// </summary>
            public int NodeId { get; set; }
            /// <summary>
            /// 数据报送目标栏目名称
            /// </summary>
            public string NodeName { get; set; }
            /// <summary>
            /// 数据报送目标栏目目录
            /// </summary>
            public string NodeDirectory { get; set; }
            /// <summary>
            /// 数据接口是否自动报送
            /// </summary>
            public bool IsAutoPush { get; set; }
            /// <summary>
            /// 数据接口是否报送直接发布
            /// </summary>
            public bool IsAutoApprove { get; set; }
        }
    }
}

using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 节点独立访问量统计模型
    /// </summary>
    public class NodeUniqueVisitorTrafficStatisticsViewModel
    {
        /// <summary>
        /// Node this row counts. Other rows point back to it through ParentId, and with Depth and
        /// HasChildNode the flat list can be drawn as a tree. ParentId here is a plain int, not
        /// nullable.
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// 电脑端UV
        /// </summary>
        public int PcUvCount { get; set; }

        /// <summary>
        /// 平板端UV
        /// </summary>
        public int PadUvCount { get; set; }

        /// <summary>
        /// 手机端UV
        /// </summary>
        public int PhoneUvCount { get; set; }

        /// <summary>
        /// 微信端UV
        /// </summary>
        public int WeiXinUvCount { get; set; }

        /// <summary>
        /// 是否有子节点
        /// </summary>
        public bool HasChildNode { get; set; }

        /// <summary>
        /// 树结构节点深度
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 父级节点Id
        /// </summary>
        public int ParentId { get; set; }
    }
}

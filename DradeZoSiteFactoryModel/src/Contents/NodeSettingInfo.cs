using System;
using System.Xml.Serialization;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 节点设置，以 XML 保存在 PE_Nodes.Settings
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.cms-vendor.example")]
    public class NodeSettingInfo
    {
        public NodeSettingInfo()
        {
            EnableAddWhenHasChild = true;
            EnableProtect = true;
            EnableComment = true;
            EnableTouristsComment = true;
        }

        /// <summary>
        /// 有子节点时是否允许在此节点添加内容
        /// </summary>
        public bool EnableAddWhenHasChild { get; set; }

        /// <summary>
        /// 是否启用防止复制
        /// </summary>
        public bool EnableProtect { get; set; }

        /// <summary>
        /// 是否允许评论
        /// </summary>
        public bool EnableComment { get; set; }

        /// <summary>
        /// 是否允许游客评论
        /// </summary>
        public bool EnableTouristsComment { get; set; }

        /// <summary>
        /// 评论是否需要审核
        /// </summary>
        public bool CommentNeedCheck { get; set; }

        /// <summary>
        /// 添加内容时奖励的经验
        /// </summary>
        public int PresentExp { get; set; }

        /// <summary>
        /// 内容的默认点数
        /// </summary>
        public int DefaultItemPoint { get; set; }

        /// <summary>
        /// 内容的默认收费方式
        /// </summary>
        public int DefaultItemChargeType { get; set; }

        /// <summary>
        /// 默认重复收费的小时数
        /// </summary>
        public int DefaultItemPitchTime { get; set; }

        /// <summary>
        /// 默认重复收费的查看次数
        /// </summary>
        public int DefaultItemReadTimes { get; set; }

        /// <summary>
        /// 默认分成比例
        /// </summary>
        public int DefaultItemDividePercent { get; set; }

        /// <summary>
        /// 自动更新的页数
        /// </summary>
        public int AutoUpdatePages { get; set; }
    }
}

using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 外部栏目Dto
    /// </summary>
    public class ExternalTreeParentNode : TreeParentNode
    {
        /// <summary>
        /// 数据接口Id
        /// </summary>
        public int DataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool nocheck { get; set; }

        /// <summary>
        /// 是否存在子节点
        /// </summary>
        public bool isParent { get; set; }

        /// <summary>
        /// 模型类型
        /// </summary>
        public int? MoldTypeId { get; set; }
    }
}

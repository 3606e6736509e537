namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.ContentManage.Models;

    /// <summary>
    /// Menu tree entry built on TreeParentNode. IsParentAndContentChangeless is stored, not
    /// computed here from IsParent and ContentChangeless, so whoever fills the model must keep the
    /// three consistent.
    /// </summary>
    public class MenuNodeViewModel : TreeParentNode
    {
        /// <summary>
        /// 后台地址
        /// </summary>
        public string IndexUrl { get; set; }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string MoldName { get; set; }

        /// <summary>
        /// 模型Id
        /// </summary>
        public int MoldID { get; set; }

        /// <summary>
        /// 模型所属模块名称
        /// </summary>
        public string MoldTypeName { get; set; }

        /// <summary>
        /// 模型所属模块Id
        /// </summary>
        public int MoldTypeId { get; set; }

        /// <summary>
        /// 是否允许进行目录结构调整
        /// </summary>
        public bool ContentChangeless { get; set; }

        /// <summary>
        /// 权限类型
        /// </summary>
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 节点状态
        /// </summary>
        public NodeStatus NodeStatus { get; set; }
        /// <summary>
        /// 标识符
        /// </summary>
        public string Identifier { get; set; }
        /// <summary>
        /// 归档状态
        /// </summary>
        public bool Archived { get; set; }

        /// <summary>
        /// 是否为父节点
        /// </summary>
        public bool IsParent { get; set; }

        /// <summary>
        /// 是不是父节点或者允许调整目录结构
        /// </summary>
        public bool IsParentAndContentChangeless { get; set; }

        /// <summary>
        /// 是否附带了待审理由
        /// </summary>
        public bool AnyPendingAuditComment { get; set; }

        /// <summary>
        /// 是否存在待审节点
        /// </summary>
        public bool ExistsPendingAudit { get; set; }
    }
}

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 外部接口返回的树形选择控件节点
    /// </summary>
    public class ExternalTreeParentNode : TreeParentNode
    {
        /// <summary>
        /// 是否不显示勾选框
        /// </summary>
        public bool nocheck { get; set; }
    }
}

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 模板中引用的局部（列表）数据所属的模块
    /// </summary>
    public enum PartialModule
    {
        /// <summary>
        /// 内容管理（节点）
        /// </summary>
        ContentManage = 0
    }
}

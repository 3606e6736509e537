using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点添加服务
    /// </summary>
    public partial class NodeLogicHelper : IInjectedService
    {
    }
}

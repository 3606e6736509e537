using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点扩展字段
    /// </summary>
    [Grid(SortOrder.ById)]
    [DisplayName("节点扩展字段")]
    public class NodeExtendField : BaseExtendField<NodeMold>
    {
    }
}

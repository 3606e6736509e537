using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门扩展字段
    /// </summary>
    public class GlobalDepartmentExtendField : BaseExtendField<GlobalDepartmentMold>
    {
    }
}

/*
 * Lets a module supply a mold's extend fields when restoring deleted records; providers are
 * registered by module name.
 */
using System.Collections.Generic;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 模块为删除记录的恢复界面提供扩展字段
    /// </summary>
    public interface IDeletedRecordExtendFieldProvider
    {
        IEnumerable<BaseExtendField> GetExtendFields(int moldId);
    }
}

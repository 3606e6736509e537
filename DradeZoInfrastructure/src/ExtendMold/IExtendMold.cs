/*
 * Contract for a mold that owns extend fields, exposing its id, name and field collection.
 */
using System.Collections.Generic;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 带扩展字段的模型
    /// </summary>
    public interface IExtendMold<TField> where TField : BaseExtendField
    {
        int MoldId { get; set; }

        string MoldName { get; set; }

        ICollection<TField> ExtendFields { get; set; }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 专题标记
/// </summary>
[DisplayName("专题标记")]
public class SpecialTag : TagBase
{
    /// <summary>
    /// 关联站点
    /// </summary>
    [SimpleText("关联站点")]
    public virtual Site Site { get; set; }

    /// <summary>
    /// 标记颜色（创建时生成）
    /// </summary>
    public string Color { get; set; }

    /// <summary>
    /// 专题
    /// </summary>
    [IgnoreValidation]
    public virtual ICollection<SpecialTagRelation> Specials { get; set; }
}

/*
 * Extension field definition tied to a special-topic mold; overriding Mold lets it carry a hidden
 * grid column attribute.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.ContentManage.Models;

[DisplayName("专题扩展字段")]
[Grid(Foundation.Annotations.SortOrder.Ascending)]
public class SpecialExtendField : BaseExtendField<SpecialMold>
{
  /// <summary>
  /// 专题模型
  /// </summary>
  [GridColumn(Hidden = true)]
  public override SpecialMold Mold { get; set; }
}

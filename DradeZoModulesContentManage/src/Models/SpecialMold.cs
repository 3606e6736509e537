using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     专题模型
/// </summary>
[DisplayName("专题模型")]
[DisplayColumn("MoldName")]
public class SpecialMold : IExtendMold<SpecialExtendField>
{
  /// <summary>
  /// 专题模型
  /// </summary>
  [Id]
  [Key]
  public int MoldId { get; set; }

  /// <summary>
  /// 模型名称
  /// </summary>
  [Description("模型名称")]
  public string MoldName { get; set; }

  /// <summary>
  /// 描述
  /// </summary>
  [Description("描述")]
  public string Description { get; set; }

  /// <summary>
  ///     扩展字段集合
  /// </summary>
  public virtual ICollection<SpecialExtendField> ExtendFields { get; set; }
}

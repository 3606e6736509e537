using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 栏目与内容关联
/// </summary>
[DisplayName("栏目与内容关联")]
public class SpecialSectionContent
{
	/// <summary>
	/// 专题栏目内容Id
	/// </summary>
	[Id]
	public int SpecialSectionContentId { get; set; }

	/// <summary>
	/// 专题栏目Id
	/// </summary>
    [Description("专题栏目Id")]
    [ForeignKey(nameof(SpecialSection))]
    public int SpecialSectionId { get; set; }

    /// <summary>
    /// 所属专题栏目
    /// </summary>
    public virtual SpecialSection SpecialSection { get; set; }

    /// <summary>
    /// 内容Id
    /// </summary>
    [Description("内容Id")]
    public int ContentId { get; set; }
}

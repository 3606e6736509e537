using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 专题栏目（为避免与栏目模型 Section 冲突而带上 Special 前缀）
/// </summary>
[DynamicMetadata]
[DisplayColumn(nameof(SpecialSectionName))]
[DisplayName("专题栏目")]
[Grid(SortOrder = SortOrder.Descending, DragSelect = false)]
public class SpecialSection : IOrderable
{
	/// <summary>
	/// 专题栏目Id
	/// </summary>
	[Id]
	public int SpecialSectionId { get; set; }

	/// <summary>
	/// 所属专题Id
	/// </summary>
	[Description("所属专题Id")]
    [SuperordinateId(ShowForEdit = true)]
    [GridColumn(Hidden = true)]
    [Integer(Hidden = true)]
	public int SpecialId { get; set; }

	/// <summary>
	/// 所属专题
	/// </summary>
	public virtual Special Special { get; set; }

    /// <summary>
    /// 栏目名称
    /// </summary>
    [Required]
    [GridSearch]
    [GridColumn(Link = "!/contentmanage/specialsection/details", Visited = true, CustomFormatter = "tagFormatterSection")]
    [GridExpandColumn]
    [Text("栏目名称")]
    public string SpecialSectionName { get; set; }

    /// <summary>
    /// 栏目内容模型编号
    /// </summary>
    /// <remarks>如：1 新闻</remarks>
    [DynamicMetadata]
	[IntegerSelect("栏目内容模型", ShowForDisplay = false, ShowUnspecifiedItem = false)]
	public int MoldId { get; set; }

    /// <summary>
    /// 栏目内容模型
    /// </summary>
    [GridColumn("栏目内容模型", Order = 10001, ComplexModelInclude = "MoldName,MoldId", Width = 120, Fixed = true)]
    [ForeignKey(nameof(MoldId))]
    public virtual ContentMold ContentMold { get; set; }

    /// <summary>
    /// 栏目标识符
    /// </summary>
    /// <remarks>标识符含义，如“index.html”。</remarks>
    [Required]
    [GridColumn]
    [CharacterText("栏目标识符", 20, false, RegexPattern = "[A-Za-z0-9_]*", ErrorMessage = "{0} 数据格式不正确，仅允许字母与数字和下划线的组合。", IdentifierSourceName = nameof(SpecialSectionName))]
    [RemoteExists(OtherProperty = nameof(SpecialId))]
    public string Identifier { get; set; }

    /// <summary>
    /// 栏目描述
    /// </summary>
    /// <remarks>栏目的简要说明，可以显示于栏目页。</remarks>
    [DynamicMetadata]
    [UEditor("栏目描述", ToolBar = ToolBar.Default, Height = 200, MaxLength = 4000)]
    public string Description { get; set; }

    /// <summary>
    /// 栏目图片
    /// </summary>
    [UploadImage("栏目图片", "SpecialSectionFeaturedImage", "SpecialSectionId, SpecialSectionIdentifier", true, 1000, ShowForDisplay = false, ShowForEdit = false)]
	public string FeaturedImage { get; set; }

    /// <summary>
    /// 专题栏目模板
    /// </summary>
    /// <value>模板路径。为空时，使用所属专题栏目的模板；其被置空时，使用默认模板。</value>
    [ViewPath("栏目页模板")]
	public string SpecialSectionViewPath { get; set; }

    /// <summary>
    /// 包含的内容
    /// </summary>
    /// <remarks>隶属于 <see cref="IContent"/> 的元数据类。</remarks>
    [NotMapped]
    [IgnoreValidation]
    public virtual ICollection<IContent> Contents { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    /// <remarks>控制栏目显示位置。值越大，显示越靠前</remarks>
    [GridColumn("排序值", Width = 20, Fixed = true, Sortable = true)]
    [Integer("排序值", Hidden = true)]
    public int Order { get; set; }

    /// <summary>
    /// 专题栏目路由Url
    /// </summary>
    /// <remarks>在查看栏目的URL请求时，用于生成页面链接。</remarks>
    [IndexColumn]
    [Text("专题栏目路由Url", MaxLength = 500, ShowForEdit = false, ShowForDisplay = false)]
    [Unmodifiable]
    public string SpecialSectionRouteUrl { get; set; }
}

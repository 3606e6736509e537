using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     专题
/// </summary>
[DisplayName("专题")]
[Grid(SubGrid = true, SubGridModelType = typeof(SpecialSection), SortOrder = Foundation.Annotations.SortOrder.Descending, SubSortOrder = Foundation.Annotations.SortOrder.Ascending, DragSelect = false)]
[DisplayColumn("SpecialName")]
[DynamicMetadata]
public class Special : IExtendContent, ISiteConstraint
{
  /// <summary>
  ///     扩展内容对象
  /// </summary>
  private ExtendContent extendContentObject;

  /// <summary>
  /// 专题Id
  /// </summary>
  [Id]
  [Key]
  [GridSearch]
  public int SpecialId { get; set; }

  /// <summary>
  /// 专题名称
  /// </summary>
  [GridColumn(Width = 300, Align = Foundation.Annotations.Align.Left, Link = "Details", CustomFormatter = "tagformatter")]
  [Required]
  [Text("专题名称")]
  [GridSearch]
  public string SpecialName { get; set; }

  /// <summary>
  ///     站点Id
  /// </summary>
  [SuperordinateId]
  [Description("所属站点Id")]
  public int SiteId { get; set; }

  /// <summary>
  ///     站点
  /// </summary>
  [SimpleText("所属站点")]
  [JsonIgnore]
  public virtual Site Site { get; set; }

  /// <summary>
  /// 专题类型
  /// </summary>
  [Unmodifiable]
  [GridColumn(Width = 120, Fixed = true)]
  [GridFilter]
  [Enum("专题类型", Foundation.Annotations.SelectUIType.Select, ShowForEdit = false)]
  public SpecialType SpecialType { get; set; }

  /// <summary>
  /// 专题链接地址
  /// </summary>
  [DynamicMetadata]
  [GridColumn(Hidden = true)]
  [LinkUrl("外部链接地址", ShowForDisplay = false, ShowForEdit = false)]
  public string SpecialLink { get; set; }

  /// <summary>
  /// 专题标识符
  /// </summary>
  [GridColumn]
  [Required]
  [Foundation.Annotations.RemoteExistsAttribute(OtherProperty = "SiteId")]
  [CharacterText("专题标识符", 20, false, RegexPattern = @"[A-Za-z0-9_]*", ErrorMessage = "{0} 数据格式不正确，仅允许字母与数字和下划线的组合。", IdentifierSourceName = "SpecialName")]
  public string Identifier { get; set; }

  /// <summary>
  /// 专题页路由规则
  /// </summary>
  [DynamicMetadata]
  [ToolTip("在路由规则中不能使用#和&符号。</br>除了标识符变量以外，不能使用?符号。")]
  [ComboBox("专题页路由规则", "{'{Identifier}{?_{pageid}}':'{Identifier}{?_{pageid}}：专题标识符'}", RegexPattern = @"^((?!(#|&|\?)).)*(\{\?){0,1}((?!(#|&|\?)).)*$")]
  public string SpecialPageRoute { get; set; }

  /// <summary>
  /// 专题栏目页路由规则
  /// </summary>
  [DynamicMetadata]
  [ToolTip("在路由规则中不能使用#和&符号。</br>除了标识符变量以外，不能使用?符号。")]
  [ComboBox("栏目页路由规则", "{'{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}':'{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}：栏目标识符'}", RegexPattern = @"^((?!(#|&|\?)).)*(\{\?){0,1}((?!(#|&|\?)).)*$")]
  public string SpecialSectionPageRouteRule { get; set; }

  /// <summary>
  /// 专题简介
  /// </summary>
  [DynamicMetadata]
  [UEditor("专题描述", UploadProviderKey = "SpecialDescription", Height = 200, MaxLength = 4000)]
  public string Description { get; set; }

  /// <summary>
  /// 创建时间
  /// </summary>
  [Unmodifiable]
  [CurrentDateTime("创建时间")]
  public DateTime? CreateTime { get; set; }

  /// <summary>
  /// 更新时间
  /// </summary>
  [CurrentDateTime("更新时间")]
  [DisableCheckCurrent]
  public DateTime? UpdateTime { get; set; }

  /// <summary>
  /// 专题图片
  /// </summary>
  [UploadImage("专题图片", "SpecialFeaturedImage", "SpecialId, SpecialIdentifier", true, 1000)]
  public string FeaturedImage { get; set; }

  /// <summary>
  /// 来源
  /// </summary>
  [Text("来源")]
  public string CopyFrom { get; set; }

  /// <summary>
  ///     是否启用
  /// </summary>
  [GridColumn]
  [GridFilter]
  [Boolean("是否启用", "启用", "禁用", BooleanUIType.Checkbox)]
  public bool Enable { get; set; }

  /// <summary>
  ///     专题模板所在文件
  /// </summary>
  [DynamicMetadata]
  [ViewPath("专题页模板")]
  public string SpecialViewPath { get; set; }

  /// <summary>
  ///     专题栏目模板所在文件
  /// </summary>
  [DynamicMetadata]
  [ViewPath("专题栏目页模板")]
  public string SpecialSectionViewPath { get; set; }

  /// <summary>
  ///     专题模型Id
  /// </summary>
  [SuperordinateId]
  [Description("专题模型Id")]
  public int? SpecialMoldId { get; set; }

  /// <summary>
  ///     扩展内容属性
  /// </summary>
  [NotMapped]
  [ExtendContent]
  [Legend("扩展字段")]
  public ExtendContent ExtendContentObject => extendContentObject ?? (extendContentObject = new ExtendContent());

  /// <summary>
  ///     扩展内容
  /// </summary>
  [ExtendContentField]
  [ScaffoldColumn(false)]
  [Description("扩展内容")]
  public string ExtendContent { get; set; }

  /// <summary>
  ///     扁平化的扩展字段的集合
  /// </summary>
  [ScaffoldColumn(false)]
  [NotMapped]
  public object ExtendObject => ExtendContentObject;

  /// <summary>
  ///     所属专题栏目集合
  /// </summary>
  [IgnoreValidation]
  public virtual ICollection<SpecialSection> SpecialSections { get; set; }

  /// <summary>
  ///     专题标记
  /// </summary>
  [IgnoreValidation, GridFilter(Label = "标记"), GridColumn(Hidden = true, Label = "标记", Sortable = false)]
  public virtual ICollection<SpecialTagRelation> Tags { get; set; }

  /// <summary>
  /// 专题路由Url
  /// </summary>
  [Toolbelt.ComponentModel.DataAnnotations.Schema.V5.IndexColumn]
  [Unmodifiable]
  [Text("专题路由Url", ShowForEdit = false, ShowForDisplay = false, MaxLength = 500)]
  public string SpecialRouteUrl { get; set; }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 主题类别
/// </summary>
[DisplayName("体裁")]
[Grid(SortOrder.Descending)]
[DisplayColumn(nameof(ThemeCategoryName))]
public class ThemeCategory : IOrderable
{
    /// <summary>
    /// 主题类别Id
    /// </summary>
    [Id]
    public int ThemeCategoryId { get; set; }

    /// <summary>
    /// 主题类别名称
    /// </summary>
    [Required]
    [GridSearch]
    [GridColumn(Link = "Details")] 
    [Text("体裁名称")]
    public string ThemeCategoryName { get; set; }

    /// <summary>
    /// 编码
    /// </summary>
    [Required]
    [GridSearch]
    [GridColumn]
    [Text("体裁编码")]
    public string ThemeCategoryCode { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    [GridColumn("排序值", Width = 20, Fixed = true, Sortable = true)]
    [Integer("排序值", Hidden = true)]
    public int Order { get; set; }

    /// <summary>
    /// 公开信息
    /// </summary>
    [IgnoreValidation]
    public virtual ICollection<PublicInformation> PublicInformations { get; set; }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 承办处室
/// </summary>
[DisplayName("承办处室")]
[Grid(SortOrder.Descending)]
[DisplayColumn(nameof(UndertakeOfficeName))]
public class UndertakeOffice : IOrderable
{
    /// <summary>
    /// 承办处室Id
    /// </summary>
    [Id]
    public int UndertakeOfficeId { get; set; }

    /// <summary>
    /// 承办处室名称
    /// </summary>
    [Required]
    [GridSearch]
    [GridColumn(Link = "Details")]
    [Text("承办处室名称")]
    public string UndertakeOfficeName { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    [GridColumn("排序值", Width = 20, Fixed = true, Sortable = true)]
    [Integer("排序值", Hidden = true)]
    public int Order { get; set; }

    /// <summary>
    /// 档案等归档信息
    /// </summary>
    [IgnoreValidation]
    public virtual ICollection<Archive> Archives { get; set; }
}

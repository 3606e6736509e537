using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 统计记录表
/// </summary>
[DisplayName("统计记录表")]
public class StatisticalRecord
{
    /// <summary>
    /// 统计记录表Id
    /// </summary>
    [Id]
    public int Id { get; set; }

    /// <summary>
    /// 站点Id
    /// </summary>
    [IndexColumn]
    public int SiteId { get; set; }

    /// <summary>
    /// 统计类型Id
    /// </summary>
    [IndexColumn]
    public StatisticalType StatisticalType { get; set; }

    /// <summary>
    /// 统计类型名称
    /// </summary>
    [IndexColumn]
    [Text("统计类型名称")]
    public string TypeName { get; set; }

    /// <summary>
    /// 统计日期
    /// </summary>
    [IndexColumn]
    [DateTime("统计日期")]
    public DateTime StatisticalDate { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [IndexColumn]
    [DateTime("更新时间")]
    public DateTime UpdateTime { get; set; }

    /// <summary>
    /// 报送量
    /// </summary>
    [IndexColumn]
    [Integer("报送量")]
    public int DeliveryCount { get; set; }

    /// <summary>
    /// 录用量
    /// </summary>
    [IndexColumn]
    [Integer("录用量")]
    public int EmployCount { get; set; }
}

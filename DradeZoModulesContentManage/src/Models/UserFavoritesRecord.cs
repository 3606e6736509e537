using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 用户收藏
/// </summary>
[DisplayName("收藏记录")]
public class UserFavoritesRecord
{
    /// <summary>
    /// 收藏记录Id
    /// </summary>
    [Id]
    public int Id { get; set; }

    /// <summary>
    /// 收藏用户Id
    /// </summary>
    [IndexColumn]
    public int UserId { get; set; }
    /// <summary>
    /// 收藏用户
    /// </summary>
    public virtual User User { get; set; }
    /// <summary>
    /// 收藏内容
    /// </summary>
    [IndexColumn]
    public int ContentId { get; set; }

    /// <summary>
    /// 类别
    /// </summary>
    [IndexColumn]
    [Enum("所属类别", SelectUIType.Select)]
    public MoldType MoldType { get; set; }

    /// <summary>
    /// 所属站点
    /// </summary>
    [IndexColumn]
    public int SiteId { get; set; }

    /// <summary>
    /// 收藏时间
    /// </summary>
    [IndexColumn]
    public DateTime CreateTime { get; set; }
}

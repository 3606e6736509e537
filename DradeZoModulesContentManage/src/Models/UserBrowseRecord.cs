using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 用户浏览记录(登录状态下保存)
/// </summary>
[DisplayName("浏览记录")]
public class UserBrowseRecord
{
    /// <summary>
    /// 浏览记录Id
    /// </summary>
    [Id]
    public int Id { get; set; }

    /// <summary>
    /// 浏览用户Id
    /// </summary>
    [IndexColumn]
    public int UserId { get; set; }
    /// <summary>
    /// 浏览用户
    /// </summary>
    public virtual User User { get; set; }

    /// <summary>
    /// 浏览内容
    /// </summary>
    [IndexColumn]
    public int ContentId { get; set; }

    /// <summary>
    /// 类别
    /// </summary>
    [Enum("所属类别", SelectUIType.Select)]
    [IndexColumn]
    public MoldType MoldType { get; set; }

    /// <summary>
    /// 所属站点
    /// </summary>
    [IndexColumn]
    public int SiteId { get; set; }

    /// <summary>
    /// 浏览时间
    /// </summary>
    [IndexColumn]
    public DateTime CreateTime { get; set; }
}

using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 用户栏目订阅
/// </summary>
[DisplayName("栏目订阅记录")]
public class UserNodeSubscribe
{
    /// <summary>
    /// 栏目订阅Id
    /// </summary>
    [Id]
    public int Id { get; set; }

    /// <summary>
    /// 订阅用户Id
    /// </summary>
    [IndexColumn]
    public int UserId { get; set; }
    /// <summary>
    /// 订阅用户
    /// </summary>
    public virtual User User { get; set; }

    /// <summary>
    /// 栏目Id
    /// </summary>
    [IndexColumn]
    public int NodeId { get; set; }
    /// <summary>
    /// 栏目
    /// </summary>
    public virtual Node Node { get; set; }
    /// <summary>
    /// 站点Id
    /// </summary>
    [IndexColumn]
    public int SiteId { get; set; }

    /// <summary>
    /// 订阅时间
    /// </summary>
    [IndexColumn]
    public DateTime CreateTime { get; set; }
    /// <summary>
    /// 排序
    /// </summary>
    [IndexColumn]
    public int Order { get; set; }
}

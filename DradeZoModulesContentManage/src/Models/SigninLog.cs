using Newtonsoft.Json;
using DradeZo.Foundation.Annotations;
using System;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 文章签收记录模型
/// </summary>
[DisplayName("签收记录")]
public class SigninLog
{
    /// <summary>
    /// 签收Id
    /// </summary>
    [Id]
    [GridColumn]
    public int SigninLogId { get; set; }

    /// <summary>
    /// 文章Id
    /// </summary>
    [Integer(ShowForEdit = false, ShowForDisplay = false)]
    [Description("关联文章Id")]
    public int? ContentId { get; set; }

    /// <summary>
    /// 用户昵称
    /// </summary>
    [GridColumn, GridSearch]
    [Text("用户昵称", MaxLength = 50)]
    public string UserName { get; set; }

    /// <summary>
    /// 用户ID
    /// </summary>
    [Integer("用户ID", ShowForDisplay = false, ShowForEdit = false)]
    public int UserId { get; set; }

    /// <summary>
    /// 文章标题
    /// </summary>
    [Text("标题", 300, Watermark = "标题", ShowForEdit = false, ConvertFullwidth = true)]
    public string Title { get; set; }

    /// <summary>
    /// 是否已经签收
    /// </summary>
    [GridColumn, GridFilter, Boolean("已签收")]
    public bool IsSignin { get; set; }

    /// <summary>
    /// 签收IP
    /// </summary>
    [GridColumn, IPAddress("签收IP")]
    public string IP { get; set; }

    /// <summary>
    /// 签收时间
    /// </summary>
    [GridColumn, DateTime("签收时间")]
    public DateTime? SigninTime { get; set; }

    /// <summary>
    /// 签收截至时间
    /// </summary>
    [DateTime("签收截止时间", ShowForEdit = false)]
    public DateTime? SigninDeadlines { get; set; }

    /// <summary>
    /// 是否已通知用户
    /// </summary>
    [Boolean("已通知"), GridFilter, GridColumn]
    public bool IsNotification { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Unmodifiable]
    [CurrentDateTime("创建时间", ShowForEdit = false, ShowForDisplay = false)]
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 唯一标识符
    /// </summary>
    [Text("唯一ID", ShowForDisplay = false, ShowForEdit = false)]
    public string Guid { get; set; }

    /// <summary>
    /// 是否启用
    /// </summary>
    [Boolean("是否启用", ShowForDisplay = false, ShowForEdit = false)]
    public bool Enabled { get; set; }
}

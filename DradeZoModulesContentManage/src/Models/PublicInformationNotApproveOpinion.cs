/*
 * Stores one rejection opinion for public information, with the opinion text, the time, the linked
 * content and the administrator who rejected it. The rejecter name shown for the record prefers a
 * value saved on the record itself and otherwise falls back to the linked administrator's name.
 */
using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     退稿意见
/// </summary>
[DisplayName("公开信息退稿意见")]
public class PublicInformationNotApproveOpinion : IContentNotApproveOpinion
{
    /// <summary>
    ///     退稿意见Id
    /// </summary>
    [Id]
    public int OpinionId { get; set; }

    /// <summary>
    ///     公开信息Id
    /// </summary>
    [SuperordinateId]
    public int ContentId { get; set; }

    /// <summary>
    ///     退稿意见
    /// </summary>
    [Text("退稿意见", true, MaxLength = 1000)]
    public string NotApproveOpinion { get; set; }

    /// <summary>
    ///     管理员Id
    /// </summary>
    [SuperordinateId(ShowForEdit = true, Modifiable = true)]
    public int AdministratorId { get; set; }

    /// <summary>
    ///     退稿人名称
    /// </summary>
    [Text("退稿人名称")]
    public string AdministratorName
    {
        // If the stored name is null or empty, the linked administrator's name is read, and an
        // empty string is returned when no administrator is loaded; for example, a stored "" with
        // Administrator null gives "".
        get => string.IsNullOrEmpty(administratorName) ? Administrator?.AdministratorName ?? string.Empty : administratorName;
        // Assigning null or an empty string makes the getter fall back to the administrator's name
        // again.
        set => administratorName = value;
    }

    /// <summary>
    ///     管理员名称
    /// </summary>
    private string administratorName = string.Empty;

    /// <summary>
    ///     管理员
    /// </summary>
    public virtual Administrator Administrator { get; set; }

    /// <summary>
    ///     公开信息
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.ForeignKey("ContentId")]
    public virtual PublicInformation PublicInformation { get; set; }

    /// <summary>
    ///     退稿时间
    /// </summary>
    public DateTime NotApproveTime { get; set; }
}

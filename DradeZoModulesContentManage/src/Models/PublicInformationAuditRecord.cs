using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

[DisplayName("公开信息审核记录")]
public class PublicInformationAuditRecord : IAuditRecord
{
    /// <summary>
    ///     审核记录Id
    /// </summary>
    [Id]
    public int AuditRecordId { get; set; }

    /// <summary>
    ///     Node表的外键Id
    /// </summary>
    [SuperordinateId]
    public int NodeId { get; set; }

    /// <summary>
    ///     公开信息Id
    /// </summary>
    [IndexColumn]
    public int ContentId { get; set; }

    /// <summary>
    ///     管理员Id
    /// </summary>
    [SuperordinateId]
    public int AdministratorId { get; set; }

    /// <summary>
    ///     审核步骤
    /// </summary>
    [IndexColumn]
    public int? AuditProcessSteps { get; set; }

    /// <summary>
    ///     审核时间
    /// </summary>
    public DateTime AuditTime { get; set; }

    /// <summary>
    ///     管理员
    /// </summary>
    public virtual Administrator Administrator { get; set; }

    /// <summary>
    ///     审核流程步骤
    /// </summary>
    public virtual Node Node { get; set; }
}

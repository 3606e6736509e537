/*
 * History entry for public information built on BaseHistory, whose PublicInformation navigation is
 * keyed by the SourceId column the ForeignKey attribute names.
 */
using System.ComponentModel;
using DradeZo.Foundation.History;

namespace DradeZo.Modules.ContentManage.Models;

[DisplayName("公开信息历史记录")]
public class PublicInformationHistory : BaseHistory
{
    /// <summary>
    ///     公开信息
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.ForeignKey("SourceId")]
    public virtual PublicInformation PublicInformation { get; set; }
}

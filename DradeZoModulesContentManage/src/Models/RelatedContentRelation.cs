using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     相关内容
/// </summary>
[DisplayName("相关内容")]
public class RelatedContentRelation
{
    /// <summary>
    ///     相关内容Id
    /// </summary>
    [Id]
    public int RelatedContentRelationId { get; set; }

    /// <summary>
    ///     源模型Id
    /// </summary>
    [IndexColumn]
    [Description("源模型Id")]
    public int MoldId { get; set; }

    /// <summary>
    ///     源内容Id
    /// </summary>
    [IndexColumn]
    [Description("源内容Id")]
    public int ContentId { get; set; }

    /// <summary>
    ///     关联模型Id
    /// </summary>
    [IndexColumn]
    [Description("关联模型Id")]
    public int? RelateMoldId { get; set; }

    /// <summary>
    ///     关联内容Id
    /// </summary>
    [IndexColumn]
    [Description("关联内容Id")]
    public int? RelateContentId { get; set; }

    /// <summary>
    ///     标题
    /// </summary>
    [Text("", 1000)]
    public string Title { get; set; }

    /// <summary>
    ///     链接
    /// </summary>
    [Text("", 1000)]
    public string Link { get; set; }

    /// <summary>
    ///     排序
    /// </summary>
    [Description("排序")]
    public int Order { get; set; }
}

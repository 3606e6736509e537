using System;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// Submission statistics row. SubmitTime is always present, but UsedTime is nullable, so a row may
/// have no use time.
/// </summary>
public class StatisticalContentManage
{
    /// <summary>
    /// Local content Id, kept separate from SourceContentId.
    /// </summary>
    public int ContentId { get; set; }
    /// <summary>
    /// 来源内容Id
    /// </summary>
    public int SourceContentId { get; set; }

    public ContentCategory ContentCategory { get; set; }

    public string ContentTitle { get; set; }

    /// <summary>
    /// 来源站点Id
    /// </summary>
    public int SourceSiteId { get; set; }
    /// <summary>
    /// 是否录用
    /// </summary>
    public bool IsAdopt { get; set; }

	/// <summary>
	/// 报送时间
	/// </summary>
	public DateTime SubmitTime { get; set; }

    /// <summary>
    /// 使用时间
    /// </summary>
    public DateTime? UsedTime { get; set; }
}

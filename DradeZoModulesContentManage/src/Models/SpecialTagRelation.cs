namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 专题标记关系
/// </summary>
public class SpecialTagRelation
{
    /// <summary>
    /// 标记Id
    /// </summary>
    public int TagId { get; set; }
    /// <summary>
    /// 标记
    /// </summary>
    public virtual SpecialTag SpecialTag { get; set; }

    /// <summary>
    /// 专题Id
    /// </summary>
    public int SpecialId { get; set; }
    /// <summary>
    /// 专题
    /// </summary>
    public virtual Special Special { get; set; }
}

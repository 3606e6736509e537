/*
 * Links one content item to one tag by their ids, with navigation to both.
 */
namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 内容与标记的关系
    /// </summary>
    public interface ITagRelation<TContent, TTag>
    {
        int TagId { get; set; }

        TTag Tag { get; set; }

        int ContentId { get; set; }

        TContent Content { get; set; }
    }
}

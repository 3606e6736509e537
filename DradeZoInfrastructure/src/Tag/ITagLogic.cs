/*
 * Adds tagging operations to the base logic for a tag type: set or remove one tag, set a tag on
 * many items, or clear all tags.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Web;

namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 标记的业务逻辑（供标记控制器调用）
    /// </summary>
    public interface ITagLogic<TTag> : IBaseLogic<TTag> where TTag : TagBase
    {
        bool SetTag(int contentId, int tagId);

        int BatchSetTag(ICollection<int> contentIds, int tagId);

        void RemoveTag(int contentId, int tagId);

        void BatchCancelTag(ICollection<int> contentIds);
    }
}

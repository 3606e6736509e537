/*
 * Exposes setting and removing tags as POST actions over the tag logic, and turns the logic's
 * results into success or error messages. Managing the tags themselves comes from the base
 * controller.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 管理标记，并给内容设置、移除标记的控制器
    /// </summary>
    public abstract class TagControllerBase<TTag, TContent, TRelation, TLogic> : AdminSubordinateController<TTag, TLogic>
        where TTag : TagBase, new()
        where TContent : class, IContentTag<TContent, TTag, TRelation>
        where TRelation : class, ITagRelation<TContent, TTag>, new()
        where TLogic : ITagLogic<TTag>
    {
        protected TagControllerBase(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }

        [HttpPost]
        public virtual ActionResult SetTag(int id, int tagId)
        {
            // False from the logic means the tag or the content was not found.
            return Logic.SetTag(id, tagId) ? SuccessMessage("设置标记成功！") : ErrorMessage("设置标记失败：内容或标记不存在！");
        }

        [HttpPost]
        public virtual ActionResult BatchSetTag(ICollection<int> ids, int tagId)
        {
            // A count of 0 covers both a missing tag and a batch in which no listed content
            // exists.
            return Logic.BatchSetTag(ids, tagId) > 0 ? SuccessMessage("批量设置标记成功！") : ErrorMessage("设置标记失败：内容或标记不存在！");
        }

        [HttpPost]
        public virtual ActionResult RemoveTag(int id, int tagId)
        {
            Logic.RemoveTag(id, tagId);
            // Reports success whenever the call returns, because the logic gives back no result to
            // check.
            return SuccessMessage("移除标记成功！");
        }

        [HttpPost]
        public virtual ActionResult BatchCancelTag(ICollection<int> ids)
        {
            Logic.BatchCancelTag(ids);
            return SuccessMessage("批量取消标记成功！");
        }
    }
}

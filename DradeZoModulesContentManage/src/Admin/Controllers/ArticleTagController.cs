/*
 * Admin controller for article tags that reuses the generic tag controller's actions and adds
 * article-specific filtering and cache invalidation. Single-article set and remove actions
 * delegate to the base action and then drop that article's cached content. Batch actions first
 * narrow the requested ids to articles that are not archived and whose node is open. They pass
 * only those ids to the base action and then clear those articles' caches. After data-changing
 * actions the tag logic's own cache is cleared as well.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]    
    [AdminAuthorize("ContentManage", "BaseContent", "Manage")]
    [Area("ContentManage")]
    public class ArticleTagController : TagControllerBase<ArticleTag, Article, ArticleTagRelation, ArticleTagLogic>
    {
        /// <summary>
        /// Used only by the batch actions, to check the requested ids against the articles' stored
        /// state.
        /// </summary>
        private readonly ArticleLogic articleLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;

        public ArticleTagController(
            ArticleTagLogic logic,
            ArticleLogic articleLogic,
            BaseContentLogicHelper baseContentLogicHelper,
            ILogger<ArticleTagController> logger
            ) : base(logic, logger)
        {
            this.articleLogic = articleLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
        }

        [NodePermissionSetPermission("Id", Purview = "Tag", ControllerName = "Article")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult SetTag(int id, int tagId)
        {
            // The cache is cleared after the base action has run, so the next read of this article
            // is rebuilt with the updated tags.
            var result = base.SetTag(id, tagId);
            baseContentLogicHelper.DeleteContentCache<Article>(id);
            return result;
        }

        [NodePermissionSetPermission("ids", Purview = "Tag", ControllerName = "Article")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchSetTag(ICollection<int> ids, int tagId)
        {
            // Keeps only ids that match an article that is not archived and sits in an open node.
            // For example, with ids {1,2,3} where 2 is archived and 3's node is closed, this gives
            // {1}. Ids with no matching article drop out too.
            var enableIds = articleLogic.GetMany(pi => ids.Contains(pi.ContentId)
             && pi.Archived == false
             && pi.Node.NodeStatus == NodeStatus.Open)
                .Select(c => c.ContentId)
                .ToList();

            // If nothing survives the filter, including when ids is empty, the action returns an
            // error message and the base action is never called.
            if (enableIds.Count() <= 0)
            {
                return ErrorMessage("您无权限执行此操作！");
            }
            // Only the filtered ids reach the base action, so archived or closed-node articles
            // keep their current tags.
            var result = base.BatchSetTag(enableIds, tagId);

            baseContentLogicHelper.DeleteContentCache<Article>(enableIds);

            return result;
        }

        [NodePermissionSetPermission("ids", Purview = "Tag", ControllerName = "Article")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchCancelTag(ICollection<int> ids)
        {
            // This is the same filter as in BatchSetTag; any change to the rule should be made in
            // both places.
            var enableIds = articleLogic.GetMany(pi => ids.Contains(pi.ContentId)
             && pi.Archived == false
             && pi.Node.NodeStatus == NodeStatus.Open)
                .Select(c => c.ContentId)
                .ToList();

            if (enableIds.Count() <= 0)
            {
                return ErrorMessage("您无权限执行此操作！");
            }

            var result = base.BatchCancelTag(enableIds);

            baseContentLogicHelper.DeleteContentCache<Article>(enableIds);

            return result;
        }

        [NodePermissionSetPermission("Id", Purview = "Tag", ControllerName = "Article")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult RemoveTag(int id, int tagId)
        {
            var result = base.RemoveTag(id, tagId);
            baseContentLogicHelper.DeleteContentCache<Article>(id);
            return result;
        }

        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            ViewBag.ModelId = id;
            // Finds the tag whose TagId equals the route id; the id is 0 when none is supplied.
            var articleTag = Logic.GetEntity(x => x.TagId == id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(articleTag);
            if (articleTag == null)
            {
                return NotFound();
            }
            // A page title set earlier in the request is kept; the default details title is used
            // only when none exists.
            if (ViewBag.PageTitle == null)
            {
                this.ViewBag.PageTitle = GetDetailsPageTitle();
            }
            OnDetailsExecuting(articleTag);
            return View(articleTag);
        }

        protected override void OnDataChangedActionExecuted(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext filterContext)
        {
            // Runs after each data-changing action so that later tag reads reflect the change.
            Logic.ClearCache();
        }
    }

}

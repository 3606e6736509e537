/*
 * Admin tag actions for photo collections, with each action passing its work to the generic tag
 * controller base and adding per-node permission attributes to the single and batch edit
 * endpoints. The batch endpoints first narrow the posted ids to photos that exist and are not
 * archived, and refuse the request when none remain. Details loads a tag by its own id, and a
 * data-changing action ends by clearing the tag logic's cache.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 图集 标签
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PhotoTagController : TagControllerBase<PhotoTag, Photo, PhotoTagRelation, PhotoTagLogic>
    {
        /// <summary>
        /// Used only to narrow batch ids down to existing, non-archived photos before tagging or
        /// untagging.
        /// </summary>
        private readonly PhotoLogic photoLogic;
        public PhotoTagController(PhotoTagLogic logic, PhotoLogic photoLogic, ILogger<PhotoTagController> logger) : base(logic, logger)
        {
            this.photoLogic = photoLogic;
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("Id", Purview = "Tag", ControllerName = "Photo")]
        public override ActionResult SetTag(int id, int tagId)
        {
            return base.SetTag(id, tagId);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Tag", ControllerName = "Photo")]
        public override ActionResult BatchSetTag(ICollection<int> ids, int tagId)
        {
            // Ids that match no photo or match an archived one are dropped without notice; e.g.
            // ids {3, 5, 8} with 5 archived passes {3, 8} to the base action.
            var photoIds = photoLogic.GetMany(pi => ids.Contains(pi.ContentId) && pi.Archived == false).Select(c => c.ContentId).ToList();
            // An empty result, whether every id was archived or unknown, is reported as a
            // permission error rather than as an empty selection.
            if (!(photoIds.Count() > 0))
                return ErrorMessage("您无权限执行此操作！");
            return base.BatchSetTag(photoIds, tagId);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("Id", Purview = "Tag", ControllerName = "Photo")]
        public override ActionResult RemoveTag(int id, int tagId)
        {
            return base.RemoveTag(id, tagId);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Tag", ControllerName = "Photo")]
        public override ActionResult BatchCancelTag(ICollection<int> ids)
        {
            // Uses the same filter as batch tagging, so tags on archived photos are left in place.
            var photoIds = photoLogic.GetMany(pi => ids.Contains(pi.ContentId) && pi.Archived == false).Select(c => c.ContentId).ToList();
            if (!(photoIds.Count() > 0))
                return ErrorMessage("您无权限执行此操作！");
            return base.BatchCancelTag(photoIds);
        }

        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            ViewBag.ModelId = id;  //当前模型ID
            // The id is matched against TagId, so it names a tag, not a photo.
            var entity = Logic.GetEntity(x => x.TagId == id);
            ViewBag.SuperordinateId = (int?)ModelTypeData.GetSuperordinateIdValue(entity);
            if (entity == null)
            {
                return NotFound();
            }
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }
            OnDetailsExecuting(entity);
            return View(entity);
        }

        protected override void OnDataChangedActionExecuted(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext filterContext)
        {
            // Clears the tag logic's cache after a data-changing action, so later tag reads are
            // rebuilt rather than served from old entries.
            Logic.ClearCache();
        }
    }
}

/*
 * Admin controller for the sections that belong to a Special. It creates, edits, deletes and
 * reorders them through SpecialSectionLogic, and then returns the user to either the owning
 * record's manage page or the Special manage page, depending on the request's "type" query value.
 * After each add or modify it also updates the section's route URL. Cache is cleared before a sort
 * is saved and after actions marked as data-changing. Edit forms get a mold picker limited to
 * molds used by the current site's nodes, and modify keeps the stored mold.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Special", "Edit")]
    public class SpecialSectionController : AdminSubordinateController<SpecialSection, SpecialSectionLogic>, ICustomSiteConstraint<SpecialSection>
    {
        private readonly ContentMoldLogic _contentMoldLogic;
        private readonly NodeLogic _nodeLogic;
        private readonly ContentRouteUrlHelperExtend _contentRouteUrlHelperExtend;
        private readonly SpecialSectionLogic _logic;

        public SpecialSectionController(SpecialSectionLogic logic, ContentMoldLogic contentMoldLogic, NodeLogic nodeLogic, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, ILogger<SpecialSectionController> logger)
            : base(logic, logger)
        {
            // Data permission checks for sections run against the Special controller's Edit right,
            // which matches the class-level AdminAuthorize, rather than against this controller's
            // own name.
            DataPurviewControllerName = nameof(Special);
            DataPurviewActionName = "Edit";
            _contentMoldLogic = contentMoldLogic;
            _nodeLogic = nodeLogic;
            _contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            _logic = logic;
        }

        [HttpGet]
        public int CustomGetSiteConstraint(SpecialSection model)
        {
            // The site is read from the owning Special, so model.Special must already be loaded; a
            // null Special throws here.
            return model.Special.SiteId;
        }

        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(SpecialSection model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            // A section's new Order is one past the highest Order under the same Special, or 1 for
            // the first section. For example, existing orders 1, 2 and 5 give 6, and a Special
            // with no sections gives 1.
            model.Order = !Logic.Exists(c => c.SpecialId == model.SpecialId) ? 1 : Logic.GetAll().Where(c => c.SpecialId == model.SpecialId).Max(c => c.Order) + 1;

            BeforeModelSave(model);
            Logic.Add(model);
            // The route URL is updated only after Add, so the entity has been saved before its URL
            // is built.
            Logic.UpdateSpecialSectionRouteUrl(model);

            string type = HttpRequestBaseExtension.Query(HttpContext.Request, "type");
            // The comparison ignores case, so "SpecialSection" and "specialsection" both return to
            // the superordinate's manage page. A missing or different value falls back to the
            // Special manage page.
            if (type != null && type.ToLower() == "specialsection")
            {
                return this.CreateSuccessMessage(GetModelDisplayName(typeof(SpecialSection)), Url.AdminAction("Manage", new { id = SuperordinateId }), false);
            }
            return this.CreateSuccessMessage(GetModelDisplayName(typeof(SpecialSection)), this.Url.AdminAction("Manage", "Special"), false);
        }
        [ValidateAntiForgeryToken]
        [HttpGet]
        [AdminAuthorize("Special", "Manage")]
        [NotSiteConstraintDataPurviewAttribute]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            return base.GetList(searchParameters, gridActionPurviews);
        }

        [HttpGet]
        [AdminAuthorize("Special", "Manage")]
        public ActionResult Preview(int id)
        {
            SpecialSection model = Logic.GetEntity(id);
            // Redirects to the public catalog-domain URL built from the section's Identifier, not
            // to an admin page.
            return base.Redirect(PathHelper.GetCatalogDomainContentUrl(Url, _contentRouteUrlHelperExtend.SpecialSectionUrl(model.Identifier), null, true));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(SpecialSection model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }

            // The stored entity's MoldId overwrites the posted one, so an edit can never change a
            // section's mold. This matches the read-only MoldId set in OnModifyExecuting.
            SpecialSection special = Logic.GetEntity(s => s.SpecialSectionId == model.SpecialSectionId);
            model.MoldId = special.MoldId;
            BeforeModelSave(model);
            Logic.Modify(model);
            Logic.UpdateSpecialSectionRouteUrl(model);

            string type = HttpRequestBaseExtension.Query(HttpContext.Request, "type");
            if (type != null && type.ToLower() == "specialsection")
            {
                return ModifySuccessMessage(GetModelDisplayName(typeof(SpecialSection)), Url.AdminAction("Manage", new { id = SuperordinateId }), false);
            }
            return ModifySuccessMessage("栏目", Url.AdminAction("Manage", "Special"), false);
        }

        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {

            var temp = Logic.GetEntity(id);

            // Deletion is marked DataChanged, so OnDataChangedActionExecuted clears the logic
            // cache after this action runs.
            Logic.Delete(id);

            string type = HttpRequestBaseExtension.Query(HttpContext.Request, "type");
            if (type != null && type.ToLower() == "specialsection")
            {
                return DeleteSuccessMessage(GetModelDisplayName(typeof(SpecialSection)), Url.AdminAction("Manage", new { id = SuperordinateId }), false, false);
            }
            return DeleteSuccessMessage("栏目", Url.AdminAction("Manage", "Special"), false, false);
        }

        [NotSiteConstraintDataPurviewAttribute]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Sort(string sortJson)
        {
            // The posted JSON holds the sections with their new Order values. It is compared
            // against every sibling stored under the current SuperordinateId.
            var arr = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SpecialSection>>(sortJson);
            var allModel = Logic.GetMany(SearchParameters.CreateByRule(ModelTypeData.GetSuperordinateIdName(), SuperordinateId)).ToArray();
            // Only posted entries that match a stored id and have a changed Order are saved. For
            // example, stored A=1, B=2 with posted A=1, B=3 keeps just B. Posted ids that are not
            // among the siblings are dropped.
            var sortedModel = arr.Where(t => allModel.Any(th => ModelTypeData.GetIdValue(th) == ModelTypeData.GetIdValue(t) && t.Order != th.Order)).ToList();

            // The cache is cleared before the batch update, so later reads do not see the old
            // ordering.
            Logic.ClearCache();
            Logic.BatchUpdateSort(sortedModel);
            string type = HttpRequestBaseExtension.Query(HttpContext.Request, "type");
            if (type != null && type.ToLower() == "specialsection")
            {
                return SaveSuccessMessage(GetModelDisplayName(typeof(SpecialSection)), Url.AdminAction("Manage", new { id = SuperordinateId }), false);
            }
            return SaveSuccessMessage(GetModelDisplayName(typeof(SpecialSection)), this.Url.AdminAction("Manage", "Special"), false);
        }
        [AdminAuthorize("Special", "Manage")]
        [HttpGet]
        public ActionResult SpecialSectionList(int id)
        {
            SpecialSection model = Logic.GetEntity(c => c.SpecialSectionId == id);
            // The target controller name is "SpecialSection" followed by the mold type's string
            // form, so each mold type needs its own controller. hideSpecial is passed through to
            // that page.
            return RedirectToAdminAction("Manage", "SpecialSection" + model.ContentMold.MoldType, new { id = model.SpecialSectionId, hideSpecial = true });
        }

        [AdminAuthorize("Special", "Manage")]
        [HttpGet]
        public ActionResult Navigation()
        {
            return View();
        }

        #region SpecialSectionNavigation
        [AdminAuthorize("Special", "Manage")]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public ActionResult GetSpecialSectionList(int specialId, int specialSectionId, bool hideSpecial)
        {
            // AsEnumerable moves the projection into memory, so the display-column lookup and
            // Url.AdminAction run for each loaded entity instead of inside the data query.
            var query = from c in Logic.GetMany(c => c.SpecialId == specialId).AsEnumerable()
                        select new
                        {
                            text = ModelTypeData.GetDisplayColumnValue(c),
                            href = Url.AdminAction("Manage", "SpecialSection" + c.ContentMold.MoldType, new { id = c.SpecialSectionId, hideSpecial }),
                            active = c.SpecialSectionId == specialSectionId,
                            name = c.ContentMold.MoldType.ToString()
                        };
            return this.JsonNet(query);

        }
        #endregion

        #region 缓存
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteFileCache(int id)
        {
            var model = Logic.GetEntity(id);
            return SuccessMessage("删除缓存成功！", "", false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchDeleteFileCache(ICollection<int> ids)
        {
            foreach (var id in ids)
            {
                var model = Logic.GetEntity(id);
            }
            return SuccessMessage("批量删除缓存成功！", "", false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteFileCacheBackToManage(int id)
        {
            var model = Logic.GetEntity(id);
            return SuccessMessage("删除缓存文件成功！", "", false);
        }
        #endregion

        protected override void OnModifyExecuting(SpecialSection model)
        {
            // The mold cannot be changed on the edit form; Modify enforces the same rule on the
            // server side.
            InjectPropertyDynamicMetadata(c => c.MoldId, new DynamicPropertySetting() { ReadOnly = true });
            base.OnModifyExecuting(model);
        }

        protected override void OnDataChangedActionExecuted(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // The base handler runs before the cache is cleared.
            Logic.ClearCache();
        }

        protected override void OnEditExecuting(SpecialSection model)
        {
            InitContentNodeValue();
            base.OnEditExecuting(model);
        }

        private void InitContentNodeValue()
        {
            // These are the mold ids of nodes in the current site. The select list below offers
            // only those molds, so a section can use only a mold that the site's nodes already
            // use.
            var moldIds = _nodeLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId).Select(c => c.MoldId);
            var moldSelect = _contentMoldLogic.GetSelectListItems(c => moldIds.Contains(c.MoldId));
            // The filtered list becomes the data source for the MoldId field on the edit form.
            InjectDataSource(t => t.MoldId, moldSelect);
        }
    }
}

/*
 * Admin back-office controller for specials, built on a generic subordinate-entity controller that
 * supplies the shared create, modify, list, batch-update and hook machinery. Create and Modify
 * hand off to the base actions and then start a background update of the special's front-end route
 * URL. Single and batch actions switch the Enable flag, while Preview and the JSON endpoints read
 * specials and their sections for the grid, a grouped section picker and the sub-administrator
 * permission tree. The overridden hooks set up tag choices for the manage page and switch field
 * visibility by SpecialType for the edit and details pages. They also load the extend fields of
 * mold 1, bind extend content before saving, and clear the special and section caches after
 * data-changing actions.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Foundation.Compatible;
    using Foundation.Data;
    using Foundation.Mvc;
    using Foundation.Search;
    using Foundation.Security;
    using Foundation.Utilities;
    using Foundation.Web;
    using Foundation.WebGrid;
    using global::DradeZo.Infrastructure.ExtendMold;
    using Microsoft.AspNetCore.Http.Extensions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.Extensions.Logging;
    using Modules.ContentManage.Admin.BusinessLogic;
    using Modules.ContentManage.Admin.ViewModels;
    using Modules.ContentManage.Business;
    using Modules.ContentManage.Data;
    using Modules.ContentManage.Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SpecialController : AdminSubordinateController<Special, SpecialLogic>
    {
        /// <summary>
        /// Supplies extend field definitions by mold id for saving, editing and details display.
        /// </summary>
        private readonly SpecialExtendFieldLogic specialExtendFieldLogic;
        private readonly SpecialTagLogic specialTagLogic;
        /// <summary>
        /// Used here only for its cache, which is cleared together with Logic's cache after
        /// data-changing actions.
        /// </summary>
        private readonly SpecialSectionLogic specialSectionLogic;
        /// <summary>
        /// Builds the relative front-end URL of a special for Preview.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        public SpecialController(SpecialLogic logic,
            SpecialExtendFieldLogic specialExtendFieldLogic,
            SpecialTagLogic specialTagLogic,
            SpecialSectionLogic specialSectionLogic,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            ILogger<SpecialController> logger)
            : base(logic, logger)
        {
            this.specialExtendFieldLogic = specialExtendFieldLogic;
            this.specialTagLogic = specialTagLogic;
            this.specialSectionLogic = specialSectionLogic;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
        }

        [HttpGet]
        [AdminAuthorize("Edit")]
        public override ActionResult Create()
        {
            ViewBag.EditState = EditState.Create;

            // Enum.Parse throws unless the SpecialType query value names or numbers a SpecialType
            // member, so this page must be opened with that value; the two route templates are
            // prefilled so the required route fields start with a default.
            var superordinateId = SuperordinateId;
            var model = new Special
            {
                SpecialType = (SpecialType)Enum.Parse(typeof(SpecialType), Request.Get("SpecialType")),
                SpecialPageRoute = "{Identifier}{?_{pageid}}",
                SpecialSectionPageRouteRule = "{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}"
            };
            // Copies the current parent id into the new model so the saved special belongs to the
            // superordinate being managed.
            ModelTypeData.SetSuperordinateIdValue(model, superordinateId);

            // The edit hook runs before the title check, so a PageTitle it sets is kept and the
            // default title is used only when it left none.
            OnEditExecuting(model);
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "创建" + GetModelDisplayName(typeof(Special));
            }
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public override ActionResult Create(Special model)
        {
            var result = base.Create(model);
            // The route URL update runs after the base action has finished, and Task.Run starts it
            // without awaiting, so the response is returned without waiting for it to complete.
            Task.Run(async () =>
            {
                await Logic.AsyncUpdateSpecialRouteUrl(model);
            });
            return result;
        }

        [HttpGet]
        [AdminAuthorize("Edit")]
        public override ActionResult Modify(int id)
        {
            return base.Modify(id);
        }

        [DataChanged, ModifyAction]
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public override ActionResult Modify(Special model)
        {
            var result = base.Modify(model);
            // As in Create, the route URL is recomputed in the background after the base Modify
            // returns.
            Task.Run(async () =>
            {
                await Logic.AsyncUpdateSpecialRouteUrl(model);
            });
            return result;
        }

        [DataChanged, ActionLog("批量启用专题")]
        [AdminAuthorize("Edit")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Enable(ICollection<int> ids)
        {
            // The predicate picks the specials whose ids were posted and the member-init
            // expression sets only Enable; one id yields the single-item message, for example ids
            // {7}, and two or more yield the batch message.
            return BatchUpdate(site => ids.Contains(site.SpecialId), site => new Special { Enable = true }, ids.Count > 1 ? "批量启用成功！" : "专题启用成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteFileCache(int id)
        {
            var special = Logic.GetEntity(id);
            return SuccessMessage("删除缓存成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult BatchDeleteFileCache(ICollection<int> ids)
        {
            return SuccessMessage("批量删除缓存成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteFileCacheBackToManage(int id)
        {
            var special = Logic.GetEntity(id);
            return SuccessMessage("删除缓存文件成功！");
        }

        [DataChanged, ActionLog("启用专题")]
        [AdminAuthorize("Enable")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult EnableSpecial(int id)
        {
            // A missing id is skipped without error, and the success message with a link back to
            // Details is returned either way.
            var special = Logic.GetEntity(id);
            if (special != null)
            {
                special.Enable = true;
                Logic.Update(special);
                Logic.Save();
            }
            return SuccessMessage(GetModelDisplayName() + "启用成功！", Url.AdminAction("Details", new { id }));
        }

        [DataChanged, ActionLog("禁用专题")]
        [AdminAuthorize("Enable")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DisableSpecial(int id)
        {
            // Mirror of EnableSpecial: sets Enable to false and saves, and an unknown id still
            // gets the success message.
            var special = Logic.GetEntity(id);
            if (special != null)
            {
                special.Enable = false;
                Logic.Update(special);
                Logic.Save();
            }
            return SuccessMessage(GetModelDisplayName() + "禁用成功！", Url.AdminAction("Details", new { id }));
        }

        [DataChanged, ActionLog("批量禁用专题")]
        [AdminAuthorize("Enable")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Disable(ICollection<int> ids)
        {
            return BatchUpdate(site => ids.Contains(site.SpecialId), site => new Special { Enable = false }, ids.Count > 1 ? "批量禁用成功！" : "专题禁用成功！");
        }

        [HttpGet]
        [AdminAuthorize("Manage")]
        public ActionResult Preview(int id)
        {
            // Only enabled specials can be previewed; the relative special URL is prefixed with
            // the catalog domain, and disabled or missing ones yield 404.
            var special = Logic.GetEntity(id);
            if (special != null && special.Enable)
            {
                return Redirect(PathHelper.GetCatalogDomainContentUrl(Url, contentRouteUrlHelperExtend.SpecialUrl(special)));
            }

            return NotFound();
        }

        [DataChanged, NotSiteConstraintDataPurview, ValidateAntiForgeryToken, HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // The rules from SetListRules become the filter for the paged query, and the
            // operate-column purviews are worked out from the returned rows.
            var filter = SetListRules(searchParameters);
            var sources = Logic.GetPagedListByComplexFilter(searchParameters, filter);

            var operateColumnPurviews = GetOperateColumnPurviews(sources, gridActionPurviews);

            var result = GridResult.Create(sources, operateColumnPurviews);
            // When paging is turned off, page count 0 and index 1 are sent so the grid treats the
            // result as one unpaged list.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }
            return result;
        }

        [HttpPost, ValidateAntiForgeryToken, NotSiteConstraintDataPurview]
        public ActionResult GetSpecialSectionList(int nodeId, int moldId)
        {
            // If the request value is null, Convert.ToInt32 gives 0; a non-numeric value throws
            // FormatException.
            var pageIndex = Convert.ToInt32(Request.Get("pageIndex"));
            var models = Logic.GetSpecialSectionList(nodeId, moldId, pageIndex);
            // Each special becomes a group with its name as text and its sections as children
            // carrying id and text.
            var vdata = models.Select(x => new { text = x.SpecialName, children = x.SpecialSections.Select(s => new { id = s.SpecialSectionId, text = s.SpecialSectionName }) }).ToList();
            return JsonNet(new
            {
                pageCount = models.PageCount,
                totalItemCount = models.TotalItemCount,
                pageIndex = models.PageIndex,
                isFirstPage = models.IsFirstPage,
                isLastPage = models.IsLastPage,
                data = vdata
            }, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize
            });
        }

        /// <summary>
        /// 获取专题与专题栏目列表 用于子管理员授权
        /// </summary>
        /// <param name="keyValue">关键词 搜索</param>
        /// <param name="moldId">模型Id</param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview, DisableValidateAntiForgeryToken]
        public JsonResult GetPermissionMenuSpecialAndSections(string keyValue, int moldId)
        {
            // Only Content-type specials of the current site are listed; link specials never
            // appear in the permission tree.
            var siteId = SiteContext.Current.SiteId;
            Expression<Func<Special, bool>> filter = n => n.SiteId == siteId;
            filter = filter.And(c => c.SpecialType == SpecialType.Content);

            // The cache is cleared first so the list and its sections are read fresh.
            Logic.ClearCache();

            var result = Logic.GetMany(filter);
            var list = new List<SpecialSectionViewModel>();
            // Running node id shared by specials and sections, so a section's id follows its
            // parent's: special A with two sections gets 1, its sections 2 and 3, and the next
            // special gets 4.
            var i = 0;
            foreach (var special in result)
            {
                var itemModel = new SpecialSectionViewModel
                {
                    TreeParentNodeId = ++i,
                    ParentId = 0,
                    Name = special.SpecialName,
                    IconSkin = special.SpecialType.ToString(),
                    LinkUrl = Url.AdminAction("SpecialManage", "SpecialSection" + MoldType.Article, new { specialId = special.SpecialId })
                };

                var itemNameIsMatch = false;
                var itemSectionNameIsMatch = false;
                var isMatchMoldId = false;
                var isPost = false;
                // The special-name match is case-sensitive, while the section-name match lowers
                // both sides and ignores case.
                if (!string.IsNullOrEmpty(keyValue)) //存在关键词搜索
                {
                    isPost = true;
                    itemNameIsMatch = special.SpecialName.Contains(keyValue);
                    itemSectionNameIsMatch = special.SpecialSections.Any(c => c.SpecialSectionName.ToLower().Contains(keyValue.ToLower()));
                }

                if (moldId > 0)
                {
                    isMatchMoldId = special.SpecialSections.Any(c => c.MoldId == moldId);
                }

                // A special node is added when there is no keyword or its name or any section name
                // matches; when moldId is positive it must also own a section of that mold.
                // Example: keyword "news" matching one section name and moldId 0 adds the special.
                if ((itemNameIsMatch && !itemSectionNameIsMatch) || itemNameIsMatch || itemSectionNameIsMatch || !isPost)
                {
                    if (moldId > 0 && isMatchMoldId)
                        list.Add(itemModel);
                    else if (moldId <= 0)
                        list.Add(itemModel);
                }

                //sections里面有
                if ((special.SpecialSections.Any() && itemSectionNameIsMatch) || (!isPost && special.SpecialSections.Any()))
                {
                    //专题Id标识父节点
                    var parentId = i;

                    // Sections are narrowed by the same mold and case-insensitive keyword rules
                    // used for the match flags above, so only matching sections become child
                    // nodes.
                    IEnumerable<SpecialSection> sections = special.SpecialSections.Where(c => c.SpecialId == special.SpecialId);
                    if (moldId > 0)
                    {
                        sections = sections.Where(c => c.MoldId == moldId);
                    }
                    if (!string.IsNullOrEmpty(keyValue))
                    {
                        sections = sections.Where(c => c.SpecialSectionName.ToLower().Contains(keyValue.ToLower()));
                    }

                    foreach (var section in sections)
                    {
                        // Each section needs its ContentMold loaded; the mold type picks both the
                        // icon and the section controller name, and the section id is passed as
                        // specialId.
                        var itemSectionModel = new SpecialSectionViewModel
                        {
                            TreeParentNodeId = ++i,
                            ParentId = parentId,
                            Name = section.SpecialSectionName,
                            IconSkin = section.ContentMold.MoldType.ToString(),
                            MoldName = section.ContentMold.MoldName,
                            LinkUrl = Url.AdminAction("Manage", "SpecialSection" + section.ContentMold.MoldType.ToString(), new { specialId = section.SpecialSectionId, moldType = section.ContentMold.MoldType })
                        };
                        list.Add(itemSectionModel);
                    }
                }
            }
            // Checked and IndexUrl are never set in this method, so they carry the view model's
            // defaults.
            return Json(list.Select(c => new { c.TreeParentNodeId, c.ParentId, c.Name, c.Checked, c.IndexUrl, c.IconSkin, c.MoldName, c.LinkUrl }));
        }

        [DataChanged]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult BatchEnable(ICollection<int> ids)
        {
            // Same update as Enable, but it always reports the batch message whatever the id
            // count.
            return BatchUpdate(s => ids.Contains(s.SpecialId), s => new Special { Enable = true }, "批量启用成功！");
        }

        [DataChanged]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult BatchDisable(ICollection<int> ids)
        {
            // Same update as Disable, always with the batch message.
            return BatchUpdate(s => ids.Contains(s.SpecialId), s => new Special { Enable = false }, "批量禁用成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateAllSpecialRouteUrl()
        {
            // Recomputes the route URLs of every special in the current site synchronously, unlike
            // the background updates after Create and Modify, and answers with plain text.
            Logic.UpdateSiteSpecialRouteUrl(SiteContext.Current.SiteId);

            var result = new ContentResult();
            result.Content = "更新所有专题前台路径成功！";
            return result;
        }

        protected override void OnManageExecuting(int superordinateId)
        {
            // Tags of the current site become select items, with the tag name as text and the tag
            // id as value, and feed the choices for the Tags property.
            var tagList = specialTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            var inputControlData = new List<SelectListItem>();
            foreach (var tag in tagList)
            {
                inputControlData.Add(new SelectListItem
                {
                    Text = tag.TagName,
                    Value = tag.TagId.ToString()
                });
            }
            InjectDataSource(s => s.Tags, inputControlData);

            base.OnManageExecuting(superordinateId);
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            // Base handling runs first; then both caches are cleared so later reads of specials
            // and sections reload from storage.
            base.OnDataChangedActionExecuted(filterContext);

            Logic.ClearCache();
            specialSectionLogic.ClearCache();
        }

        protected override void BeforeModelSave(Special model)
        {
            // The mold id is forced to 1 before the extend fields of that mold are loaded, so
            // every saved special binds the same extend field set into ExtendContent.
            model.SpecialMoldId = 1;

            //初始化扩展字段
            var extendFields = specialExtendFieldLogic.GetMany(x => x.MoldId == model.SpecialMoldId).ToList();
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(extendFields);

            base.BeforeModelSave(model);
        }

        protected override void OnEditExecuting(Special model)
        {
            // Content specials keep both route fields and make them required; all other types hide
            // the route and view-path fields and require the link instead.
            if (model.SpecialType == SpecialType.Content)
            {
                InjectTypeDynamicMetadata(new DynamicTypeSetting
                {
                    DisplayName = "内容专题",
                });

                InjectPropertyDynamicMetadata(n => n.SpecialPageRoute, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionPageRouteRule, new DynamicPropertySetting { IsRequired = true });
            }
            else
            {
                InjectTypeDynamicMetadata(new DynamicTypeSetting
                {
                    DisplayName = "链接专题",
                });
                InjectPropertyDynamicMetadata(n => n.SpecialPageRoute, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionPageRouteRule, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialLink, new DynamicPropertySetting { IsRequired = true, ShowForDisplay = true, ShowForEdit = true });
            }

            //初始化扩展字段
            model.SpecialMoldId = 1;
            var extendFields = specialExtendFieldLogic.GetMany(x => x.MoldId == model.SpecialMoldId);
            // The fields are registered for the request, the stored ExtendContent is loaded into
            // the model's extend object, and the field attributes go into ViewData for the edit
            // form.
            specialExtendFieldLogic.InjectExtendFieldList(extendFields, HttpContext);
            model.ExtendContentObject.InitExtendContent(extendFields, model.ExtendContent);
            specialExtendFieldLogic.InjectExtendFieldAttributeList(ViewData, extendFields);

            base.OnEditExecuting(model);
        }

        protected override void OnDetailsExecuting(Special model)
        {
            // Follows OnEditExecuting, but also shows and requires Identifier for Content specials
            // and hides it for others; no field attributes are put into ViewData here.
            if (model.SpecialType == SpecialType.Content)
            {
                InjectTypeDynamicMetadata(new DynamicTypeSetting
                {
                    DisplayName = "内容专题",
                });

                InjectPropertyDynamicMetadata(n => n.SpecialPageRoute, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionPageRouteRule, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata(n => n.Identifier, new DynamicPropertySetting { ShowForDisplay = true, ShowForEdit = true, IsRequired = true });
            }
            else
            {
                InjectTypeDynamicMetadata(new DynamicTypeSetting
                {
                    DisplayName = "链接专题",
                });
                InjectPropertyDynamicMetadata(n => n.SpecialPageRoute, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionPageRouteRule, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.Identifier, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.SpecialViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialSectionViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
                InjectPropertyDynamicMetadata(n => n.SpecialLink, new DynamicPropertySetting { IsRequired = true, ShowForDisplay = true, ShowForEdit = true });
            }

            //初始化扩展字段
            model.SpecialMoldId = 1;
            // Extend fields for mold 1 are loaded and the stored ExtendContent is filled into the
            // model's extend object so the details view can show the values.
            var extendFields = specialExtendFieldLogic.GetMany(x => x.MoldId == model.SpecialMoldId);
            specialExtendFieldLogic.InjectExtendFieldList(extendFields, HttpContext);
            model.ExtendContentObject.InitExtendContent(extendFields, model.ExtendContent);

            base.OnDetailsExecuting(model);
        }
    }
}

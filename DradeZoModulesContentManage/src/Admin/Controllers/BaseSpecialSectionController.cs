/*
 * Lists, shows and deletes content items attached to special sections (topics) in the admin area,
 * for whatever content type TModel the derived controller picks. The GET actions fill ViewBag with
 * the section's or special's names and render a Razor view whose path is built from TModel's class
 * name. GetList first gathers SpecialSectionContent link rows by special, by section or by the
 * current site's special, then narrows them by mold. It joins those rows in memory to the TModel
 * table and applies one search rule, a sort and paging to fill a GridResult. Details and GetList
 * read the Logic property, which a derived class must assign first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class BaseSpecialSectionController<TModel, TViewModel, TLogic> : AdminBaseController
        where TModel : class, IContent, new()
        where TViewModel : class, ISpecialSectionContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// These injected logic objects and the manager provider are kept for the life of the
        /// controller; none of them is replaced after construction.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly SpecialLogic specialLogic;
        private readonly SpecialSectionContentLogic specialSectionContentLogic;
        private readonly SpecialSectionLogic specialSectionLogic;
        private readonly IManagerProvider managerProvider;

        public BaseSpecialSectionController(NodeLogic nodeLogic,
            SpecialLogic specialLogic,
            SpecialSectionContentLogic specialSectionContentLogic,
            SpecialSectionLogic specialSectionLogic,
            IManagerProvider managerProvider,
            ILogger<BaseSpecialSectionController<TModel, TViewModel, TLogic>> logger
        ) : base(logger)
        {
            this.nodeLogic = nodeLogic;
            this.specialLogic = specialLogic;
            this.specialSectionContentLogic = specialSectionContentLogic;
            this.specialSectionLogic = specialSectionLogic;
            this.managerProvider = managerProvider;
        }

        /// <summary>
        /// Reads the specialSectionId query value and defaults to 1 when it is absent, so
        /// "?specialSectionId=7" gives 7 and no value gives 1; Convert.ToInt32 throws on
        /// non-numeric text.
        /// </summary>
        public virtual int SuperordinateId => Convert.ToInt32(Request.Get("specialSectionId", "1"));

        /// <summary>
        /// The constructor never sets this, so a derived controller has to assign it before Details
        /// or GetList runs, or those actions throw NullReferenceException.
        /// </summary>
        protected TLogic Logic { get; set; }

        [AdminAuthorize("Special", "Manage")]
        [HttpGet]
        public ActionResult Manage(MoldType? moldType)
        {
            // The default title and display name apply only when a derived controller or filter
            // has not already set PageTitle.
            if (ViewBag.PageTitle == null)
            {
                var modelDisplayName = GetModelDisplayName(typeof(TViewModel));
                ViewBag.ModelDisplayName = modelDisplayName;
                ViewBag.PageTitle = "专题内容管理";
            }
            // The hidespecial value is passed to the view unchanged and only when it is non-empty.
            var hidespecial = Request.Get("hidespecial");
            if (!string.IsNullOrEmpty(hidespecial))
            {
                ViewBag.HideSpecial = hidespecial;
            }
            var specialsectionid = Request.Get("specialsectionid");
            var modelName = typeof(TModel).Name;
            // Without a specialsectionid the view gets no section, special or mold names; with
            // one, the id must match an existing section because the lookup result is dereferenced
            // directly.
            if (!string.IsNullOrEmpty(specialsectionid))
            {
                var specialSectionId = Convert.ToInt32(specialsectionid);
                var specialSection = specialSectionLogic.GetEntity(c => c.SpecialSectionId == specialSectionId);
                ViewBag.SectionName = specialSection.SpecialSectionName;
                ViewBag.SpecialName = specialSection.Special.SpecialName;
                ViewBag.SpecialId = specialSection.SpecialId;
                ViewBag.MoldName = modelName;
            }
            // For TModel Article this renders
            // ~/Admin/Views/ContentManage/SpecialSection/Article/Manage.cshtml with an empty
            // TViewModel as its model.
            return View("~/Admin/Views/ContentManage/SpecialSection/" + modelName + "/Manage.cshtml",
                new TViewModel());
        }

        [AdminAuthorize("Special", "Manage")]
        [HttpGet]
        public ActionResult SpecialManage()
        {
            if (ViewBag.PageTitle == null)
            {
                var modelDisplayName = GetModelDisplayName(typeof(TViewModel));
                ViewBag.ModelDisplayName = modelDisplayName;
                ViewBag.PageTitle = "专题内容管理";
            }
            var specialid = Request.Get("specialid");
            if (!string.IsNullOrEmpty(specialid))
            {
                var specialId = Convert.ToInt32(specialid);
                var special = specialLogic.GetEntity(c => c.SpecialId == specialId);
                ViewBag.SpecialId = specialId;
                // Collects the distinct MoldType values of every section in the special, so the
                // view can offer one entry per content type the special uses.
                ViewBag.MoldList = special.SpecialSections.Select(c => c.ContentMold.MoldType).Distinct();
                ViewBag.MoldType = typeof(TModel).Name;
                ViewBag.SpecialName = special.SpecialName;
                // The moldid query value is forwarded as raw text; GetList later parses it to
                // filter the grid.
                ViewBag.MoldId = Request.Get("moldid");
            }
            return View("~/Admin/Views/ContentManage/SpecialSection/" + typeof(TModel).Name + "/SpecialContentManage.cshtml", new TViewModel());
        }

        [AdminAuthorize("Special", "Manage")]
        [HttpGet]
        public ActionResult Details(int id = 0)
        {
            // The id is a SpecialSectionContentId, a link row, so it is resolved to that row's
            // ContentId before the content itself is loaded through Logic.
            var contentId = specialSectionContentLogic.GetEntity(c => c.SpecialSectionContentId == id).ContentId;
            var model = Logic.GetEntity(contentId);
            // A new AutoMapper configuration is built on every call; it copies members that share
            // a name from TModel to TViewModel.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TViewModel>()).CreateMapper();
            var target = mapper.Map<TModel, TViewModel>(model);
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "查看" + GetModelDisplayName(typeof(TModel));
            }
            // The author's nickname is looked up from the entity's Inputter name.
            ViewBag.AdminNickName = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);
            return View("~/Admin/Views/ContentManage/SpecialSection/" + typeof(TModel).Name + "/Details.cshtml",
                target);
        }

        [AdminAuthorize("Special", "Manage")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // Passes the link-row id to specialSectionContentLogic.Delete; this action does not
            // touch the TModel entity.
            specialSectionContentLogic.Delete(id);
            return SuccessMessage("删除" + GetModelDisplayName(typeof(TModel)) + "成功！", "", false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("BaseSpecialSection", "Delete")]
        public ActionResult BatchDelete(ICollection<int> ids)
        {
            specialSectionContentLogic.BatchDelete(ids);
            return BatchDeleteSuccessMessage(string.Empty, "", false);
        }

        [AdminAuthorize("Special", "Manage")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetList(PageSearchParameters searchParameters)
        {
            var sepcialSectionContentLogic = specialSectionContentLogic;
            List<SpecialSectionContent> specialSectionContents;
            // Link rows come from one of three sources in priority order: every section of the
            // given special, one given section, or else every section of the special belonging to
            // the current site.
            if (!string.IsNullOrEmpty(Request.Get("specialid")))
            {
                var specialId = Convert.ToInt32(Request.Get("specialid"));
                // The special cache is cleared before the special is read, so its SpecialSections
                // list comes from a fresh read.
                specialLogic.ClearCache();
                var special = specialLogic.GetEntity(c => c.SpecialId == specialId);
                var specialSectionIds = special.SpecialSections.Select(c => c.SpecialSectionId);
                specialSectionContents = sepcialSectionContentLogic.GetMany(c => specialSectionIds.Contains(c.SpecialSectionId)).ToList();
            }
            else
            {
                var specialSectionId = 0;
                if (!string.IsNullOrEmpty(Request.Get("specialsectionid")))
                {
                    specialSectionId = Convert.ToInt32(Request.Get("specialsectionid"));
                    specialSectionContents = sepcialSectionContentLogic.GetMany(c => c.SpecialSectionId == specialSectionId).ToList();
                }
                else
                {
                    specialLogic.ClearCache();
                    // When the current site has no special, an empty grid is returned at once.
                    var thisSpecial = specialLogic.GetEntity(c => c.SiteId == SiteContext.Current.SiteId);
                    if (thisSpecial == null)
                    {
                        return new GridResult();
                    }
                    // The site's special is fetched a second time here, with the same predicate,
                    // to read its section ids.
                    var specialSectionIds = specialLogic.GetEntity(c => c.SiteId == SiteContext.Current.SiteId).SpecialSections.Select(c => c.SpecialSectionId);
                    specialSectionContents = sepcialSectionContentLogic.GetMany(c => specialSectionIds.Contains(c.SpecialSectionId)).ToList();
                }
            }

            // The mold filter runs in memory on the materialized list; for example, moldid=3 keeps
            // only rows whose section's ContentMold.MoldId is 3.
            if (!string.IsNullOrEmpty(Request.Get("moldid")))
            {
                var moldId = Convert.ToInt32(Request.Get("moldid"));
                specialSectionContents = specialSectionContents
                    .Where(c => c.SpecialSection.ContentMold.MoldId == moldId).ToList();
            }
            // An empty list short-circuits to an empty GridResult with no page counts set.
            if (!specialSectionContents.Any())
            {
                return new GridResult();
            }
            var result = new GridResult();
            // Articles get their own branch because they are joined through DbContext.Articles and
            // also project the Content body, which other content types lack.
            if (typeof (TModel)==typeof(Article))
            {
                var infos = Logic.Repository.DbContext.Articles;
                // Since specialSectionContents is a List, this join is LINQ to Objects: the
                // article table is enumerated and matched in memory. ContentId in each row holds
                // the link id, not the article's id, and every row looks up its node, which needs
                // NodeId to have a value.
                var data = from a in specialSectionContents
                           join b in infos on a.ContentId equals b.ContentId
                           select new SpecialSectionArticleViewModel
                           {
                               BelongSection = a.SpecialSection,
                               ContentId = a.SpecialSectionContentId,
                               Title = b.Title,
                               Node = nodeLogic.GetEntity(b.NodeId.Value),
                               PublishTime = b.PublishTime,
                               ContentData = b,
                               Content = b.Content
                           };
                // Only the first rule of the first group is applied, and that group needs at least
                // one rule; a field not listed below leaves the data unfiltered.
                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                {
                    var rule = searchParameters.Where.Groups[0].Rules[0];
                    switch (rule.Field)
                    {
                        case "ContentId":
                            // int.Parse throws on non-numeric input, and the value is compared
                            // with the link id stored in ContentId.
                            var contenId = int.Parse(rule.Data);
                            data = data.Where(x => x.ContentId == contenId);
                            break;
                        case "Title":
                            // In memory, string.Contains is an ordinal, case-sensitive match, so
                            // "news" does not match "News".
                            data = data.Where(x => x.Title.Contains(rule.Data));
                            break;
                        case "Content":
                            // Rows with no body are dropped first so the Contains call never sees
                            // a null or empty Content; if none remain, the result is already
                            // empty.
                            data = data.Where(x => !string.IsNullOrEmpty(x.Content));
                            if (data.Any())
                            {
                                data = data.Where(x => x.Content.Contains(rule.Data));
                            }
                            break;
                        case "Intro":
                            data = data.Where(x => !string.IsNullOrEmpty(x.ContentData.Intro));
                            if (data.Any())
                            {
                                data = data.Where(x => x.ContentData.Intro.Contains(rule.Data));
                            }
                            break;
                        case "Inputter":
                            data = data.Where(x => x.ContentData.Inputter.Contains(rule.Data));
                            break;
                    }
                }

                // The sort column must name a public property of the row type, otherwise
                // Expression.Property throws; "PublishTime" yields x => (object)x.PublishTime.
                var order = GetOrderByExpression<SpecialSectionArticleViewModel>(searchParameters.SortColumn);
                // Any SortOrder other than exactly "asc", including null, sorts descending.
                data = searchParameters.SortOrder == "asc" ? data.OrderBy(order) : data.OrderByDescending(order);
                // The deferred join, filter and sort are only evaluated here, where the page is
                // cut from the sorted sequence.
                var pageData = data.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
                result.SetDataSource(pageData);
                result.PageCount = pageData.PageCount;
                result.PageIndex = pageData.PageIndex;
                result.TotalItemCount = pageData.TotalItemCount;
            }
            else
            {
                // Other content types join against TModel's own DbSet and build TViewModel rows
                // without a Content field.
                var infos = Logic.Repository.DbSet;
                var data = from a in specialSectionContents
                    join b in infos on a.ContentId equals b.ContentId
                    select new TViewModel
                    {
                        BelongSection = a.SpecialSection,
                        ContentId = a.SpecialSectionContentId,
                        Title = b.Title,
                        Node = nodeLogic.GetEntity(b.NodeId.Value),
                        PublishTime = b.PublishTime,
                        ContentData = b
                    };
                // The same single-rule filtering as for articles, minus the Content case, which is
                // ignored here like any unknown field.
                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                {
                    var rule = searchParameters.Where.Groups[0].Rules[0];
                    switch (rule.Field)
                    {
                        case "ContentId":
                            var contenId = int.Parse(rule.Data);
                            data = data.Where(x => x.ContentId == contenId);
                            break;
                        case "Title":
                            data = data.Where(x => x.Title.Contains(rule.Data));
                            break;
                        case "Intro":
                            data = data.Where(x => !string.IsNullOrEmpty(x.ContentData.Intro));
                            if (data.Any())
                            {
                                data = data.Where(x => x.ContentData.Intro.Contains(rule.Data));
                            }
                            break;
                        case "Inputter":
                            data = data.Where(x => x.ContentData.Inputter.Contains(rule.Data));
                            break;
                    }
                }

                var order = GetOrderByExpression<TViewModel>(searchParameters.SortColumn);
                data = searchParameters.SortOrder == "asc" ? data.OrderBy(order) : data.OrderByDescending(order);
                var pageData = data.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
                result.SetDataSource(pageData);
                result.PageCount = pageData.PageCount;
                result.PageIndex = pageData.PageIndex;
                result.TotalItemCount = pageData.TotalItemCount;
            }
            return result;
        }
        /// <summary>
        /// This override only delegates to the base controller's filter logic.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
        }
        /// <summary>
        /// Builds and compiles x =&gt; (object)x.columnName on each call, boxing value-type
        /// properties so that numbers, dates and strings can all share one Func&lt;T, object&gt;
        /// key selector.
        /// </summary>
        private Func<T, object> GetOrderByExpression<T>(string columnName)
        {
            var x = Expression.Parameter(typeof(T), "x");
            Expression getField = Expression.Convert(Expression.Property(x, columnName), typeof(object));
            return Expression.Lambda<Func<T, object>>(getField, x).Compile();
        }
    }
}

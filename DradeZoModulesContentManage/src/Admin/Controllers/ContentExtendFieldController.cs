/*
 * Admin actions for the extended fields attached to content molds, built on the generic cached
 * extend-field controller and its logic object. Deleting a field drops the logic's cache once the
 * record is gone. Listing runs the base behaviour unchanged, with its own set of attributes.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.Extensions.Logging;
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Search;
    using DradeZo.Foundation.Security;
    using DradeZo.Infrastructure.ExtendMold;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;
    using System.Collections.Generic;

    [LicensedModule("ContentManage")]
    [AdminAuthorize("ContentMold", "Manage")]
    [Area("ContentManage")]
    public class ContentExtendFieldController : CachedGenericExtendFieldController<
        ContentExtendField,
        ContentMold,
        ContentManageDbContext,
        GenericCachedRepository<ContentExtendField, ContentManageDbContext>
        >
    {
        public ContentExtendFieldController(
            CachedBaseExtendFieldLogic<ContentExtendField, ContentMold, ContentManageDbContext, GenericCachedRepository<ContentExtendField, ContentManageDbContext>> logic,
            ILogger<ContentExtendFieldController> logger)
            : base(logic, logger)
        {
        }

        [ValidateAntiForgeryToken]
        [DataChanged]
        [HttpPost]
        public override ActionResult Delete(int id)
        {
            // The delete runs first and the cache is cleared after it, so that later reads through
            // the cached repository do not keep serving the removed field.
            this.Logic.Delete(id);
            this.Logic.ClearCache();
            // Builds the success text from the model's display name, for example "删除" + name +
            // "成功！".
            return this.SuccessMessage("删除" + GetModelDisplayName() + "成功！");
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("ContentMold", "Manage")]
        [NotSiteConstraintDataPurview]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // The override adds nothing beyond the base result; it exists so this action carries
            // its own authorization and data-purview attributes.
            return base.GetList(searchParameters, gridActionPurviews);
        }
    }
}

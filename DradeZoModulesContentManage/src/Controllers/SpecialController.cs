/*
 * Serves the public page of a special topic. It loads the topic by id and answers 404 when the
 * topic is disabled. Otherwise it fills ViewBag with the navigation identifier, site id, page
 * title and a paging URL, and renders the topic's own template. The paging URL is built from the
 * topic's route pattern, with the optional page group turned into a plain segment. The topic's
 * extend content is loaded against the field definitions of its mold before the view reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Controllers
{
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [FrontPageAuthorize]
    [PreventCrossSite]
    public class SpecialController : FrontController
    {
        private readonly SpecialService specialService;
        private readonly SpecialExtendFieldLogic specialExtendFieldLogic;
        public SpecialController(SpecialService specialService, SpecialExtendFieldLogic specialExtendFieldLogic,IPowerCache powerCache,ILogger<SpecialController> logger)
            : base(powerCache,logger)
        {
            this.specialService = specialService;
            this.specialExtendFieldLogic = specialExtendFieldLogic;
        }

        ///<summary>
        ///专题首页
        ///</summary>
        [HttpGet]
        [ResponseCache(CacheProfileName="SpecialPage",VaryByHeader="content.index")]
        public ActionResult Index(int specialId)
        {
            Special special = specialService.GetEntity(specialId);
            ViewBag.NavigationIdentifier = new List<string> { special.Identifier };

            //未启用
            if (!special.Enable)
            {
                // A disabled topic gives a plain 404, the same answer as an unknown page.
                return NotFound();
            }

            //专区
            special.SpecialSections = special.SpecialSections.OrderBy(x => x.Order).ToList();
            // The sections were sorted by Order just above, so the view shows them in that order.
            // The title joins the topic name and the current site title with an underscore, as in
            // "Expo_News".
            ViewBag.SiteId = special.SiteId;
            ViewBag.PageTitle = special.SpecialName + "_" + HttpContext.GetCurrentSite().SiteTitle;

            //路由 分页URL
            string result = ContentRouteUrlHelper.AnalyzeSpecialRoute(special);
            //过滤掉分页路由的必选项，必须可选
            result =Regex.Replace(result, "{\\?(.*?){pageid}}", "$1{pageid}");
            // The regex unwraps the optional page group, so "{?p-{pageid}}" becomes "p-{pageid}"
            // and the {pageid} token is left for paging to fill. The result is then placed under
            // the configured special route prefix.
            ViewBag.PagingUrl = $"/{ContentManageConfig.Instance.SpecialRoutePrefix}/{result}";

            //特殊字段
            IEnumerable<SpecialExtendField> fieldDefines =specialExtendFieldLogic.GetMany(x => x.MoldId == special.SpecialMoldId);
            // Only field definitions whose MoldId equals the topic's SpecialMoldId are applied, so
            // the template gets the extra fields of this topic's mold.
            special.ExtendContentObject.InitExtendContent(fieldDefines, special.ExtendContent);

            return TemplateView(special.SpecialViewPath,special,true,true);
        }
    }
}

/*
 * Serves the public page of one section inside a special topic, with the same steps as the topic
 * page. It loads the section by id, answers 404 when the parent topic is disabled, fills ViewBag
 * and renders a template. Navigation lists the topic and section identifiers, and the title chains
 * the section, topic and site names. When the section has no view path of its own, it uses the
 * topic's section template. Unlike the topic page, it loads no extend fields.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Controllers
{
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [FrontPageAuthorize]
    [PreventCrossSite]
    public class SpecialSectionController : FrontController
    {
        private readonly SpecialSectionService specialSectionService;
        public SpecialSectionController(SpecialSectionService specialSectionService, IPowerCache powerCache, ILogger<SpecialSectionController> logger)
            : base(powerCache, logger)
        {
            this.specialSectionService = specialSectionService;
        }

        ///<summary>
        ///专区首页，这里不需要动态内容
        ///</summary>
        [ResponseCache(CacheProfileName = "SpecialPage", VaryByHeader = "content.index")]
        [HttpGet]
        public ActionResult Index(int specialSectionId)
        {
            SpecialSection specialSection = specialSectionService.GetEntity(specialSectionId);
            // The topic identifier comes first and the section identifier second, so navigation
            // can mark both the topic and the section inside it.
            ViewBag.NavigationIdentifier = new List<string>
            {
                specialSection.Special.Identifier,
                specialSection.Identifier
            };

            //未启用
            if (!specialSection.Special.Enable) return NotFound();

            //专题所属站点
            ViewBag.SiteId = specialSection.Special.SiteId;

            //标题
            ViewBag.PageTitle = specialSection.SpecialSectionName + "_" + specialSection.Special.SpecialName + "_" + HttpContext.GetCurrentSite().SiteTitle;

            //分页URL
            string result = ContentRouteUrlHelper.AnalyzeSpecialSectionRoute(specialSection);
            //过滤掉分页路由的必选项，必须可选
            result = Regex.Replace(result, "{\\?(.*?){pageid}}", "$1{pageid}");
            // As on the topic page, "{?p-{pageid}}" is rewritten to "p-{pageid}", so the page
            // number is a plain segment under the special route prefix.
            ViewBag.PagingUrl = $"/{ContentManageConfig.Instance.SpecialRoutePrefix}/{result}";

            // A null or empty section view path falls back to the parent topic's
            // SpecialSectionViewPath, so one template set on the topic can serve all of its
            // sections.
            string viewPath = String.IsNullOrEmpty(specialSection.SpecialSectionViewPath) ? specialSection.Special.SpecialSectionViewPath : specialSection.SpecialSectionViewPath;
            

            return TemplateView(viewPath,specialSection,true,true);
        }
    }
}

/*
 * Fills the exclusive-article caches at startup or whenever Init is called. Nothing happens unless
 * the global ContentManageConfig switch is on; then every site is checked and only sites whose own
 * content config also enables the feature get their caches set. A site with no config record
 * counts as disabled.
 */
using System.Linq;
using DradeZo.Modules.Common.Services;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// 签约文档缓存提供器
/// </summary>
public class ExclusiveArticleCacheProvider : IInjectedService
{
    private readonly ArticleLogic articleLogic;
    private readonly SiteService siteService;
    private readonly SiteContentManageConfigService siteContentManageConfigService;

    public ExclusiveArticleCacheProvider(SiteService siteService,
        ArticleLogic articleLogic,
        SiteContentManageConfigService siteContentManageConfigService)
    {
        this.siteService = siteService;
        this.articleLogic = articleLogic;
        this.siteContentManageConfigService = siteContentManageConfigService;
    }
    public void Init()
    {

        if (ContentManageConfig.Instance.EnableSignin)
        {
            var sites = siteService.GetAll();
            if (sites != null && sites.Any())
            {
                var logic = articleLogic;
                foreach (var site in sites)
                {
                    // One config query runs per site; a missing record yields false through the
                    // null-conditional and the ?? fallback.
                    var enableSignin = siteContentManageConfigService.GetEntity(v => v.SiteId == site.SiteId)?.EnableSignin ?? false;
                    if (enableSignin)
                    {
                        logic.SetExclusiveArticleCachesForSiteId(site.SiteId);
                    }
                }
            }
        }
    }
}

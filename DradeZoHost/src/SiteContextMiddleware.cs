/*
 * Runs at the start of each request and fills SiteContext.Current before the rest of the pipeline.
 * It picks the site by host name, then sets the logged-in administrator or member from the
 * authenticated principal's name. Principals in HostProviders.AdministratorRole are looked up as
 * administrators, and every other authenticated principal as a member. ManagerProvider,
 * SiteProvider and UserProvider read this context, so they give the intended results only after
 * this middleware has run.
 */
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Host.Providers;
using DradeZo.Modules.Common.Data;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Host
{
    /// <summary>
    /// 请求开始时填写 SiteContext：站点按请求的域名（子域名或绑定域名）找，找不到时为排序最前的启用站点；
    /// 已登录的管理员或会员取自登录身份（名称声明）
    /// </summary>
    public class SiteContextMiddleware
    {
        private readonly RequestDelegate next;

        public SiteContextMiddleware(RequestDelegate next)
        {
            this.next = next;
        }

        public async Task InvokeAsync(HttpContext context, CommonDbContext dbContext, IManagerProvider managerProvider, IUserProvider userProvider)
        {
            var host = context.Request.Host.Host;
            // Only enabled sites take part, ordered by Order then SiteId, so the fallback is the
            // first enabled site.
            var sites = dbContext.Sites.Where(s => s.Enable).OrderBy(s => s.Order).ThenBy(s => s.SiteId).ToList();
            // A host that matches no site falls back to the first enabled site; when no site is
            // enabled, the SiteContext site fields are not set.
            var site = sites.FirstOrDefault(s => SiteRouteAnalyzer.MatchesHost(s, host)) ?? sites.FirstOrDefault();
            var siteContext = SiteContext.Current;
            if (site != null)
            {
                siteContext.SiteId = site.SiteId;
                siteContext.SiteIdentifier = site.Identifier;
                siteContext.SiteSubdomain = site.Subdomain;
                siteContext.EnableCatalogDomain = site.EnableCatalogDomain;
            }
            var principal = context.User;
            if (principal?.Identity?.IsAuthenticated == true)
            {
                if (principal.IsInRole(HostProviders.AdministratorRole))
                {
                    // A disabled or unknown administrator leaves Admin unset, so SiteAuthorize
                    // treats the request as 未登录 even with a valid sign-in.
                    var administrator = dbContext.Administrators.FirstOrDefault(a => a.AdministratorName == principal.Identity.Name && a.Enable);
                    if (administrator != null)
                    {
                        siteContext.Admin = new AdminIdentity(administrator, administrator.IsSuperAdmin)
                        {
                            Roles = managerProvider.GetCurrentAdminRoleIds(administrator.AdministratorId),
                            SitePermissionSets = managerProvider.GetCurrentAdminSitePermissionSetIds(administrator.AdministratorId, true)
                        };
                    }
                }
                else
                {
                    // A name with no matching member row leaves User unset.
                    var user = userProvider.GetUserByUserName(principal.Identity.Name);
                    if (user != null)
                    {
                        siteContext.User = new UserIdentity(user);
                    }
                }
            }
            // The rest of the pipeline runs even when no site or identity was found.
            await next(context);
        }
    }
}

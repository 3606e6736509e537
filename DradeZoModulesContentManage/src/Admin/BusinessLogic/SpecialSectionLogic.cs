/*
 * Manages topic sections through a cached repository, with the site's topics taken from
 * SpecialLogic. It checks that a section identifier is not repeated across all sections of the
 * current site's topics. It recomputes a section's route by reading the row untracked, changing it
 * and saving it directly through the repository's DbContext.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Data;
using DradeZo.Foundation;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SpecialSectionLogic : CachedBaseLogic<SpecialSection, GenericCachedRepository<SpecialSection, ContentManageDbContext>>
    {
        public SpecialSectionLogic(GenericCachedRepository<SpecialSection, ContentManageDbContext> repository, SpecialLogic specialLogic) : base(repository)
        {
            this.specialLogic = specialLogic;
        }

        private readonly SpecialLogic specialLogic;


        /// <summary>
        /// 重写远程验证方法
        /// 栏目标识符不可重复
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override bool RemoteExists(SpecialSection entity, string propertyName)
        {
            // Uniqueness spans all topics of the current site, not only the section's own topic.
            var specialIds = specialLogic.GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(x => x.SpecialId);
            // Excludes the section itself, so saving an edit with an unchanged identifier does not
            // count as a clash.
            var identifierList = GetMany(x => specialIds.Contains(x.SpecialId) && x.SpecialSectionId != entity.SpecialSectionId).Select(x => x.Identifier);
            // True means the identifier is taken. Example: another section of the site with
            // identifier "news" makes RemoteExists return true for "news".
            return identifierList.Contains(entity.Identifier);
        }


        /// <summary>
        /// 更新专题栏目路由地址；
        /// 注：（Get方法加入了缓存，所以需要在当前逻辑层添加Update改变数据库）
        /// </summary>
        /// <param name="specialSection"></param>
        public void UpdateSpecialSectionRouteUrl(SpecialSection specialSection)
        {
            specialSection = Repository.DbContext.Set<SpecialSection>().AsNoTracking().FirstOrDefault(x => x.SpecialSectionId == specialSection.SpecialSectionId);
            // Route is built from the stored row, unresolved rule variables are emptied and the
            // result is lowercased.
            specialSection.SpecialSectionRouteUrl =
                ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(ContentRouteUrlHelper.AnalyzeSpecialSectionRoute(specialSection)).ToLower();
            // Update attaches the untracked instance as modified, so Save writes all its columns,
            // not only the route.
            Repository.DbSet.Update(specialSection);
            Repository.Save();
        }
    }
}

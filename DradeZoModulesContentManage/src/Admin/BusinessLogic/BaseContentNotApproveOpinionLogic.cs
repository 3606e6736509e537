/*
 * Suggests rejection reasons the signed-in administrator has written before, most-used first,
 * filtered by a text fragment. The entity type is fixed by subclasses, and the records come from
 * the repository handed to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 没有通过审核原因业务逻辑基类
    /// </summary>
    public class BaseContentNotApproveOpinionLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>
        where T : class, IContentNotApproveOpinion, new()
    {
        public BaseContentNotApproveOpinionLogic(GenericRepository<T, ContentManageDbContext> repository) : base(repository)
        {
        }
        /// <summary>
        /// 不通过审核的原因列表
        /// </summary>
        public IEnumerable<string> NotApproveOpinionList(string notApproveOpinion = "")
        {
            // The empty default filter matches every reason, because Contains("") is true.
            // Identical texts are grouped, ranked by count and cut to ten, so reasons A used three
            // times and B used five give B, A.
            return GetAll()
                .Where(a => a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId &&
                            a.NotApproveOpinion.Contains(notApproveOpinion)).GroupBy(c => c.NotApproveOpinion)
                .Select(c => new { c.Key, Count = c.Count() })
                .OrderByDescending(c => c.Count)
                .Select(c => c.Key).Take(10).ToList();
        }
    }
}

/*
 * Suggests reasons for rejecting content by ranking the current administrator's past not-approve
 * opinions by how often each was used, building on a generic repository-backed logic base.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class BaseContentAuditProcessNotApproveOpinionLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>
        where T : class, IContentAuditProcessNotApproveOpinion, new()
    {
        public BaseContentAuditProcessNotApproveOpinionLogic(GenericRepository<T, ContentManageDbContext> repository) : base(repository)
        {

        }

        /// <summary>
        /// 不通过原因推荐
        /// </summary>
        /// <param name="notApproveOpinion">不通过原因，可能中间包含要找的值</param>
        public IEnumerable<string> NotApproveOpinionList(string notApproveOpinion="")
        {
            // Keeps only the signed-in administrator's records whose opinion contains the given
            // text, groups identical opinions and returns the ten most frequent; for example,
            // three "Spam" and one "Off-topic" put Spam first.
            var query = GetAll()
                .Where(a => a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId)
                .Where(a => a.NotApproveOpinion.Contains(notApproveOpinion))
                .GroupBy(c => c.NotApproveOpinion)
                .Select(c => new
                {
                    c.Key,
                    Count = c.Count(),
                }).OrderByDescending(c => c.Count).Select(c => c.Key).Take(10);

            // ToList runs the query here, so callers get a finished list rather than a deferred
            // query.
            return query.ToList();
        }



        public virtual IContent GetModelByContentId(int contentId)
        {
            return new object() as IContent;
        }
    }
}

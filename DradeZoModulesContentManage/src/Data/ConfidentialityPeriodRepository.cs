/*
 * Cached repository for ConfidentialityPeriod rows in ContentManageDbContext. Each delete reloads
 * the period together with its Archives before the base class removes it, and batch deletion
 * routes every id through that Delete, clearing the cache after each one.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// 保密期限表存储库
    /// </summary>
    public class ConfidentialityPeriodRepository : GenericCachedRepository<ConfidentialityPeriod, ContentManageDbContext>
    {
        public ConfidentialityPeriodRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
        {
            
        }


        #region Action

        /// <summary>
        /// 批量删除实体
        /// </summary>
        /// <param name="ids">实体Id</param>

        public override void BatchDelete(ICollection<int> ids)
        {
            foreach (var id in ids)
            {
                // A key-only stub whose sole job is to carry the id into Delete, which fetches the
                // real row.
                ConfidentialityPeriod entity = new ConfidentialityPeriod() { ConfidentialityPeriodId = id };
                Delete(entity);
                ClearCache();
            }
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="entity">删除的实体对象</param>

        public override void Delete(ConfidentialityPeriod entity)
        {
            // The tracked period with its Archives replaces the stub. If no row has that id,
            // SingleOrDefault returns null and that null goes on to base.Delete.
            entity = DbContext.ConfidentialityPeriods.Include(tc => tc.Archives).SingleOrDefault(tc => tc.ConfidentialityPeriodId == entity.ConfidentialityPeriodId);
            base.Delete(entity);
            ClearCache();
        }

        #endregion
    }
}

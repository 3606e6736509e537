/*
 * Cached repository for EmergencyLevel rows in ContentManageDbContext. Each delete reloads the
 * level together with its Archives before the base class removes it, and batch deletion routes
 * every id through that Delete, clearing the cache after each one.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// 紧急级别表存储库
    /// </summary>
    public class EmergencyLevelRepository : GenericCachedRepository<EmergencyLevel, ContentManageDbContext>
    {
        public EmergencyLevelRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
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
                EmergencyLevel entity = new EmergencyLevel() { EmergencyLevelId = id };
                Delete(entity);
                ClearCache();
            }
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="entity">删除的实体对象</param>

        public override void Delete(EmergencyLevel entity)
        {
            // The tracked level with its Archives replaces the stub. When no row matches,
            // SingleOrDefault returns null and that null reaches base.Delete.
            entity = DbContext.EmergencyLevels.Include(tc => tc.Archives).SingleOrDefault(tc => tc.EmergencyLevelId == entity.EmergencyLevelId);
            base.Delete(entity);
            ClearCache();
        }

        #endregion
    }
}

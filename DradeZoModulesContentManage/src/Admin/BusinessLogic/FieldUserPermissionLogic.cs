/*
 * Reads and bulk-saves FieldUserPermission rows for a content model through a cached repository,
 * and clears the cache after each batch insert.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Administration;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 字段权限配方业务类
    /// </summary>
    public class FieldUserPermissionLogic:CachedBaseLogic<FieldUserPermission, GenericCachedRepository<FieldUserPermission, ContentManageDbContext>>
    {
        public FieldUserPermissionLogic(GenericCachedRepository<FieldUserPermission, ContentManageDbContext> repository)
            : base(repository)
        {

        }




        /// <summary>
        /// 获取字段权限
        /// </summary>
        /// <param name="moldId"></param>
        /// <returns></returns>
        public IEnumerable<FieldUserPermission> GetFieldUserPermissions(int moldId)
        {
            // Only the model filter is applied, so every stored row with that moldId is returned.
            var predicate = PredicateBuilder.True<FieldUserPermission>();
            predicate = predicate.And(pi => pi.MoldId == moldId);
            return GetMany(predicate);
        }

        /// <summary>
        /// 批量添加字段权限
        /// </summary>
        /// <param name="fieldUserPermission"></param>
        public void BatchCreate(IList<FieldUserPermission> fieldUserPermission)
        {
            // The whole list is added and committed in one Save call, and ClearCache follows the
            // save so the cache does not keep the rows from before the insert.
            Repository.AddRange(fieldUserPermission);
            Repository.Save();
            ClearCache();
        }
    }
}

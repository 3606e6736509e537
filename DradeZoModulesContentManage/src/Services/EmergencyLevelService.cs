/*
 * Provides cached lookups of emergency levels: a name by id and a short list ordered by the Order
 * column.
 */
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    public class EmergencyLevelService : CachedBaseService<EmergencyLevel, ContentManageDbContext>
    {
        public EmergencyLevelService(GenericCachedRepository<EmergencyLevel, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
        /// <summary>
        /// Id 0 returns without a lookup, and a missing record also gives an empty string, so
        /// callers never receive null.
        /// </summary>
        public string GetEmergencyLevelName(int emergencyLevelId)
        {
            if (emergencyLevelId == 0) return string.Empty;
            var model = GetEntity(emergencyLevelId);
            return model?.EmergencyLevelName ?? string.Empty;
        }
        /// <summary>
        /// Takes up to count levels, ten by default, with no filter.
        /// </summary>
        public IEnumerable<EmergencyLevel> GetList(int count = 10)
        {
            return GetList(count, PredicateBuilder.True<EmergencyLevel>(), "Order");
        }
    }
}

/*
 * Provides cached lookups of undertaking offices: a name by id and a short list ordered by the
 * Order column.
 */
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    public class UndertakeOfficeService : CachedBaseService<UndertakeOffice, ContentManageDbContext>
    {
        public UndertakeOfficeService(GenericCachedRepository<UndertakeOffice, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
        /// <summary>
        /// Id 0 returns without a lookup, and a missing record also gives an empty string, so
        /// callers never receive null.
        /// </summary>
        public string GetUndertakeOfficeName(int undertakeOfficeId)
        {
            if (undertakeOfficeId == 0) return string.Empty;
            var model = GetEntity(undertakeOfficeId);
            return model?.UndertakeOfficeName ?? string.Empty;
        }
        /// <summary>
        /// Takes up to count offices, ten by default, with no filter.
        /// </summary>
        public IEnumerable<UndertakeOffice> GetList(int count = 10)
        {
            return GetList(count, PredicateBuilder.True<UndertakeOffice>(), "Order");
        }
    }
}

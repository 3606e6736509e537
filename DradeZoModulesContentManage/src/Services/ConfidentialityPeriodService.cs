/*
 * Looks up confidentiality periods through a cached base service, turning an id into its display
 * name and listing periods sorted by their Order column.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 保密期限业务逻辑类
    /// </summary>
    public class ConfidentialityPeriodService : CachedBaseService<ConfidentialityPeriod, ContentManageDbContext>
    {
        public ConfidentialityPeriodService(GenericCachedRepository<ConfidentialityPeriod, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {

        }
        /// <summary>
        /// 获取保密期限名称
        /// </summary>
        /// <param name="confidentialityPeriodId">保密期限编号</param>
        /// <returns>保密期限名称</returns>
        public string GetConfidentialityPeriodName(int confidentialityPeriodId)
        {
            // Id 0 returns an empty string without touching the cache or database; an unknown id
            // also yields an empty string, never null.
            if (confidentialityPeriodId == 0)
            {
                return string.Empty;
            }

            var confidentialityPeriod = GetEntity(confidentialityPeriodId);

            return confidentialityPeriod?.ConfidentialityPeriodName ?? string.Empty;
        }

        /// <summary>
        /// 得到保密期限列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ConfidentialityPeriod> GetList(int count = 10)
        {

            // No filter is applied beyond always-true; count goes to the base GetList with Order
            // as the sort text, defaulting to 10.
            return GetList(count, PredicateBuilder.True<ConfidentialityPeriod>(), "Order");
        }

    }
}

/*
 * Looks up confidentiality levels through a cached base service, turning an id into its display
 * name and listing levels sorted by their Order column.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 保密级别业务逻辑类
    /// </summary>
    public class ConfidentialityLevelService : CachedBaseService<ConfidentialityLevel, ContentManageDbContext>
    {
        public ConfidentialityLevelService(GenericCachedRepository<ConfidentialityLevel, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {

        }
        /// <summary>
        /// 获取保密级别名称
        /// </summary>
        /// <param name="confidentialityLevelId">保密级别编号</param>
        /// <returns>保密级别名称</returns>
        public string  GetConfidentialityLevelName(int confidentialityLevelId)
        {
            // Id 0 returns an empty string without a lookup; an id with no matching entity also
            // gives an empty string, so callers never get null.
            if(confidentialityLevelId == 0)
            {
                return string.Empty;
            }

            var confidentialityLevel = GetEntity(confidentialityLevelId);

            return confidentialityLevel?.ConfidentialityLevelName ?? string.Empty;
        }

        /// <summary>
        /// 得到保密级别列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ConfidentialityLevel> GetList(int count = 10)
        {

            // The always-true predicate keeps every level; count is passed on to the base GetList,
            // sorted by Order, with 10 as the default.
            return GetList(count, PredicateBuilder.True<ConfidentialityLevel>(), "Order");
        }

    }
}

/*
 * Maps administrators to the Weibo accounts they may use, reading the current administrator from
 * SiteContext.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Weibo.Data;
using DradeZo.Modules.Weibo.Models;

namespace DradeZo.Modules.Weibo.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员与微博账号关系的业务逻辑
    /// </summary>
    public class WeiboAccountRelationLogic : BaseLogic<WeiboAccountRelation, GenericRepository<WeiboAccountRelation, WeiboDbContext>>, IInjectedService
    {
        public WeiboAccountRelationLogic(GenericRepository<WeiboAccountRelation, WeiboDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 当前管理员可使用的微博账号Id；超级管理员不受限，返回 null
        /// </summary>
        public List<int> GetAuthorizedWeiboAccountIds()
        {
            var admin = SiteContext.Current.Admin;
            // Null and an empty list mean different things to callers: null lifts the restriction,
            // while empty allows no account.
            if (admin.IsSuperAdmin) return null;
            return GetMany(x => x.AdministratorId == admin.AdministratorId).Select(x => x.WeiboAccountId).ToList();
        }
    }
}

/*
 * Lists and reads Weibo accounts for the current site. The account list is narrowed further by
 * WeiboAccountRelationLogic to the accounts the current administrator may use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Weibo.Data;
using DradeZo.Modules.Weibo.Models;

namespace DradeZo.Modules.Weibo.Admin.BusinessLogic
{
    /// <summary>
    /// 微博账号的业务逻辑
    /// </summary>
    public class WeiboAccountLogic : BaseLogic<WeiboAccount, GenericRepository<WeiboAccount, WeiboDbContext>>, IInjectedService
    {
        private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;

        public WeiboAccountLogic(GenericRepository<WeiboAccount, WeiboDbContext> repository, WeiboAccountRelationLogic weiboAccountRelationLogic) : base(repository)
        {
            this.weiboAccountRelationLogic = weiboAccountRelationLogic;
        }

        /// <summary>
        /// 当前站点中当前管理员可使用、授权未过期的正常账号
        /// </summary>
        public IEnumerable<SelectListItem> GetAuthorizeWeiboAccountListItems()
        {
            var siteId = SiteContext.Current.SiteId;
            // The time is read once, so the whole query compares expiry against the same moment.
            var now = DateTime.Now;
            var accounts = GetMany(x => x.IsAuthorize && x.SiteId == siteId && x.AccessTokenExpiresDate > now && x.WeiboAccountState == WeiboAccountState.Normal);
            var ids = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            // Null means a super administrator and applies no filter. An empty list filters out
            // every account.
            if (ids != null) accounts = accounts.Where(x => ids.Contains(x.WeiboAccountId));
            // Each item's value is the account id as a string, and its text is the account name.
            return accounts.ToList().Select(x => new SelectListItem(x.Name, x.WeiboAccountId.ToString())).ToList();
        }

        /// <summary>
        /// 账号的授权码；授权未通过或已过期时为 null
        /// </summary>
        public string GetWeiboAccountAuthorizationToken(int weiboAccountId)
        {
            var account = GetEntity(weiboAccountId);
            // Expiry uses <=, so a token expiring at exactly the current moment counts as expired,
            // matching the > test in the list query.
            if (account == null || !account.IsAuthorize || account.AccessTokenExpiresDate <= DateTime.Now) return null;
            return account.AccessToken;
        }
    }
}

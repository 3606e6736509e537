/*
 * Queries SigninLog records over a plain repository, using SiteContext for the current user and
 * site and the user provider for nicknames. The current-user list and the GetMyInfoFilter override
 * keep only that user's enabled records with a content id; the per-content list covers all users
 * and fills in display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 签到服务
    /// </summary>
    public class SigninLogService : BaseService<SigninLog, GenericRepository<SigninLog, ContentManageDbContext>>
    {
        private readonly IUserProvider userProvider;

        public SigninLogService(GenericRepository<SigninLog, ContentManageDbContext> repository, IUserProvider userProvider)
            : base(repository)
        {
            this.userProvider = userProvider;
        }

        /// <summary>
        /// Without a signed-in user an empty list is returned; otherwise the order string is passed
        /// as given, together with outCount, to GetPagedList.
        /// </summary>
        public IEnumerable<SigninLog> GetCurrentUserSigninLogList(int outCount, string title = null,
            string order = "IsSignin desc,SigninDeadlines desc")
        {
            var user = SiteContext.Current.User;
            if (user != null)
            {
                var predicate = PredicateBuilder.True<SigninLog>();
                predicate = predicate.And(x => x.Enabled && x.UserId == user.Id && x.ContentId!=null);
                if (!string.IsNullOrEmpty(title))
                {
                    // The title condition is added only for non-empty input, so a null or empty
                    // title adds no condition.
                    predicate = predicate.And(x => x.Title.Contains(title));
                }
                return GetPagedList(outCount, predicate, order);
            }

            return new List<SigninLog>();
        }

        public IEnumerable<SigninLog> GetSigninUserList(int contentId)
        {
            var list = GetMany(n => n.Enabled && n.ContentId == contentId).ToList();
            var userIds = list.Select(n => n.UserId).ToArray();
            // Users come from one batch call; a log whose user is not found keeps the UserName it
            // was loaded with.
            var users = userProvider.GetUsersByUserIds(userIds);
            foreach (var item in list)
            {
                var user = users.FirstOrDefault(n => n.UserId == item.UserId);
                if (user == null)
                    continue;
                item.UserName = user.NickName;
            }
            // Orders by IsSignin descending, then by SigninTime ascending within equal IsSignin
            // values.
            return list.OrderByDescending(n => n.IsSignin).ThenBy(n => n.SigninTime);
        }

        public override System.Linq.Expressions.Expression<Func<SigninLog, bool>> GetMyInfoFilter()
        {
            var predicate = PredicateBuilder.True<SigninLog>();
            var user = SiteContext.Current.User;
            if (user == null) return predicate;

            // Two steps: first the current user's content ids above zero, then only those that
            // belong to an article of the current site; the filter keeps the user's enabled logs
            // whose content id is in that second list.
            var contentIds = GetAll().Where(pi => pi.UserId == user.Id&&pi.ContentId>0).Select(pi => pi.ContentId).ToList();
            var currentIds = Repository.DbContext.Articles.Where(v => v.BelongSiteId == SiteContext.Current.SiteId&&contentIds.Contains(v.ContentId))
                .Select(pi => pi.ContentId).ToList();
            if (user != null) predicate = predicate.And(x => x.Enabled && x.UserId == user.Id&&x.ContentId!=null&&currentIds.Contains(x.ContentId.Value));

            return predicate;
        }
    }
}

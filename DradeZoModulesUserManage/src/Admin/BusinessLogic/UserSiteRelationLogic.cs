/*
 * Reads the UserSiteRelation rows that tie users to sites: it lists a site's user ids or users,
 * and checks a user's per-site lock flag.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    /// <summary>
    /// 用户和网站的关系
    /// </summary>
    public class UserSiteRelationLogic : BaseLogic<UserSiteRelation, GenericRepository<UserSiteRelation, CommonDbContext>>
    {
        public IEnumerable<int> GetUserIdsBySiteId(int siteId)
        {
            return GetMany(pi => pi.SiteId == siteId).Select(v => v.UserId);
        }
        public IEnumerable<User> GetUserBySiteId(int? siteId)
        {
            // siteId is read with .Value, so callers must pass a value; the rows are loaded with
            // ToList before each User navigation property is read.
            var list = GetMany(pi => pi.SiteId == siteId.Value).ToList();
            return list.Select(pi => pi.User);
        }
        public bool CheckLocked(int userId, int siteId)
        {
            var userSiteRelation = GetEntity(pi => pi.SiteId == siteId && pi.UserId == userId);
            // A user with no relation row for the site has no lock recorded, so this returns false.
            return userSiteRelation != null && userSiteRelation.Locked;
        }
    }

}

/*
 * Serves user, site-membership and user-group data through IUserProvider. Each method creates a
 * fresh logic object, so only the constant key name is shared between calls. Some site queries
 * take the site id as an argument, while others read SiteContext.Current.SiteId. Mini-program
 * authentication takes two steps: GetUserByWeixinMiniProgramLoginInfoKey finds a user by the key
 * sent with the request, and CheckUserByWeixinMiniProgramLoginInfoKey asks WeChat to verify that
 * user's stored session data and returns a WeixinMiniProgramUserStatus.
 */
using DradeZo.Foundation.Mvc; using DradeZo.Foundation.Principal; using DradeZo.Foundation.Web; using DradeZo.Modules.Common; using DradeZo.Modules.Common.Models; using System.Collections.Generic; using System.Linq; using System.Web.Mvc; using DradeZo.Foundation.Config; using DradeZo.Foundation.Utilities; using Senparc.Weixin.WxOpen.AdvancedAPIs.WxApp; using System.Web;
#nullable enable
namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class UserProvider : IUserProvider
    {
        /// <summary>
        /// 微信小程序鉴权
        /// </summary>
        public const string WeixinMiniProgramLoginInfoKey = "WeixinMiniProgramLoginInfoKey";

        public IUser GetUserByUserId(int userId)
        {
            return new UserLogic().GetEntity(pi => pi.Id == userId);
        }

        public IEnumerable<IUser> GetUsersByUserIds(int[] userIds)
        {
            // An empty userIds array matches no user, and duplicate ids have no effect.
            return new UserLogic().GetMany(pi => userIds.Contains(pi.Id));
        }

        public IUser GetUserByUserName(string userName)
        {
            return new UserLogic().GetEntity(pi => pi.UserName == userName);
        }

        public IEnumerable<SelectListItem> GetSiteUserList(int siteId)
        {
            // Builds options with the nickname as text and the user id as value.
            return new UserSiteRelationLogic().GetUserBySiteId(siteId).BuildList(x => x.NickName, x => x.Id);
        }

        public int GetSiteUserCount(int siteId)
        {
            return new UserSiteRelationLogic().Count(x => x.SiteId == siteId);
        }

        public IEnumerable<int> GetSiteUserIds(int siteId)
        {
            return new UserSiteRelationLogic().GetUserIdsBySiteId(siteId);
        }

        public IEnumerable<IUser> GetUserListBySiteId(int? siteId)
        {
            return new UserSiteRelationLogic().GetUserBySiteId(siteId);
        }

        public IEnumerable<SelectListItem> GetUsersByUserIdsAndSiteId(int[] userIds, int siteId)
        {
            // Collects the ids from userIds that already have a relation to the current request's
            // site.
            var siteUserIds = new UserSiteRelationLogic()
                .GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && userIds.Contains(pi.UserId))
                .Select(v => v.UserId);
            // Returns every user outside that set. For example, with userIds {1, 2, 3} and only 2
            // related to the current site, every user except 2 is listed.
            return new UserLogic().GetMany(pi => !siteUserIds.Contains(pi.Id)).BuildList(x => x.NickName, x => x.Id);
        }

        public IEnumerable<SelectListItem> GetSiteUserGroupList(ICollection<int> ids)
        {
            // Limits the list to the current site's groups and pre-selects those whose id is in
            // ids.
            return new UserGroupLogic().GetMany(x => x.SiteId == SiteContext.Current.SiteId).BuildList(x => x.UserGroupName, x => x.UserGroupId, x => ids.Contains(x.UserGroupId));
        }

        public int GetCurrentUserId()
        {
            return new UserLogic().GetCurrentUserId();
        }

        public IEnumerable<SelectListItem> GetSiteUserGroupList()
        {
            return new UserGroupLogic().GetMany(x => x.SiteId == SiteContext.Current.SiteId).BuildList(x => x.UserGroupName, x => x.UserGroupId);
        }

        public IEnumerable<IUser> GetSelectListItems()
        {
            return new UserLogic().GetAll();
        }

        public List<int> GetUserGroupIds(int userId)
        {
            var user = new UserLogic().GetEntityAsNoTracking(x => x.Id == userId);
            var result = new List<int>();
            // Starts as an empty list, so a user with no groups gets an empty result.
            if (user.UserGroups.Any())
            {
                result = user.UserGroups.Select(x => x.UserGroupId).ToList();
            }
            return result;
        }

        public string GetUserGroupName(int userId)
        {
            var user = new UserLogic().GetEntityAsNoTracking(x => x.Id == userId);
            var result = string.Empty;
            if (user.UserGroups.Any())
            {
                // Takes whichever group name the collection yields first. A user with no groups
                // gets string.Empty.
                result = user.UserGroups.Select(x => x.UserGroupName).First();
            }
            return result;
        }

        public IUser GetCurrentUserInfo()
        {
            var userLogic = new UserLogic();
            // Resolves the current user's id first, then loads that user with the same logic
            // object.
            var currentUserId = userLogic.GetCurrentUserId();
            return userLogic.GetEntity(currentUserId);
        }

        public void BatchUpdateByDepartmentId(int? oldDepartmentId, int? newDepartmentId)
        {
            // Moves every user whose DepartmentId equals oldDepartmentId to newDepartmentId in one
            // batch. The initializer sets only DepartmentId.
            new UserLogic().BatchUpdate(user => user.DepartmentId == oldDepartmentId, user => new User { DepartmentId = newDepartmentId });
        }

        public int CountByDepartmentId(int departmentId) => new UserLogic().Count(o => o.DepartmentId == departmentId);

        public void AddDefaultUserGroup(int siteId)
        {
            UserGroupLogic userGroupLogic = new UserGroupLogic();
            UserGroup userGroup = new UserGroup()
            {
                SiteId = siteId,
                UserGroupName = "默认会员组",
                Description = "默认会员组",
                CreateTime = System.DateTime.Now,
            };
            // The group is added before the config below is built, because the config reads
            // userGroup.UserGroupId as its default group.
            userGroupLogic.Add(userGroup);

            SiteUserConfigLogic siteUserConfigLogic = new SiteUserConfigLogic();
            // Each new site gets a birthday greeting, a no-birthday message, no display effect,
            // and the group just created as its default.
            SiteUserConfig siteUserConfig = new SiteUserConfig()
            {
                SiteId = siteId,
                Greetings = "您好，今天是您的生日，在这个美丽的日子里，祝您：生日快乐！家庭幸福！吉祥安康！",
                NoBirthday = "今日无人生日！",
                DisplayEffect = DisplayEffect.None,
                DefaultUserGroupId = userGroup.UserGroupId
            };
            siteUserConfigLogic.Add(siteUserConfig);
        }

        public IUserSiteRelation? GetUserSiteId(int userId, int siteId)
        {
            UserSiteRelation? userSiteRelation = new UserSiteRelationLogic().GetEntity(r => r.UserId == userId && r.SiteId == siteId);
            // The result is always a new object and never null. Only Id and Locked are copied, and
            // they keep their default values when no relation matches.
            UserSiteRelation result = new UserSiteRelation();
            if (userSiteRelation != null)
            {
                result.Id = userSiteRelation.Id;
                result.Locked = userSiteRelation.Locked;
            }
            return result;
        }

        public void AddUserSiteRelation(int userId, int siteId)
        {
            UserSiteRelationLogic userSiteRelationLogic = new UserSiteRelationLogic();
            UserSiteRelation? userSiteRelation = userSiteRelationLogic.GetEntity(r => r.UserId == userId && r.SiteId == siteId);
            // A relation is added only when none exists for this user and site, so repeated calls
            // do not duplicate it. New relations start unlocked.
            if (userSiteRelation == null)
            {
                userSiteRelationLogic.Add(new UserSiteRelation() { SiteId = siteId, UserId = userId, Locked = false });
            }
        }

        public int CheckUserNickName(string nickName)
        {
            // Returns how many users already have this nickname; 0 means it is unused.
            return new UserLogic().Count(r => r.NickName == nickName);
        }

        public void DeleteUser(int oldUserId)
        {
            new UserLogic().Delete(oldUserId);
        }

        /// <summary>
        /// Ends as 登录成功 only when a stored session checks out with WeChat; a locked user is
        /// reported as 被锁定.
        /// </summary>
        public WeixinMiniProgramUserStatus CheckUserByWeixinMiniProgramLoginInfoKey(string weixinMiniProgramLoginInfoKey)
        {   
            // A null user, or missing stored session data, ends as 错误.
            var user = new UserLogic().GetEntity(x=>x.WeixinMiniProgramLoginInfoKey == weixinMiniProgramLoginInfoKey);
            var status = WeixinMiniProgramUserStatus.错误;
            if (user!=null)
            {
                // A locked account returns at once, without contacting WeChat.
                if(user.Status == UserStatus.IsLock)
                {
                    return WeixinMiniProgramUserStatus.被锁定;
                }
                if(user.Status == UserStatus.Normal)
                {
                    // The final status is decided by the session check below.
                    status = WeixinMiniProgramUserStatus.无登录;
                }
                if (!string.IsNullOrEmpty(user.WeixinMiniProgramLoginInfo))
                {  
                    var appId = WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppId;
                    var secret = WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppSecret;
                    // The stored info holds the session id and the signature separated by ':', in
                    // that order.
                    var Weixinparams = user.WeixinMiniProgramLoginInfo.Split(':');
                    var sessionId = Weixinparams[0];
                    var signature = Weixinparams[1];
                    var rawData = string.Empty;
                    // Asks WeChat to check the session with an HMAC-SHA256 signature. Only a 请求成功
                    // return code counts as success.
                    var checkSession = WxAppApi.CheckSession(appId, sessionId, signature, rawData, "hmac_sha256");
                    if(checkSession.errcode == Senparc.Weixin.ReturnCode.请求成功)
                    {
                        status = WeixinMiniProgramUserStatus.登录成功;
                    }
                    else
                    {
                        status = WeixinMiniProgramUserStatus.错误;
                    }

                }
                else
                {
                    status = WeixinMiniProgramUserStatus.错误;
                }

            }
            else
            {
                status = WeixinMiniProgramUserStatus.错误;
            } 
            return status;
        }
        /// <summary>
        /// globle底层拆解接口
        /// </summary>
        public IUser? GetUserByWeixinMiniProgramLoginInfoKey(HttpContextBase context)
        {
            //头部传值  cookie传值  get提交
            string? weixinMiniProgramLoginInfoKey = context.Request.Headers.Get(WeixinMiniProgramLoginInfoKey);
            // The key is looked for first in a request header named by
            // WeixinMiniProgramLoginInfoKey.
            if (weixinMiniProgramLoginInfoKey!=null)
            {
                return new UserLogic().GetEntity(pi => pi.WeixinMiniProgramLoginInfoKey == weixinMiniProgramLoginInfoKey);
            }
            else
            {
                // Without that header, the ASP.NET request indexer looks in the query string,
                // form, cookies and server variables.
                weixinMiniProgramLoginInfoKey = context.Request[WeixinMiniProgramLoginInfoKey];
                if (weixinMiniProgramLoginInfoKey!=null)
                {
                    return new UserLogic().GetEntity(pi => pi.WeixinMiniProgramLoginInfoKey == weixinMiniProgramLoginInfoKey);
                }
                else
                    return null;
            }
        }
    }
}

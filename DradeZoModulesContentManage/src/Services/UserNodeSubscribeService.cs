/*
 * Keeps each user's per-site list of subscribed nodes in step with the Subscriptions counter
 * stored on each node. Reads filter the subscription records by user, by node status Open and, in
 * some methods, by site. Both save methods follow one flow. First they delete every record the
 * user has for the site, one at a time, lowering each node's counter. Then they split a
 * pipe-separated ID string and, for each node with EnableSubscribe set, add a record and raise
 * that node's counter. Any exception is caught and reported through errorMessage with a false
 * result.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public class UserNodeSubscribeService : BaseService<UserNodeSubscribe, GenericRepository<UserNodeSubscribe, ContentManageDbContext>>
    {
        /// <summary>
        /// Checks a node's EnableSubscribe flag and, through its Repository, loads, updates and
        /// saves node counters.
        /// </summary>
        private readonly NodeService nodeService;
        private readonly IUserProvider userProvider;

        public UserNodeSubscribeService(GenericRepository<UserNodeSubscribe, ContentManageDbContext> repository, NodeService nodeService, IUserProvider userProvider)
            : base(repository)
        {
            this.nodeService = nodeService;
            this.userProvider = userProvider;
        }
        /// <summary>
        /// 根据用户Id获取用户订阅栏目列表
        /// </summary>
        public List<UserNodeSubscribe> GetList()
        {
            var userId = userProvider.GetCurrentUserId();
            // Unlike GetUserSubscribeList, this also limits the list to the site in
            // SiteContext.Current.
            return GetMany(r => r.UserId == userId && r.Node.NodeStatus == NodeStatus.Open && r.SiteId == SiteContext.Current.SiteId).ToList();
        }

        /// <summary>
        /// 设置订阅
        /// </summary>
        /// <param name="nodeIds">栏目不为空并且具备订阅属性的ID</param>
        /// <param name="errorMessage">返回消息</param>
        public bool SaveUserNodeSubscribe(string nodeIds, int siteId,out string errorMessage)
        {
            try
            {
                // The user comes from the provider, but the site comes from the caller rather than
                // from SiteContext.
                var userId = userProvider.GetCurrentUserId();
                var list=GetMany(r => r.UserId == userId && r.SiteId== siteId).ToList();
                // Each old record is deleted and saved on its own. Its node counter is lowered
                // only while it is above zero, so this path never takes the counter below zero.
                foreach (var item in list)
                {
                    var entity = GetEntity(r => r.Id == item.Id);
                    Repository.Delete(entity);
                    Save();
                    var node = nodeService.Repository.Get(r => r.NodeId == item.NodeId);
                    if (node.Subscriptions>0)
                    {
                        node.Subscriptions -= 1;
                        nodeService.Repository.Update(node);
                        nodeService.Repository.Save();
                    }               
                }
                // Empty segments are skipped but still advance i, so Order is the position in the
                // string. For "3||7", with both nodes subscribable, node 3 gets Order 1 and node 7
                // gets Order 3. A repeated ID is added and counted once for each occurrence.
                var arr = nodeIds.Split('|');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (string.IsNullOrEmpty(arr[i])) continue;
                    // A segment that is not an integer makes Convert.ToInt32 throw, which ends in
                    // the catch with false. Valid IDs whose node lacks EnableSubscribe are skipped
                    // without any message.
                    var isSubscribe = nodeService.Exists(d => d.NodeId == Convert.ToInt32(arr[i]) && d.EnableSubscribe);

                    if (isSubscribe)
                    {
                        UserNodeSubscribe userNodeSubscribe = new UserNodeSubscribe()
                        {
                            UserId= userId,
                            NodeId= Convert.ToInt32(arr[i]),
                            SiteId= siteId,
                            CreateTime=DateTime.Now,
                            Order=i+1
                        };
                        Add(userNodeSubscribe);
                        // Right after the record is added, the node is reloaded and its counter is
                        // raised by one and saved.
                        var node = nodeService.Repository.Get(r => r.NodeId == Convert.ToInt32(arr[i]));
                        node.Subscriptions += 1;
                        nodeService.Repository.Update(node);
                        nodeService.Repository.Save();
                    }
                }             
                errorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {

                // The exception text goes back to the caller instead of the exception being
                // rethrown.
                errorMessage = ex.Message;
                return false;
            }
          
        }

        /// <summary>
        /// 根据用户Id获取用户订阅栏目列表
        /// </summary>
        /// <param name="userId">用户Id</param>
        public List<UserNodeSubscribe> GetUserSubscribeList(int userId)
        {
            // There is no site filter here, so the user's records from every site are returned.
            return GetMany(r => r.UserId == userId && r.Node.NodeStatus == NodeStatus.Open).ToList();
        }

        /// <summary>
        /// Follows the same flow as SaveUserNodeSubscribe, except that the user ID is passed in
        /// rather than read from the user provider.
        /// </summary>
        public bool WeiXinSaveUserNodeSubscribe(int userId,string nodeIds, int siteId, out string errorMessage)
        {
            try
            {
                var list = GetMany(r => r.UserId == userId && r.SiteId == siteId).ToList();
                foreach (var item in list)
                {
                    var entity = GetEntity(r => r.Id == item.Id);
                    Repository.Delete(entity);
                    Save();
                    var node = nodeService.Repository.Get(r => r.NodeId == item.NodeId);
                    if (node.Subscriptions > 0)
                    {
                        node.Subscriptions -= 1;
                        nodeService.Repository.Update(node);
                        nodeService.Repository.Save();
                    }
                }
                // A null or empty nodeIds becomes an empty string. Split turns it into one empty
                // segment, which the loop skips, so such a call only removes the user's existing
                // subscriptions for the site.
                nodeIds = !string.IsNullOrEmpty(nodeIds) ? nodeIds : string.Empty;
                var arr = nodeIds.Split('|');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (string.IsNullOrEmpty(arr[i])) continue;
                    var isSubscribe = nodeService.Exists(d => d.NodeId == Convert.ToInt32(arr[i]) && d.EnableSubscribe);

                    if (isSubscribe)
                    {
                        UserNodeSubscribe userNodeSubscribe = new UserNodeSubscribe()
                        {
                            UserId = userId,
                            NodeId = Convert.ToInt32(arr[i]),
                            SiteId = siteId,
                            CreateTime = DateTime.Now,
                            Order = i + 1
                        };
                        Add(userNodeSubscribe);
                        var node = nodeService.Repository.Get(r => r.NodeId == Convert.ToInt32(arr[i]));
                        node.Subscriptions += 1;
                        nodeService.Repository.Update(node);
                        nodeService.Repository.Save();
                    }
                }
                errorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {

                errorMessage = ex.Message;
                return false;
            }

        }
    }
}

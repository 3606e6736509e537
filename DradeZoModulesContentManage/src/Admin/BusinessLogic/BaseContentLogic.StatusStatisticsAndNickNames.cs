/*
 * Status-related helpers for the generic content logic. When content moves, the pending-audit
 * flags of nodes are cleared. Per-status counts for a filtered content query are built for a
 * status bar. In paged lists, inputter account names and member IDs are swapped for nicknames.
 * Site, node and content settings decide whether an item gets a static HTML page, and an old
 * status is compared with the current one to spot approval changes. Lookups go through the class's
 * contentNodeLogic, administratorLogic, userProvider and siteLogic fields and the base repository
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        #region 移动内容时涉及的操作

        /// <summary>
        /// 移动内容时涉及的操作
        /// 1、更改源栏目中ExistsPendingAudit字段
        /// 2、更改目标栏目中ExistsPendingAudit字段
        /// </summary>
        /// <param name="model">内容</param>
        /// <param name="node">目标栏目</param>
        public void SetNodeExistsPendingAuditByMoveContent(T model, Node node)
        {
            // Collects the node IDs of the target node's level directory and then walks them from
            // the highest ID down.
            var levels = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).ToList();
            foreach (var id in levels.OrderByDescending(m => m).ToList())
            {
                // An ID with no child nodes is skipped, so its flag is left as it was.
                var nodes = contentNodeLogic.GetChildNodeList(id);
                if (nodes.Any())
                {
                    var ids = nodes.Select(x => x.NodeId).ToList();
                    // The moved model is excluded from the check so that it does not keep the flag
                    // set. The flag is cleared only when no other Status 0 content exists in any
                    // child node. This method never sets a flag back to true.
                    if (!Exists(
                        x => ids.Contains(x.NodeId.Value) && x.Status == 0 && x.ContentId != model.ContentId))
                    {
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(id);
                    }
                }
            }
        }

        #endregion

        #region 统计未审核数、每个状态值分别的数量
        /// <summary>
        /// 统计每个状态值分别的数量
        /// </summary>
        /// <returns></returns>
        public ICollection<Tuple<StatusBarType, string, int, string>> GetStatusStatisticsData(Expression<Func<T, bool>> expression)
        {
            // The All badge counts everything matching the filter, including statuses not shown in
            // the bar, so it can be larger than the sum of the other badges.
            var all = Count(expression);
            // One grouped query gives the count for every status present, and the badges below
            // read from it instead of querying once per status.
            var groups = GetAll().Where(expression).GroupBy(x => x.Status).Select(x => new { Status = x.Key, Count = x.Count() }).ToList();
            // Timed publish means ApproveWait items that have a TimedPublishTime. These items are
            // also inside the ApproveWait count, so the two badges overlap.
            var pred = PredicateBuilder.And(expression, x => x.Status == Status.ApproveWait && x.TimedPublishTime != null);
            var timedPublish = Count(pred);

            // The result order is fixed: All, PendingAudit, Audit, ApproveWait, TimedPublish,
            // Approve. Each tuple holds the bar type, its display name (empty when none), the
            // count and a CSS badge class.
            var resultList = new List<Tuple<StatusBarType, string, int, string>> { };
            var fullName = StatusBarType.All.GetDisplayName() ?? "";
            var allModel = new Tuple<StatusBarType, string, int, string>(StatusBarType.All, fullName, all, "badge-lightgray");
            resultList.Add(allModel);

            var pendingAuditName = StatusBarType.PendingAudit.GetDisplayName() ?? "";
            // FirstOrDefault yields 0 when no item has this status, so the badge still appears
            // with a zero count.
            var pendingAudit = new Tuple<StatusBarType, string, int, string>(StatusBarType.PendingAudit,
                    pendingAuditName, groups.Where(x => x.Status == Status.PendingAudit).Select(x => x.Count).FirstOrDefault(), "badge-show");
            resultList.Add(pendingAudit);

            var auditName = StatusBarType.Audit.GetDisplayName() ?? "";
            var audit = new Tuple<StatusBarType, string, int, string>(StatusBarType.Audit, auditName,
                    groups.Where(x => x.Status == Status.Audit).Select(x => x.Count).FirstOrDefault(), "badge-yellow");
            resultList.Add(audit);

            var approveWaitName = StatusBarType.ApproveWait.GetDisplayName() ?? "";
            var approveWait = new Tuple<StatusBarType, string, int, string>(StatusBarType.ApproveWait, approveWaitName, groups.Where(x => x.Status == Status.ApproveWait).Select(x => x.Count).FirstOrDefault(), "badge-blue");
            resultList.Add(approveWait);

            var timedPublishName = StatusBarType.TimedPublish.GetDisplayName() ?? "";
            var timedPublishModel = new Tuple<StatusBarType, string, int, string>(StatusBarType.TimedPublish, timedPublishName, timedPublish, "badge-gray");
            resultList.Add(timedPublishModel);

            var approveName = StatusBarType.Approve.GetDisplayName() ?? "";
            var approve = new Tuple<StatusBarType, string, int, string>(StatusBarType.Approve, approveName,
                    groups.Where(x => x.Status == Status.Approve).Select(x => x.Count).FirstOrDefault(), "badge-green");
            resultList.Add(approve);
            return resultList;
        }
        #endregion

        #region 后台列表内容修改——将登录帐号名修改为昵称
        internal IPagedList<T> ModifyInputterOfList(IPagedList<T> list)
        {
            #region 当作者存在时，将登录帐号名修改为昵称

            // The distinct inputters of the current page are used to fetch only the administrators
            // needed, mapped from AdministratorName to NickName.
            var inputter = list.Select(c => c.Inputter).Distinct();
            var userNickNameDictionary = administratorLogic.GetMany(c => inputter.Contains(c.AdministratorName))
                                             .ToDictionary(a => a.AdministratorName, a => a.NickName);
            foreach (var model in list)
            {
                //内容作者为空时
                if (string.IsNullOrEmpty(model.Inputter))
                {
                    // A null inputter is turned into an empty string so the view never gets null.
                    model.Inputter = string.Empty;
                    continue;
                }
                //采集的情况
                if (model.ExternalSiteId != null && model.ExternalSiteId >= 0)
                {
                    // Collected items, those with an ExternalSiteId of 0 or more, keep their
                    // inputter text unchanged.
                    continue;
                }
                // An inputter with no matching administrator keeps its account name.
                if (userNickNameDictionary.ContainsKey(model.Inputter))
                {
                    model.Inputter = userNickNameDictionary[model.Inputter];
                }
            }
            #endregion

            return list;
        }
        #endregion

        internal IPagedList<T> SetUserNickNameOfList(IPagedList<T> list)
        {
                #region 将会员ID修改为昵称

                // Only positive user IDs are looked up. When the page has none, the user provider
                // is not called at all.
                var userIds = list.Where(x => x.UserId > 0).Select(x => x.UserId).Distinct().ToList();
                if (userIds != null && userIds.Count > 0)
                {
                    var userNickNameDictionary = userProvider.GetUsersByUserIds(userIds.ToArray()).ToDictionary(u => u.UserId, u => u.NickName);
                    foreach (var model in list)
                    {
                        // Items whose user is not returned by the provider keep their existing
                        // UserNickName.
                        if (model.UserId > 0 && userNickNameDictionary.ContainsKey(model.UserId))
                        {
                            model.UserNickName = userNickNameDictionary[model.UserId];
                        }
                    }
                }
                #endregion

            return list;
        }

        #region 获取指定栏目的可见性和HTML发布状态

        /// <summary>
        /// 获取指定栏目的可见性和HTML发布状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal bool IsContentAddStaticHtml(T model)
        {
            // If the site or node ID is missing, or the site or node cannot be found, the result
            // is false.
            if (!model.BelongSiteId.HasValue || !model.NodeId.HasValue)
            {
                return false;
            }

            var site = siteLogic.GetEntity(x => x.SiteId == model.BelongSiteId.Value);
            if (site == null)
            {
                return false;
            }

            // An already loaded Node navigation value is used first, which avoids a query.
            var node = model.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            if (node == null)
            {
                return false;
            }

            //站点发布设置
            var isAddStaticHtml = site.IsStaticHtmlGeneration;
            //模块IP黑白名单限制
            if (!string.IsNullOrEmpty(IPLimitConfig.Instance.FrontIPLimit))
            {
                // The module-wide front IP limit is checked first, then the site, the node and
                // finally the content item.
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(IPLimitConfig.Instance.FrontIPLimit);
                isAddStaticHtml = (isAddStaticHtml && (ipLimit.IPLimitType == IPLimitType.None));
            }
            //站点IP黑白名单限制
            if (!string.IsNullOrEmpty(site.IPLimit))
            {
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(site.IPLimit);
                isAddStaticHtml = (isAddStaticHtml && (ipLimit.IPLimitType == IPLimitType.None));
            }
            //栏目IP黑白名单限制
            if (!string.IsNullOrEmpty(node.IPLimit))
            {
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(node.IPLimit);
                isAddStaticHtml = (isAddStaticHtml && (ipLimit.IPLimitType == IPLimitType.None));
            }
            //栏目浏览权限：只有开放栏目生成静态页
            isAddStaticHtml = isAddStaticHtml && node.PurviewType == PurviewType.Open;
            //内容IP黑白名单限制
            if (!string.IsNullOrEmpty(model.IPLimit))
            {
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(model.IPLimit);
                isAddStaticHtml = (isAddStaticHtml && (ipLimit.IPLimitType == IPLimitType.None));
            }

            var isExclusive = false;
            // Only Article items can be exclusive. Other content types count as not exclusive.
            if (model is Article)
            {
                var egModel = model as Article;
                isExclusive = egModel.IsExclusive;
            }

            isAddStaticHtml = isAddStaticHtml && !isExclusive;
            return isAddStaticHtml;

        }

        #endregion

        #region 判断传入的model是否是已经审核

        /// <summary>
        /// 判断传入的model的id是否为审核状态
        /// </summary>
        /// <param name="model"></param>
        /// <param name="oldStatus"></param>
        /// <returns></returns>
        internal bool IsApproveOrUnApprove(T model, Status oldStatus)
        {
            // True when the status crosses the Approve line in either direction, based on enum
            // ordering. An old status below Approve with the model now approved returns true. An
            // old status of Approve with the model's status now below Approve also returns true.
            return (oldStatus < Status.Approve && model.IsApprove()) ||
                   (oldStatus == Status.Approve && model.Status < Status.Approve);
        }

        /// <summary>
        /// 判断传入的model的id是否id为审核状态
        /// </summary>
        /// <param name="model"></param>
        /// <param name="oldStatus"></param>
        /// <returns></returns>
        internal bool IsKeepApprove(T model, Status? oldStatus=null)
        {
            // With no old status, only the current status is checked. With one, the status must be
            // unchanged and equal to Approve.
            return oldStatus == null ? model.Status == Status.Approve : model.Status == oldStatus && model.Status == Status.Approve;
        }
        #endregion
    }
}

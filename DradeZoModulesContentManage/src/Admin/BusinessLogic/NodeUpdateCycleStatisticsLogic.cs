/*
 * Builds per-node update-cycle statistics for content nodes in a nested-set tree and acts on them
 * for admin grids, reminder notices, overdue rankings and scheduled visibility changes. The core
 * step is shared by every public method: GetNodeLastTimes finds the latest approved publish time
 * per content node. Each method then rolls that time up over the node's descendants, using their
 * Left/Right bounds, and computes Days as the cycle length minus the days elapsed since that time.
 * A negative Days marks a node as overdue. Node lists and the all-site last-time list are lazily
 * cached in instance fields, so methods called on one instance see the same snapshot.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebChart;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class NodeUpdateCycleStatisticsLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// Supplies the cycle definitions; every method loads all of them and matches a node's
        /// NodeUpdateCycleId against the list in memory.
        /// </summary>
        readonly NodeUpdateCycleLogic nodeUpdateCycleLogic;
        readonly NodeLogic nodeLogic;
        readonly SiteLogic siteLogic;
        readonly NoticeRemindHelper noticeRemindHelper;
        readonly NodeExtend nodeExtend;
        readonly ISiteProvider siteProvider;
        /// <summary>
        /// Every node of every site, loaded on the first GetNodes call and never refreshed for the
        /// lifetime of this instance.
        /// </summary>
        IList<Node> cacheNodes;
        /// <summary>
        /// All-site last publish times, filled on the first GetNodeLastTimesWithoutSiteIdFromCache
        /// call and then reused as is.
        /// </summary>
        IList<NodeLastTimeViewModel> nodeLastTimes;

        public NodeUpdateCycleStatisticsLogic(NodeRepository repository, NodeUpdateCycleLogic nodeUpdateCycleLogic, NodeLogic nodeLogic, SiteLogic siteLogic, NoticeRemindHelper noticeRemindHelper, NodeExtend nodeExtend, ISiteProvider siteProvider) : base(repository)
        {
            this.nodeUpdateCycleLogic = nodeUpdateCycleLogic;
            this.nodeLogic = nodeLogic;
            this.siteLogic = siteLogic;
            this.noticeRemindHelper = noticeRemindHelper;
            this.nodeExtend = nodeExtend;
            this.siteProvider = siteProvider;
        }

        /// <summary>
        /// Returns the rows for the statistics tree grid, in Left order. A superordinateId of 0
        /// means every site. Grid filters narrow the node list before rows are built, so the Depth
        /// and child counts are measured only within the filtered set.
        /// </summary>
        public List<NodeUpdateCycleStatisticsViewModel> GetList(TreeGridParameters treeGridParameters,
               int superordinateId)
        {
            var nodelogic = nodeLogic;

            // Sites are loaded first so the node query can keep only nodes whose site has
            // FrontEnable set.
            var siteList = siteLogic.GetAll().ToList();
            var nodeList = nodelogic.GetMany(c => (c.SiteId == superordinateId || superordinateId == 0) &&
                                                  siteList.Any(p => p.SiteId == c.SiteId && p.FrontEnable) &&
                                                   c.NodeStatus == NodeStatus.Open && c.Archived == false)
                .OrderBy(c => c.Left).ToList();

            // Cycle definitions are looked up in memory for every node, so they are loaded once
            // here.
            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();

            // Filter values: 2 leaves IsUpdate unfiltered, 1 keeps only rows with IsUpdate true, 0
            // keeps only rows with IsUpdate false.
            var filter = 2;
            if (treeGridParameters != null)
            {
                foreach (var item in treeGridParameters.Where.Groups)
                {
                    // Only the first rule of each group is read; any further rules in that group
                    // have no effect.
                    if (item.Rules.Count > 0)
                    {
                        var condition = item.Rules[0];
                        switch (condition.Field.ToLower())
                        {
                            case "nodename":
                                // A name match is a substring test, so filtering by name also
                                // removes the matched nodes' ancestors from the list unless those
                                // ancestors match too.
                                nodeList = nodeList.Where(c => c.NodeName.Contains(condition.Data)).ToList();
                                break;
                            case "nodeupdatecyclename":
                                // Finds every cycle whose name contains the text, then keeps only
                                // nodes whose cycle id is in that set; nodes with no cycle drop
                                // out.
                                var cycleId = listNodeUpdateCycle.Where(c => c.NodeUpdateCycleName.Contains(condition.Data))
                                    .Select(c => c.NodeUpdateCycleId).ToList();
                                nodeList = nodeList.Where(c => c.NodeUpdateCycleId > 0 && cycleId.Contains(c.NodeUpdateCycleId.Value)).ToList();
                                break;
                            case "isupdate":
                                // Only the text "true", compared case-insensitively, selects 1.
                                // Any other value, including "false" or an empty string, selects
                                // 0.
                                filter = condition.Data.Equals("true", StringComparison.CurrentCultureIgnoreCase) ? 1 : 0;
                                break;
                        }
                    }
                }
            }

            // Same site scope as the node query; 0 gathers last times across all sites.
            var returnList = GetNodeLastTimes(superordinateId);
            var returnModel = new List<NodeUpdateCycleStatisticsViewModel>();
            foreach (var node in nodeList)
            {
                // Nested-set descendant test. A node with Left 2 and Right 9 contains one with
                // Left 3 and Right 4. Only content descendants count.
                var childNode = nodeList.Where(c => c.Left > node.Left && c.Right < node.Right && c.NodeType == NodeType.Content).ToList();
                // The list can hold several entries for one NodeId, one per content table; this
                // takes whichever comes first.
                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                // A row is built for a node that has a cycle, a node that has content descendants,
                // or a content node with no cycle, no content descendants and no publish time at
                // all.
                if (node.NodeUpdateCycleId > 0 || childNode.Count > 0 ||
                    IsBlankNodeToGetList(node, childNode.Count, lastTime?.LastTime))
                {
                    var cycle = new NodeUpdateCycleStatisticsViewModel
                    {
                        NodeId = node.NodeId,
                        NodeName = node.NodeName,
                        NodeType = node.NodeType,
                        NodeUpdateCycleId = node.NodeUpdateCycleId
                    };
                    if (cycle.NodeUpdateCycleId > 0)
                    {
                        // First is used here, so a cycle id with no matching definition would
                        // throw. Find below returns null instead, which leaves CycleDays null.
                        cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)
                            ?.NodeUpdateCycleName;
                    }

                    cycle.CycleDays = node.NodeUpdateCycleId > 0
                        ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                        : 0;
                    // 1800-01-01 is the "never published" sentinel here; the Days calculation
                    // tests Year > 1800 against it.
                    cycle.LastDate = lastTime?.LastTime ?? new DateTime(1800, 1, 1);

                    if (childNode.Count > 0)
                    {
                        var childIds = childNode.Select(c => c.NodeId).ToList();
                        var childReturnList = returnList.Where(c =>
                            childIds.Contains(c.NodeId)
                        ).ToList();
                        if (childReturnList.Any())
                        {
                            // Drops a parent without its own cycle when none of its descendants
                            // has a cycle and every descendant has a publish-time entry.
                            if (!(node.NodeUpdateCycleId > 0) && !childNode.Exists(c => c.NodeUpdateCycleId > 0) && childReturnList.Select(c => c.NodeId).Distinct().Count() == childIds.Count)
                            {
                                continue;
                            }
                            // The row's LastDate becomes the later of the node's own time and the
                            // newest time among its content descendants. A parent is therefore
                            // only as stale as its freshest child.
                            var childLastTime = childReturnList.Max(c => c.LastTime);
                            cycle.LastDate = cycle.LastDate > childLastTime ? cycle.LastDate : childLastTime;
                        }
                    }

                    // Days is the days left before the cycle runs out. For example, CycleDays 30
                    // with LastDate 9 hours before today's midnight gives TotalDays 0.375, ceiling
                    // 1, so Days is 29. A LastDate of exactly 31 days earlier gives -1. A node
                    // that was never published always gets -1.
                    cycle.Days = cycle.LastDate.Value.Year > 1800
                           ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                           : -1;
                    // Zero counts as still up to date; only a negative Days marks the node as
                    // overdue.
                    cycle.IsUpdate = cycle.Days >= 0;
                    if ((filter == 1 && !cycle.IsUpdate) || (filter == 0 && cycle.IsUpdate))
                    {
                        continue;
                    }
                    // Depth is the number of ancestors still in nodeList, so a name filter that
                    // removes ancestors also lowers the Depth.
                    cycle.Depth = nodeList.Count(c => c.Left < node.Left && c.Right > node.Right);
                    // A row with content descendants is shown expanded and is not a leaf; rows
                    // without them are leaves.
                    cycle.Expanded = childNode.Count > 0;
                    cycle.IsLeaf = childNode.Count <= 0;

                    cycle.Left = node.Left;
                    cycle.Right = node.Right;
                    returnModel.Add(cycle);
                }
            }
            return returnModel;
        }

        /// <summary>
        /// 更新周期节点统计
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public List<NodeUpdateCycleStatisticsViewModel> GetNodeUpdateCycleStatisticsList(int? siteId)
        {
            // A siteId of 0 is replaced with the current site context's id. A null siteId is
            // passed on unchanged.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var returnModel = new List<NodeUpdateCycleStatisticsViewModel>();

            var siteList = siteLogic.GetAll().ToList();
            // The FrontEnable check depends only on siteId, so it keeps either every node of the
            // site or none of them.
            var returnNodes = nodeLogic.GetMany(c => c.SiteId == siteId &&
                                                 siteList.Any(p => p.SiteId == Convert.ToInt32(siteId) && p.FrontEnable) &&
                                                 c.NodeStatus == NodeStatus.Open && c.Archived == false)
                                        .OrderBy(c => c.Left).ToList();

            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();
            // siteId.Value requires a non-null siteId from here on.
            var returnList = GetNodeLastTimes(siteId.Value);

            var filter = 2;
            foreach (var node in returnNodes)
            {
                // The NodeType test is applied to the outer node rather than to c, so non-content
                // nodes get an empty descendant list. Content nodes get all of their descendants,
                // whatever type those are.
                var childNode = returnNodes.Where(c => c.Left > node.Left && c.Right < node.Right && node.NodeType == NodeType.Content && (c.SiteId == siteId || siteId == 0)).ToList();

                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                // IsBlankNode is the gate here, not the rule GetList uses, so content nodes with
                // no cycle, no descendants and their own publish time are left out.
                if (IsBlankNode(node, lastTime, childNode))
                {
                    // FrontUrl is taken from the nodeExtend helper for the resolved site.
                    var cycle = new NodeUpdateCycleStatisticsViewModel
                    {
                        NodeId = node.NodeId,
                        NodeName = node.NodeName,
                        NodeUpdateCycleId = node.NodeUpdateCycleId,
                        FrontUrl =nodeExtend.FrontUrlAsync(node,siteId.GetValueOrDefault()) 
                    };
                    if (cycle.NodeUpdateCycleId > 0)
                    {
                        cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)?.NodeUpdateCycleName;
                    }
                    cycle.CycleDays = node.NodeUpdateCycleId > 0
                        ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                        : 0;
                    // Same 1800 sentinel as GetList, so the Days rule below yields -1 for nodes
                    // that were never published.
                    cycle.LastDate = lastTime?.LastTime ?? new DateTime(1800, 1, 1);

                    if (childNode.Count > 0)
                    {
                        var childIds = childNode.Select(c => c.NodeId).ToList();
                        var childReturnList = returnList.Where(c =>
                            childIds.Contains(c.NodeId)
                        );
                        if (childReturnList.Any())
                        {
                            var childLastTime = childReturnList.Max(c => c.LastTime);
                            cycle.LastDate = cycle.LastDate > childLastTime ? cycle.LastDate : childLastTime;
                        }
                    }

                    cycle.Days = cycle.LastDate.Value.Year > 1800
                           ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                           : -1;
                    cycle.IsUpdate = cycle.Days >= 0;
                    if ((filter == 1 && !cycle.IsUpdate) || (filter == 0 && cycle.IsUpdate))
                    {
                        continue;
                    }
                    // Depth counts ancestors within the site's open, non-archived nodes.
                    cycle.Depth = returnNodes.Count(c => c.Left < node.Left && c.Right > node.Right);
                    cycle.Expanded = childNode.Count > 0;
                    cycle.IsLeaf = childNode.Count <= 0;

                    cycle.Left = node.Left;
                    cycle.Right = node.Right;
                    returnModel.Add(cycle);
                }
            }

            return returnModel;
        }

        /// <summary>
        /// 提醒通知获取即将到期的节点
        /// </summary>
        /// <param name="expiredRemindDays"></param>
        /// <returns></returns>
        public List<NodeUpdateCycleStatisticsViewModel> GetNotifiedNodeInformationList(int expiredRemindDays)
        {
            // Works across all front-enabled sites using the instance caches. It returns content
            // nodes that are overdue, have never been published, or will run out within
            // expiredRemindDays.
            var siteList = siteLogic.GetAll().ToList();
            // GetNodes filters the cached node list without any ordering, so rows come out in
            // whatever order nodeLogic.GetAll returned.
            var returnNodes = GetNodes(c => c.NodeType == NodeType.Content && siteList.Any(p => p.SiteId == c.SiteId && p.FrontEnable) &&
                                                     c.NodeStatus == NodeStatus.Open && c.Archived == false);

            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();
            // Uses the shared all-site cache, so a later SendNoticeRemind or GetRanking on the
            // same instance sees the same times.
            var returnList = GetNodeLastTimesWithoutSiteIdFromCache();
            var returnModel = new List<NodeUpdateCycleStatisticsViewModel>();
            foreach (var node in returnNodes)
            {
                // Descendants are limited to the same site; since returnNodes holds only content
                // nodes, so do they.
                var childNode = returnNodes.Where(c => c.Left > node.Left && c.Right < node.Right && c.SiteId == node.SiteId).ToList();

                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                if (IsBlankNode(node, lastTime, childNode))
                {
                    var cycle = new NodeUpdateCycleStatisticsViewModel
                    {
                        NodeId = node.NodeId,
                        NodeName = node.NodeName,
                        NodeUpdateCycleId = node.NodeUpdateCycleId,
                        SiteId = node.SiteId
                    };
                    if (cycle.NodeUpdateCycleId > 0)
                    {
                        cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)?.NodeUpdateCycleName;
                    }
                    cycle.CycleDays = node.NodeUpdateCycleId > 0
                        ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                        : 0;
                    // DateTime.MinValue is this method's "never published" sentinel, unlike the
                    // 1800 date used by the grid methods. SendNoticeRemind tests for it to tell
                    // blank nodes apart.
                    cycle.LastDate = lastTime?.LastTime ?? DateTime.MinValue;

                    if (childNode.Count > 0)
                    {
                        var childIds = childNode.Select(c => c.NodeId).ToList();
                        var childReturnList = returnList.Where(c =>
                            childIds.Contains(c.NodeId)
                        );
                        if (childReturnList.Any())
                        {
                            var childLastTime = childReturnList.Max(c => c.LastTime);
                            cycle.LastDate = cycle.LastDate > childLastTime ? cycle.LastDate : childLastTime;
                        }
                    }

                    // Nodes without a cycle are considered only when neither they nor any
                    // descendant has a publish time; such blank nodes get Days -1 below.
                    if (node.NodeUpdateCycleId > 0 || cycle.LastDate == DateTime.MinValue)
                    {
                        cycle.Days = cycle.LastDate.Value.Year > DateTime.MinValue.Year
                           ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                           : -1;
                        // Keeps the row when Days is at most expiredRemindDays. With 3 days: Days
                        // 2 is kept as upcoming, Days -5 as overdue, Days 10 is dropped. A blank
                        // node's -1 is kept for any expiredRemindDays of -1 or more.
                        if (cycle.Days - expiredRemindDays <= 0)
                        {
                            returnModel.Add(cycle);
                        }
                    }
                }
            }

            return returnModel;
        }

        /// <summary>
        /// 发送通知提醒
        /// </summary>
        public void SendNoticeRemind(ContentUpdateConfig model, int expiredRemindDays)
        {
            // Sends one notice per site that has at least one returned node.
            var notifiedNodes = GetNotifiedNodeInformationList(expiredRemindDays);

            // With nothing due or overdue anywhere, no notice is sent at all.
            if (!notifiedNodes.Any())
            {
                return;
            }
            // Each site gets its own tables, counts and recipient list, built from that site's
            // nodes only.
            var siteids = notifiedNodes.Select(c => c.SiteId).Distinct();
            foreach (var item in siteids)
            {

                // Two parallel tables are built for the upcoming section, one for mail and one for
                // in-site messages, plus a plain-text phone version. Rows are appended as nodes
                // are visited, and the table is closed only if any row was added.
                var sendHtmlNotice = "<table class=\"table table-hover\"><thead><tr><td>节点下内容需要更新</td><td>更新周期（天）</td><td>即将逾期天数</td><td>过期日期</td></tr></thead><tbody>";
                var sendMessageNotice = "<table class=\"table table-hover\"><thead><tr><td>节点下内容需要更新</td><td>更新周期（天）</td><td>即将逾期天数</td><td>过期日期</td></tr></thead><tbody>";
                var sendPhoneNotice = string.Empty;
                var notifiedCount = 0;

                // The same three forms for the overdue section, whose third column holds the days
                // already overdue.
                var overdueHtmlNotice = "<table class=\"table table-hover\"><thead><tr><td>节点下内容需要更新</td><td>更新周期（天）</td><td>已经过期天数</td><td>过期日期</td></tr></thead><tbody>";
                var overdueMessageNotice = "<table class=\"table table-hover\"><thead><tr><td>节点下内容需要更新</td><td>更新周期（天）</td><td>已经过期天数</td><td>过期日期</td></tr></thead><tbody>";
                var overduePhoneNotice = string.Empty;
                var overdueCount = 0;

                // Counts overdue nodes that have never been published. Only the phone template has
                // a placeholder for this count.
                var emptyNodeCount = 0;
                // Taken from the upcoming entries (Days >= 0) of this site in notifiedNodes: the
                // entry with the oldest LastDate. Its LastDate plus CycleDays fills {最近即将逾期日期}.
                // For example, LastDate 1 March with a 30-day cycle gives 31 March.
                var earliestOverdueDate = notifiedNodes.Where(x => x.SiteId == item && x.Days >= 0 && x.LastDate.HasValue).OrderBy(x => x.LastDate.Value)?.FirstOrDefault();
                var date = string.Empty;
                if (earliestOverdueDate != null && earliestOverdueDate.LastDate != null)
                {
                    var lastDate = earliestOverdueDate.LastDate.Value;
                    lastDate = lastDate.AddDays((double)earliestOverdueDate.CycleDays);
                    date = lastDate.ToString("yyyy年MM月dd日");
                }
                // Recipients are the administrators holding the Manage permission set for this
                // statistic on this site; relations without an AdministratorId are skipped.
                var permissionSets = siteProvider.GetSitePermissionSetIds("Performance", "NodeUpdateCycleStatistics", "Manage");
                var permissionSetRelations = siteProvider.GetSitePermissionSetRelationList(permissionSets, item);
                var adminIds = permissionSetRelations.Where(x => x.AdministratorId.HasValue)?.Select(x => x.AdministratorId.Value);
                var hasDataOverdue = false;
                var hasDataOverdueEmpty = false;
                foreach (var listItem in notifiedNodes)
                {
                    if (listItem.SiteId != item)
                    {
                        continue;
                    }

                    // For a blank node this is DateTime.MinValue, and the expiration date derived
                    // from it is not shown in that node's row.
                    var lastUpdateDate = listItem.LastDate.Value;
                    var expirationDate = lastUpdateDate.AddDays((double)listItem.CycleDays);
                    var htmlExpirationDate = expirationDate.ToString("yyyy年MM月dd日");
                    var cycleDays = listItem.CycleDays.ToString();
                    var nodeName = listItem.NodeName;
                    // The absolute value makes an overdue Days of -4 appear as 4 days already
                    // overdue.
                    var days = Math.Abs(listItem.Days).ToString();

                    // Days of zero or more is still within the cycle, so the node goes to the
                    // upcoming section.
                    if (listItem.Days >= 0)
                    {
                        hasDataOverdue = true;
                        sendHtmlNotice += "<tr><td>" + nodeName + "</td><td>" + cycleDays + "</td><td>" + days + "</td><td>" + htmlExpirationDate + "</td></tr>";
                        sendMessageNotice += "<tr><td>" + nodeName + "</td><td>" + cycleDays + "</td><td>" + days + "</td><td>" + htmlExpirationDate + "</td></tr>";
                        sendPhoneNotice += "“" + nodeName + "”节点将于" + htmlExpirationDate + "逾期";
                        notifiedCount++;
                    }
                    else
                    {
                        hasDataOverdueEmpty = true;
                        // The MinValue sentinel from GetNotifiedNodeInformationList marks a node
                        // with no publish time; its row shows only the cycle length across three
                        // columns.
                        if (lastUpdateDate == DateTime.MinValue)
                        {
                            overdueHtmlNotice += "<tr><td>" + nodeName + " （空白节点） </td><td colspan='3'>" + cycleDays + "</td></tr>";
                            overdueMessageNotice += "<tr><td>" + nodeName + " （空白节点） </td><td colspan='3'>" + cycleDays + "</td></tr>";
                            overduePhoneNotice += "节点“" + nodeName + "”下没有内容;";
                            emptyNodeCount++;
                        }
                        else
                        {
                            overdueHtmlNotice += "<tr><td>" + nodeName + "</td><td>" + cycleDays + "</td><td>" + days + "</td><td>" + htmlExpirationDate + "</td></tr>";
                            overdueMessageNotice += "<tr><td>" + nodeName + "</td><td>" + cycleDays + "</td><td>" + days + "</td><td>" + htmlExpirationDate + "</td></tr>";
                            overduePhoneNotice += "“" + nodeName + "”节点已于" + htmlExpirationDate + "超期";
                            overdueCount++;
                        }
                    }
                }

                // A section with no rows is replaced entirely by the "无节点" text, for mail, message
                // and phone alike, instead of an empty table.
                if (hasDataOverdue)
                {
                    sendHtmlNotice = sendHtmlNotice + "</tbody></table>";
                    sendMessageNotice = sendMessageNotice + "</tbody></table>";
                }
                else
                {
                    sendHtmlNotice = "无节点";
                    sendMessageNotice = "无节点";
                    sendPhoneNotice = "无节点";
                }

                if (hasDataOverdueEmpty)
                {
                    overdueHtmlNotice = overdueHtmlNotice + "</tbody></table>";
                    overdueMessageNotice = overdueMessageNotice + "</tbody></table>";
                }
                else
                {
                    overdueHtmlNotice = "无节点";
                    overdueMessageNotice = "无节点";
                    overduePhoneNotice = "无节点";
                }

                if (!hasDataOverdue && !hasDataOverdueEmpty)
                {
                    return;
                }


                // Each channel's text goes out only if the matching Enabled flag from the
                // configuration is set; the helper receives all three along with the site id.
                var remind = new NoticeRemindModel();
                remind.AdministratorIds = adminIds.ToList();
                remind.EnabledMailNotice = model.ContentUpdateRemindConfig.EmailEnabled;
                // Placeholders are replaced by literal text, so a template that lacks a
                // placeholder simply omits that value. Mail receives the HTML tables.
                remind.MailNoticeContent = model.ContentUpdateRemindConfig.EmailTemplate
                    .Replace("{即将逾期的内容需要更新}", sendHtmlNotice)
                    .Replace("{即将逾期的节点数量}", notifiedCount.ToString())
                    .Replace("{最近即将逾期日期}", date)
                    .Replace("{已经过期的内容需要更新}", overdueHtmlNotice)
                    .Replace("{已经过期的节点数量}", overdueCount.ToString());
                remind.EnabledMessageNotice = model.ContentUpdateRemindConfig.MessageEnabled;
                remind.MessageNoticeContent = model.ContentUpdateRemindConfig.MessageTemplate
                    .Replace("{即将逾期的内容需要更新}", sendMessageNotice)
                    .Replace("{即将逾期的节点数量}", notifiedCount.ToString())
                    .Replace("{最近即将逾期日期}", date)
                    .Replace("{已经过期的内容需要更新}", overdueMessageNotice)
                    .Replace("{已经过期的节点数量}", overdueCount.ToString());
                remind.EnabledPhoneMessageNotice = model.ContentUpdateRemindConfig.PhoneMessageEnabled;
                // The phone text also fills in the blank-node count, which the mail and message
                // templates do not receive.
                remind.PhoneMessageNoticeContent = model.ContentUpdateRemindConfig.PhoneMessageTemplate
                    .Replace("{即将逾期的内容需要更新}", sendPhoneNotice)
                    .Replace("{即将逾期的节点数量}", notifiedCount.ToString())
                    .Replace("{最近即将逾期日期}", date)
                    .Replace("{已经过期的内容需要更新}", overduePhoneNotice)
                    .Replace("{已经过期的节点数量}", overdueCount.ToString())
                    .Replace("{没有内容的节点数量}", emptyNodeCount.ToString());
                remind.Sender = "ContentManage";

                // Sent per site inside the loop, so each site's administrators receive only their
                // own site's nodes.
                noticeRemindHelper.SendNoticeRemind(remind, item);
            }
        }

        /// <summary>
        /// 逾期通知排行榜
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetRanking()
        {
            // Counts overdue content nodes per site name, over all front-enabled sites, using the
            // same instance caches as the notice methods.
            var returnDictionary = new Dictionary<string, int>();
            var siteList = siteLogic.GetAll().ToList();
            var returnNodes = GetNodes(c => c.NodeType == NodeType.Content && siteList.Any(p => p.SiteId == c.SiteId && p.FrontEnable) &&
                                            c.NodeStatus == NodeStatus.Open && c.Archived == false);

            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();

            List<Site> sites = null;
            var returnList = GetNodeLastTimesWithoutSiteIdFromCache();
            foreach (var node in returnNodes)
            {
                var childNode = returnNodes.Where(c => c.Left > node.Left && c.Right < node.Right && c.SiteId == node.SiteId).ToList();
                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                if (IsBlankNode(node, lastTime, childNode))
                {
                    // Site names are loaded only once some node passes the blank-node gate.
                    sites ??= siteLogic.GetAll().ToList();
                    var cycleDays = node.NodeUpdateCycleId > 0
                        ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                        : 0;

                    // Uses the 1800 sentinel; a blank node therefore takes the lastDate.Year ==
                    // 1800 branch below and gets -1.
                    var lastDate = lastTime?.LastTime ?? new DateTime(1800, 1, 1);
                    if (childNode.Count > 0)
                    {
                        var childIds = childNode.Select(c => c.NodeId).ToList();
                        var childReturnList = returnList.Where(c =>
                            childIds.Contains(c.NodeId)
                        );
                        if (childReturnList.Any())
                        {
                            var childLastTime = childReturnList.Max(c => c.LastTime);
                            lastDate = lastDate > childLastTime ? lastDate : childLastTime;
                        }
                    }

                    if (node.NodeUpdateCycleId > 0 || lastDate.Year == 1800)
                    {
                        // cycleDays is nullable, so days is an int?. A missing cycle definition
                        // gives null, and null < 0 is false, so such nodes are not counted.
                        var days = lastDate.Year > 1800
                               ? cycleDays - (int?)Math.Ceiling((DateTime.Today - lastDate).TotalDays)
                               : -1;
                        if (days < 0)
                        {
                            // Counts are keyed by SiteName, so two sites sharing a name are added
                            // together.
                            var siteName = sites.First(c => c.SiteId == node.SiteId).SiteName;
                            if (returnDictionary.ContainsKey(siteName))
                            {
                                returnDictionary[siteName]++;
                            }
                            else
                            {
                                returnDictionary.Add(siteName, 1);
                            }
                        }
                    }
                }
            }
            // The descending order is carried only by the dictionary's enumeration order, which
            // GetRankingForEchart reads back by index.
            var sortList =
                returnDictionary.OrderByDescending(c => c.Value).ToDictionary(c => c.Key, c => c.Value);
            return sortList;
        }

        /// <summary>
        /// 逾期节点列表
        /// </summary>
        /// <returns></returns>
        public List<NodeUpdateCycleStatisticsViewModel> GetOverdueNodes()
        {
            // Lists overdue and never-published content nodes with their site names, using the
            // same gate and sentinel rules as GetRanking.
            var siteList = siteLogic.GetAll().ToList();
            var returnNodes = GetNodes(c => c.NodeType == NodeType.Content && siteList.Any(p => p.SiteId == c.SiteId && p.FrontEnable) &&
                                            c.NodeStatus == NodeStatus.Open && c.Archived == false);

            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();

            List<Site> sites = null;
            var returnModel = new List<NodeUpdateCycleStatisticsViewModel>();

            var returnList = GetNodeLastTimesWithoutSiteIdFromCache();
            foreach (var node in returnNodes)
            {
                var childNode = returnNodes.Where(c => c.Left > node.Left && c.Right < node.Right && c.SiteId == node.SiteId).ToList();
                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                if (IsBlankNode(node, lastTime, childNode))
                {
                    sites ??= siteLogic.GetAll().ToList();

                    // Identity fields are filled only once the node is known to be overdue.
                    var cycle = new NodeUpdateCycleStatisticsViewModel();
                    cycle.CycleDays = node.NodeUpdateCycleId > 0
                        ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                        : 0;
                    cycle.LastDate = lastTime?.LastTime ?? new DateTime(1800, 1, 1);

                    if (childNode.Count > 0)
                    {
                        var childIds = childNode.Select(c => c.NodeId).ToList();
                        var childReturnList = returnList.Where(c =>
                            childIds.Contains(c.NodeId)
                        );
                        if (childReturnList.Any())
                        {
                            var childLastTime = childReturnList.Max(c => c.LastTime);
                            cycle.LastDate = cycle.LastDate > childLastTime ? cycle.LastDate : childLastTime;
                        }
                    }

                    // Nodes that skip this branch keep the view model's default Days, and the test
                    // below decides on that value.
                    if (node.NodeUpdateCycleId > 0 || cycle.LastDate.Value.Year == 1800)
                    {
                        cycle.Days = cycle.LastDate.Value.Year > 1800
                               ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                               : -1;
                    }

                    if (cycle.Days < 0)
                    {
                        // First throws if the node's site is missing from the site list.
                        cycle.SiteName = sites.First(c => c.SiteId == node.SiteId).SiteName;

                        cycle.NodeId = node.NodeId;
                        cycle.NodeName = node.NodeName;
                        cycle.NodeUpdateCycleId = node.NodeUpdateCycleId;
                        if (cycle.NodeUpdateCycleId > 0)
                        {
                            cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)?.NodeUpdateCycleName;
                        }

                        returnModel.Add(cycle);
                    }
                }
            }
            return returnModel;
        }

        /// <summary>
        /// 获取逾期通知排行榜，供前台echart图表构造使用
        /// </summary>
        /// <returns></returns>
        public string GetRankingForEchart()
        {
            // The ranking arrives sorted by count, highest first; walking it backwards adds the
            // categories in ascending order.
            var list = GetRanking();
            var dataList = new List<ChartData>();

            for (var i = list.Count - 1; i >= 0; i--)
            {
                var item = list.ElementAt(i);
                var data = new ChartData();
                var valueList = new List<int>();

                data.Category = item.Key;
                // Each category carries a single-value series: that site's overdue count.
                valueList.Add(item.Value);
                data.Series = valueList;
                dataList.Add(data);
            }

            // The tooltip is hidden and the toolbox offers switching between line and bar.
            var option = new Option
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Title = new Title
                {
                    Text = "",
                    Show = true
                },
                Toolbox = new Toolbox
                {
                    Show = true,
                    Feature = new Feature()
                    {
                        MagicType = " {type: ['line', 'bar']}",
                    }
                },
            };
            // One series rule supplies the display name of the single series.
            var constraint = new SeriesConstraint()
            {
                Rules = new List<SeriesRule>()
                {
                    new SeriesRule()
                    {
                        DisplayName = "逾期数",
                    },
                }
            };
            // The helper turns the options, chart type, data and series rules into the string
            // passed to the front-end chart.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Bar, dataList, constraint);
        }

        #region 定时

        /// <summary>
        /// 定时隐藏节点
        /// </summary>
        public void TimingHiddenNode()
        {
            var nodelogic = nodeLogic;
            // Covers every node with a cycle that is not closed, in any site; type and archived
            // state are not checked.
            var returnNodes = nodelogic.GetMany(c => c.NodeUpdateCycleId > 0 && c.NodeStatus != NodeStatus.Close);
            var nodeIds = returnNodes.Select(t=>t.NodeId);

            var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();
            // Recomputed on every run rather than taken from the instance cache, so it reflects
            // the current publish times.
            var returnList = GetNodeLastTimes();

            foreach (var nodeId in nodeIds)
            {
                // Each node is reloaded without tracking, so the status change below is saved
                // through Modify on this detached copy.
                var node = nodelogic.GetEntityAsNoTracking(nodeId);
                // Descendants come from returnNodes, so only descendants that have their own cycle
                // and are not closed count toward the roll-up.
                var childNode = returnNodes.Where(c => c.Left > node.Left && c.Right < node.Right && c.SiteId == node.SiteId).ToList();

                var cycle = new NodeUpdateCycleStatisticsViewModel
                {
                    NodeId = node.NodeId,
                    NodeName = node.NodeName,
                    NodeUpdateCycleId = node.NodeUpdateCycleId,
                    SiteId = node.SiteId
                };
                if (cycle.NodeUpdateCycleId > 0)
                {
                    cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)?.NodeUpdateCycleName;
                }
                cycle.CycleDays = node.NodeUpdateCycleId > 0
                    ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                    : 0;
                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                // MinValue sentinel: a node with no publish time anywhere gets Days -1 and is
                // treated as overdue.
                cycle.LastDate = lastTime?.LastTime ?? DateTime.MinValue;

                if (childNode.Count > 0)
                {
                    var childIds = childNode.Select(c => c.NodeId).ToList();
                    var childReturnList = returnList.Where(c =>
                        childIds.Contains(c.NodeId)
                    );
                    if (childReturnList.Any())
                    {
                        var childLastTime = childReturnList.Max(c => c.LastTime);
                        cycle.LastDate = cycle.LastDate > childLastTime ? cycle.LastDate : childLastTime;
                    }
                }

                cycle.Days = cycle.LastDate.Value.Year > DateTime.MinValue.Year
                    ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                    : -1;

                // An open, overdue node is hidden. Any other node that is currently hidden is set
                // back to Open.
                if(cycle.Days < 0 && node.NodeStatus == NodeStatus.Open)
                {
                    UpdateNodeStatus(nodelogic, node, NodeStatus.Hide);
                }
                else
                {
                    if (node.NodeStatus == NodeStatus.Hide)
                    {
                        UpdateNodeStatus(nodelogic, node, NodeStatus.Open);
                    }
                }
            }
        }

        /// <summary>
        /// 发布内容时更新节点状态
        /// </summary>
        /// <param name="publishTime"></param>
        /// <param name="nodeId"></param>
        public void UpdateNodeStatus(DateTime? publishTime, int nodeId)
        {
            // Called when content is published to a node. It can only reopen a hidden node and
            // never hides one.
            var nodelogic = nodeLogic;
            var node = nodelogic.GetEntityAsNoTracking(nodeId);

            // Open or closed nodes are left as they are.
            if (node.NodeStatus == NodeStatus.Hide)
            {
                var listNodeUpdateCycle = nodeUpdateCycleLogic.GetAll().ToList();
                // Only the node's own last time is used here; descendants are not rolled up as
                // they are in TimingHiddenNode.
                var returnList = GetNodeLastTimes();

                var cycle = new NodeUpdateCycleStatisticsViewModel
                {
                    NodeId = node.NodeId,
                    NodeName = node.NodeName,
                    NodeUpdateCycleId = node.NodeUpdateCycleId,
                    SiteId = node.SiteId
                };
                if (cycle.NodeUpdateCycleId > 0)
                {
                    cycle.NodeUpdateCycleName = listNodeUpdateCycle.First(c => c.NodeUpdateCycleId == cycle.NodeUpdateCycleId)?.NodeUpdateCycleName;
                }
                cycle.CycleDays = node.NodeUpdateCycleId > 0
                    ? listNodeUpdateCycle.Find(c => c.NodeUpdateCycleId == node.NodeUpdateCycleId)?.CycleDays
                    : 0;
                var lastTime = returnList.FirstOrDefault(c => c.NodeId == node.NodeId);
                cycle.LastDate = lastTime?.LastTime ?? DateTime.MinValue;

                cycle.Days = cycle.LastDate.Value.Year > DateTime.MinValue.Year
                        ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - cycle.LastDate.Value).TotalDays)
                        : -1;

                // A hidden node that is already within its cycle is left for TimingHiddenNode to
                // reopen.
                if (cycle.Days < 0)
                {


                    // Checks whether the new publish time alone restores the cycle. A 7-day cycle
                    // with a publish time earlier today gives a negative span, ceiling 0, so
                    // pubDays is 7 and the node reopens. publishTime must not be null here.
                    var pubDays = publishTime.Value.Year > DateTime.MinValue.Year
                   ? cycle.CycleDays.Value - (int)Math.Ceiling((DateTime.Today - publishTime.Value).TotalDays)
                   : -1;

                    if (pubDays >= 0)
                    {
                        // These are the same three steps as the private UpdateNodeStatus: set the
                        // status, save it, then clear the site's node cache.
                        node.NodeStatus = NodeStatus.Open;
                        nodelogic.Modify(node);
                        nodelogic.ClearCache(node.SiteId);
                    }
                }
            }
        }

        #endregion 定时

        #region 私有方法

        /// <summary>
        /// 获取节点最后发布时间列表
        /// </summary>
        /// <returns></returns>
        List<NodeLastTimeViewModel> GetNodeLastTimes(int siteId = 0)
        {
            // Builds one entry per content node and table holding the latest approved PublishTime,
            // and one combined entry per node that has references. The result can contain several
            // entries for the same NodeId.
            var nodeDb = Repository.DbContext.Nodes;
            var articelDb = Repository.DbContext.Articles;
            var photoDb = Repository.DbContext.Photos;
            var videoDb = Repository.DbContext.Videos;
            var contentDb = Repository.DbContext.Contents;
            var publicDb = Repository.DbContext.PublicInformations;
            var archiveDb = Repository.DbContext.Archives;
            var referenceNodeDb = Repository.DbContext.NodeReferenceRelations;

            var returnList = new List<NodeLastTimeViewModel>();
            Expression<Func<Node, bool>> nodeExpression = null;
            Expression<Func<Node, bool>> nodeReferenceExpression = null;
            // 0 covers all sites; otherwise both node filters are limited to the given site.
            if (siteId == 0)
            {
                nodeExpression = x => x.NodeType == NodeType.Content && x.NodeReferenceCount == 0;
                nodeReferenceExpression = n => n.NodeType == NodeType.Content;
            }
            else
            {
                nodeExpression = x => x.SiteId == siteId && x.NodeType == NodeType.Content && x.NodeReferenceCount == 0;
                nodeReferenceExpression = n => n.SiteId == siteId && n.NodeType == NodeType.Content;
            }

            // Only content nodes with no references are resolved table by table; nodes with
            // references are handled in the loop below.
            var nodeIds = nodeDb.Where(nodeExpression).Select(n => n.NodeId).ToList();

            // Each of the six tables gives at most one entry per node: the latest approved publish
            // time in that table.
            returnList = articelDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList();
            returnList.AddRange(photoDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList());
            returnList.AddRange(videoDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList());
            returnList.AddRange(contentDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList());
            returnList.AddRange(publicDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList());
            returnList.AddRange(archiveDb.Where(c => c.Status == Status.Approve && nodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList());

            // Content nodes with at least one reference get a single entry that takes their
            // referenced nodes into account.
            var referenceNodes = nodeDb.Where(nodeReferenceExpression).Where(c => c.NodeReferenceCount > 0)
                .Select(c => c.NodeId).ToList();
            foreach (var nodeId in referenceNodes)
            {
                // Collects the ids of the nodes this node references. The site filter is applied
                // only to the referencing node, not to the referenced ones.
                var referenceNodeIds = referenceNodeDb.Where(c => c.NodeId == nodeId && nodeDb.Where(nodeReferenceExpression).Select(n => n.NodeId).Contains(c.NodeId))
                    .Select(c => c.ReferenceNodeId).ToList();
                // The node's own content is included along with its referenced nodes.
                referenceNodeIds.Add(nodeId);

                // Runs six queries per referencing node, so the cost grows with the number of such
                // nodes.
                var nodeRearticelDb = articelDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                .GroupBy(a => a.NodeId)
                .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                .ToList();
                nodeRearticelDb.AddRange(photoDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                    .GroupBy(a => a.NodeId)
                    .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                    .ToList());
                nodeRearticelDb.AddRange(videoDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                    .GroupBy(a => a.NodeId)
                    .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                    .ToList());
                nodeRearticelDb.AddRange(contentDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                    .GroupBy(a => a.NodeId)
                    .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                    .ToList());
                nodeRearticelDb.AddRange(publicDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                    .GroupBy(a => a.NodeId)
                    .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                    .ToList());
                nodeRearticelDb.AddRange(archiveDb.Where(c => c.Status == Status.Approve && referenceNodeIds.Contains(c.NodeId.Value))
                    .GroupBy(a => a.NodeId)
                    .Select(c => new NodeLastTimeViewModel { NodeId = c.Key.Value, LastTime = c.Max(a => a.PublishTime) })
                    .ToList());
                // The single entry takes the latest time across the node itself and all its
                // referenced nodes, in all six tables. A node with no approved content anywhere
                // gets no entry.
                if (nodeRearticelDb.Any())
                {
                    var lastDate = nodeRearticelDb.Select(c => c.LastTime).Max();
                    returnList.Add(new NodeLastTimeViewModel { NodeId = nodeId, LastTime = lastDate });
                }
            }
            // Callers treat a missing entry as "never published", each with its own sentinel date.
            return returnList;
        }

        IList<NodeLastTimeViewModel> GetNodeLastTimesWithoutSiteIdFromCache()
        {
            // The first call decides the snapshot; publish times added later are not seen by this
            // instance.
            if (nodeLastTimes == null)
            {
                nodeLastTimes = GetNodeLastTimes();
            }
            return nodeLastTimes;
        }

        IList<Node> GetNodes(Expression<Func<Node, bool>> expression)
        {
            // Every node of every site is held in memory after the first call.
            if (cacheNodes == null)
            {
                cacheNodes = nodeLogic.GetAll().ToList();
            }

            // The expression is compiled and run in memory against the cached list on each call.
            return cacheNodes.Where(expression.Compile()).ToList();
        }

        //定时任务修改节点状态
        void UpdateNodeStatus(NodeLogic nodeLogic, Node node, NodeStatus nodeStatus)
        {
            // The caller's NodeLogic is used for the save, and the site's node cache is cleared so
            // the new status becomes visible.
            node.NodeStatus = nodeStatus;
            nodeLogic.Modify(node);
            nodeLogic.ClearCache(node.SiteId);
        }

        /// <summary>
        /// 统计的栏目列表
        /// </summary>
        bool IsBlankNodeToGetList(Node node, int childNodeCount, DateTime? lastDateTime)
        {
            // True only for a content node whose NodeUpdateCycleId is null, with no content
            // descendants and no publish time. A cycle id of 0 still counts as a value, so such a
            // node does not qualify.
            return node.NodeType == NodeType.Content
                   && (!node.NodeUpdateCycleId.HasValue && childNodeCount == 0) && !lastDateTime.HasValue;
        }

        /// <summary>
        /// 是否是空白节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="lastTime"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        bool IsBlankNode(Node node, NodeLastTimeViewModel lastTime, List<Node> child)
        {
            // Reduces to: a content node that has a cycle, or has no publish-time entry, or has
            // descendants. The only content nodes it rejects have no cycle, a publish time of
            // their own and no descendants in the list passed in; non-content nodes are always
            // rejected.
            return (node.NodeUpdateCycleId > 0 || !((lastTime != null || child.Count > 0) && child.Count <= 0)) &&
                   node.NodeType == NodeType.Content;
        }

        #endregion 私有方法
    }
}

/*
 * Archives content in bulk by node and date range, and reports which content kinds have matching
 * items. BatchFiling narrows the requested nodes by the current administrator's "Recycle" node
 * permissions and builds one predicate. It reads the matching content ids, then clears their
 * cache, updates the rows and queues index and static page work for those ids. The two
 * GetMoldTypeList overloads query each of six content kinds in turn and return the kinds that have
 * matches, in a fixed order. DeletePushDataUpdateExistsPendingAudit walks a node's level directory
 * and uses GetisExists to decide, node by node, whether to call
 * BatchUpdateNodeExistsPendingAuditByFalse.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Archive = DradeZo.Modules.ContentManage.Models.Archive;
using Content = DradeZo.Modules.ContentManage.Models.Content;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /*
     * 投稿辅助方法类
     * 指合逻辑代码中依赖的辅助方法
     */

    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// Returns true only when at least one item matched and was archived; an empty node list,
        /// or one emptied by the permission filter, returns false without touching data.
        /// </summary>
        public bool BatchFiling<T>(ICollection<int> nodeIds, int type, DateTime startDate, DateTime endDate,
            bool isRelease = false, bool isInformationCenter = false)
            where T : class, IContent, new()
        {
            var baseContentLogic = this.GetBaseContentLogic<T>();
            int permission;
            var adminId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // When isInformationCenter is true the permission filter is skipped, so every
            // requested node id is used as given.
            if (isInformationCenter == false)
            {
                #region  管理员栏目权限

                // Filtering applies only to non-super administrators on a site whose SiteAuthorize
                // result is non-zero.
                if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != 0)
                {
                    permission = adminId;
                    //如果栏目授权时，非授权的栏目或者非所在组授权的栏目直接清空
                    var isAdminNodePermissionSetAny = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId,
                        permission, "Recycle");
                    // Without an all-nodes grant, the request is cut to granted nodes: requested
                    // {3,5,8} with granted {5,8,9} leaves {5,8}.
                    if (isAdminNodePermissionSetAny == false)
                    {
                        var nodePermissionSetNodeIds = nodePermissionSetRelationLogic.GetNodeIds(permission, "Recycle").ToList();
                        nodeIds = nodeIds.Intersect(nodePermissionSetNodeIds).ToList();
                    }
                }

                #endregion
            }
            if (nodeIds.Count > 0)
            {
                // A null NodeId is compared as 0, so content without a node matches only if 0 was
                // requested; the item's node must also be Open.
                Expression<Func<T, bool>> predicate = m => nodeIds.Contains(m.NodeId ?? 0) && (m.Node.NodeStatus == NodeStatus.Open);
                // type 1 filters by CreateTime and any other value by PublishTime; both bounds are
                // exclusive, so an item stamped exactly at startDate or endDate is left out.
                if (type == 1)
                {
                    predicate = predicate.And(m => m.CreateTime > startDate && m.CreateTime < endDate);
                }
                else
                {
                    predicate = predicate.And(m => m.PublishTime > startDate && m.PublishTime < endDate);
                }
                if (isRelease)
                {
                    predicate = predicate.And(m => m.Status == Status.Approve);
                }
                // The ids are read before BatchUpdate because the release branch changes Status,
                // after which the same predicate would no longer find those rows.
                var contents = baseContentLogic.GetMany(predicate).Select(x => x.ContentId).ToList();
                if (contents.Any())
                {
                    var siteId = SiteContext.Current.SiteId;
                    var modifyUser = SiteContext.Current.Admin.AdministratorName;
                    // Cache entries for the matched ids are removed before the rows change.
                    DeleteContentCache<T>(contents);
                    if (isRelease) //批量取消发布归档
                    {
                        // Approved items go back to ApproveWait with the archive flag set, so the
                        // index receives delete instructions and their static pages are deleted.
                        baseContentLogic.BatchUpdate(predicate, x => new T
                        {
                            Archived = true,
                            Status = Status.ApproveWait,
                            AutoSync = false,
                            ArchivedTime = DateTime.Now
                        });
                        indexInstructionProvider.BatchAddDeleteInstructionByNotVerify(baseContentLogic.
                            GetIndexContentProviderName(), contents);
                        staticHtmlContentHelper.BatchDelete<T>(siteId, modifyUser, contents, "批量取消发布并归档{MoldName}", true);
                    }
                    else
                    {
                        // Without isRelease the status is kept and static pages are added for the
                        // archived ids.
                        baseContentLogic.BatchUpdate(predicate, x => new T { Archived = true, AutoSync = false, ArchivedTime = DateTime.Now });
                        staticHtmlContentHelper.BatchAdd<T>(siteId, modifyUser, contents, "批量归档{MoldName}");
                    }

                    // Runs the content logic's filing hook once all updates and queued work for
                    // these ids are done.
                    baseContentLogic.OnBatchFilingExecutingInternal(contents);
                    return true;
                }
            }
            return false;
        }
        //分类
        public List<MoldType> GetMoldTypeList(Status status, int? nodeId)
        {
            // Each of the six content kinds is counted separately; a kind is listed when its count
            // is above zero.
            var moldTypeList = new List<MoldType>();
            int atc, ptc, vtc, dc, pubc, arc;
            // A null or non-positive nodeId counts across all nodes instead of one node's
            // children.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                // The child id sequence is used inside every count query that follows rather than
                // collected into a list first.
                var nodeList = contentNodeLogic.GetChildNodeList(nodeId.Value).Select(m => m.NodeId);
                atc = this.GetBaseContentLogic<Article>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
                ptc = this.GetBaseContentLogic<Photo>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
                vtc = this.GetBaseContentLogic<Video>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
                dc = this.GetBaseContentLogic<Content>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
                pubc = this.GetBaseContentLogic<PublicInformation>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
                arc = this.GetBaseContentLogic<Archive>().Count(m => m.Status == status && nodeList.Contains(m.NodeId.Value));
            }
            else
            {
                atc = this.GetBaseContentLogic<Article>().Count(m => m.Status == status);
                ptc = this.GetBaseContentLogic<Photo>().Count(m => m.Status == status);
                vtc = this.GetBaseContentLogic<Video>().Count(m => m.Status == status);
                dc = this.GetBaseContentLogic<Content>().Count(m => m.Status == status);
                pubc = this.GetBaseContentLogic<PublicInformation>().Count(m => m.Status == status);
                arc = this.GetBaseContentLogic<Archive>().Count(m => m.Status == status);
            }

            // The list order is fixed: Article, Photo, Video, Content, PublicInformation, Archive,
            // whatever the counts are.
            if (atc > 0)
            {
                moldTypeList.Add(MoldType.Article);
            }

            if (ptc > 0)
            {
                moldTypeList.Add(MoldType.Photo);
            }

            if (vtc > 0)
            {
                moldTypeList.Add(MoldType.Video);
            }

            if (dc > 0)
            {
                moldTypeList.Add(MoldType.Content);
            }

            if (pubc > 0)
            {
                moldTypeList.Add(MoldType.PublicInformation);
            }

            if (arc > 0)
            {
                moldTypeList.Add(MoldType.Archive);
            }

            return moldTypeList;
        }
        //分类
        public List<MoldType> GetMoldTypeList()
        {
            // Unlike the counting overload, this one looks only at items whose Inputter equals the
            // current administrator's name and uses Exists checks.
            var moldTypeList = new List<MoldType>();
            var currentAdmin = SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            //分辨在投稿中是否存在类型
            var article = this.GetBaseContentLogic<Article>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));
            var photo = this.GetBaseContentLogic<Photo>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));
            var video = this.GetBaseContentLogic<Video>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));
            var content = this.GetBaseContentLogic<Content>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));
            var pubContent = this.GetBaseContentLogic<PublicInformation>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));
            var arc = this.GetBaseContentLogic<Archive>().Exists(m => m.Inputter == currentAdmin && (m.Status == Status.ApproveWait || m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit));

            // Kinds are added in the same fixed order as in the counting overload.
            if (article)
            {
                moldTypeList.Add(MoldType.Article);
            }

            if (photo)
            {
                moldTypeList.Add(MoldType.Photo);
            }

            if (video)
            {
                moldTypeList.Add(MoldType.Video);
            }

            if (content)
            {
                moldTypeList.Add(MoldType.Content);
            }

            if (pubContent)
            {
                moldTypeList.Add(MoldType.PublicInformation);
            }

            if (arc)
            {
                moldTypeList.Add(MoldType.Archive);
            }

            return moldTypeList;
        }
        //在栏目删除文章草稿箱时队文章做的数据操作
        public void DeletePushDataUpdateExistsPendingAudit<T>(int contentId, int nodeId)
            where  T : class, IContent, new()
        {
            // The node is loaded first because its level directory supplies the ids to check.
            var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
            // The directory ids are visited from highest to lowest.
            var sortlist = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            foreach (var item in sortlist)
            {
                // A node whose child list is empty is skipped and keeps its flag unchanged.
                var thenodelist = contentNodeLogic.GetChildNodeList(item);
                if (thenodelist.Any())
                {
                    var nodeIds = thenodelist.Select(x => x.NodeId).ToList();
                    // For example, if node 7's children hold no other item of status 0 besides
                    // contentId, node 7 gets BatchUpdateNodeExistsPendingAuditByFalse.
                    bool result = GetisExists<T>(nodeIds, contentId);
                    if (result == false)
                    {
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(item);
                    }
                } 
            }
        }
        #region  公共方法

        /// <summary>
        /// True when any T item in the given nodes has status 0 and a ContentId other than
        /// contentId, so the item being handled never counts itself; an empty ids list yields
        /// false.
        /// </summary>
        public bool GetisExists<T>(List<int> ids, int contentId) where T : class, IContent, new()
        {
            var baseContentLogic = this.GetBaseContentLogic<T>();
            var result = false;
            result = baseContentLogic.Exists(x => ids.Contains(x.NodeId.Value) && x.Status == 0 && x.ContentId != contentId);
            return result;
        }
        #endregion
    }
}

/*
 * Supplies the helper steps and overridable hooks used by the generic content logic. A content's
 * effective department comes from the content itself, then its node, then its nearest ancestor
 * node that has one. Stored not-approve opinions become view models that carry administrator
 * nicknames. Caches are cleared for nodes that reference the content's node, and a cache message
 * can be sent over RabbitMQ. The remaining helpers check site permission sets, load source models,
 * delete virtual contents, collect auto-sync copies and move link contents to pending audit, all
 * through the injected logic and provider fields and the shared Repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.Common.Models;
using DradeZo.Infrastructure;
using DradeZo.Foundation.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 重置ViewModel内部ExtendData
        /// </summary>
        /// <param name="model"></param>
        internal void ResetExtendData(T model)
        {
            // An empty list becomes null, so after this call each list is either null or holds at
            // least one item; an empty ContentCollectionTrackList, for example, ends up null.
            model.ContentCollectionTrackList = model.ContentCollectionTrackList != null && model.ContentCollectionTrackList.Any()
                ? model.ContentCollectionTrackList
                : null;
            model.ContentAuditProcessNotApproveOpinionList = model.ContentAuditProcessNotApproveOpinionList != null &&
                                                             model.ContentAuditProcessNotApproveOpinionList.Any()
                ? model.ContentAuditProcessNotApproveOpinionList
                : null;
            model.ContentNotApproveOpinionList = model.ContentNotApproveOpinionList != null && model.ContentNotApproveOpinionList.Any()
                ? model.ContentNotApproveOpinionList
                : null;
        }
        
        /// <summary>
        /// Does nothing here; a derived class may override it to add its own work for the given
        /// ids.
        /// </summary>
        internal virtual void OnBatchFilingExecutingInternal(ICollection<int> ids)
        {
        }

        internal virtual void OnBatchFilingExecutingApproveWaitInternal(ICollection<int> ids)
        {
        }

        /// <summary>
        /// Returns an empty list here, so callers get no histories unless a derived class overrides
        /// this.
        /// </summary>
        protected virtual IEnumerable<DradeZo.Foundation.History.BaseHistory> GetHistoriesById(int contentId)
        {
            return new List<DradeZo.Foundation.History.BaseHistory>();
        }

        protected virtual DeletedRecordType GetDeletedRecordType()
        {
            // The default record type is Content; a derived class may return another type.
            return DeletedRecordType.Content;
        }

        protected virtual void OnBatchFilingExecuting(ICollection<int> ids)
        {
        }

        protected virtual void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
        }
        /// <summary>
        /// 取有效的归属部门(即直属节点没有归属部门时，向上取第第一个拥有归属部门的节点)
        /// </summary>
        /// <param name="model"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        protected GlobalDepartment GetDeparent(IContent model, Node node)
        {
            // Zero means no department was found, and the method then returns null. A department
            // set on the content wins over one set on the node, and the node's wins over any
            // ancestor's.
            int departmentId = 0;

            if (model.DepartmentId > 0)
                departmentId = model.DepartmentId.Value;
            else if (node.DepartmentId > 0)
                departmentId = node.DepartmentId.Value;
            else
            { 
                // Only ancestors with a department are kept, deepest first. With parents at depth
                // 1 (department 5) and depth 3 (department 9), department 9 is chosen.
                var departments = contentNodeLogic.GetParentNodes(node.NodeId).Where(x => x.DepartmentId > 0)?.OrderByDescending(x => x.Depth)?.ToList();
                if (departments != null && departments.Count > 0)
                {
                    var departmentIds = departments.Select(x => x.DepartmentId);

                    // Value cannot be null here because the filter kept only DepartmentId greater
                    // than zero.
                    departmentId = departmentIds.FirstOrDefault().Value;
                }
            }

            if (departmentId > 0)
            {
                return dispatchDepartmentLogic.GetEntity(x => x.DepartmentId == departmentId);
            }
            else
                return null;
        }



        /// <summary>
        /// 获取审核过程不通过的意见的描述信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<ContentAuditProcessNotApproveOpinionViewModel> GetContentAuditProcessNotApproveOpinionList(IEnumerable<IContentAuditProcessNotApproveOpinion> list)
        {
            List<ContentAuditProcessNotApproveOpinionViewModel> result = new List<ContentAuditProcessNotApproveOpinionViewModel>();
            // Each opinion gives one view model, in input order; a null list throws in the
            // foreach.
            foreach (var v in list)
            {
                ContentAuditProcessNotApproveOpinionViewModel model = new ContentAuditProcessNotApproveOpinionViewModel();
                model.NotApproveOpinion = v.NotApproveOpinion;
                // One administrator lookup is made per opinion; if no administrator is found, the
                // name is left empty rather than failing.
                var entity = administratorLogic.GetEntity(v.AdministratorId);
                model.AdministratorName = entity != null ? entity.NickName : string.Empty;
                model.NotApproveTime = v.NotApproveTime;
                result.Add(model);
            }

            return result;
        }
        /// <summary>
        /// 获取发布不通过的意见的描述信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(IEnumerable<IContentNotApproveOpinion> list)
        {
            List<ContentNotApproveOpinionViewModel> result = new List<ContentNotApproveOpinionViewModel>();
            foreach (var v in list)
            {
                ContentNotApproveOpinionViewModel model = new ContentNotApproveOpinionViewModel();
                model.NotApproveOpinion = v.NotApproveOpinion;
                var entity = administratorLogic.GetEntity(v.AdministratorId);
                model.AdministratorName = entity != null ? entity.NickName : string.Empty;
                model.NotApproveTime = v.NotApproveTime;
                result.Add(model);
            }
            return result;
        }

        /// <summary>
        /// 清除引用文章相关缓存
        /// </summary>
        /// <param name="model">文章对象</param>
        /// <param name="includeDataBaseOutputCache">是否包含文章数据缓存</param>
        private void ClearReferenceContentCache(T model, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
        {
            // Finds the nodes that reference this content's node; for each one, the content's
            // cached output under that node is cleared.
            var nodeReferenceIds = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == model.NodeId).Select(x => x.NodeId);
            if (nodeReferenceIds.Any())
            {
                var nodes = contentNodeLogic.GetMany(x => nodeReferenceIds.Contains(x.NodeId));
                foreach (var n in nodes)
                {
                    // The cache key joins the node route and the content route with a double
                    // underscore; "news" and "a1" give "news__a1".
                    var url = $"{n.NodeRouteUrl}__{model.ContentRouteUrl}";
                    if (includeDataBaseOutputCache)
                    {
                        // The stored data cache is expired only when includeDataBaseOutputCache is
                        // true, which is the default; the file cache below is always cleared.
                        dataBaseOutputCacheProvider.CacheExpirationBySiteIdAndNodeIdAndContentId(n.SiteId, n.NodeId, model.ContentId);
                    }
                    urlCacheKeyProvider.ClearFileCache(url, n.SiteId);
                    if (sendUrlMessage)
                    {
                        // The message has the form "Url$<url>$<siteId>", for example
                        // "Url$news__a1$3".
                        rabbitMqHelper.Send("ContentViewCache",$"Url${url}${n.SiteId}");
                    }
                }
            }
        }

        /// <summary>
        /// 管理员在站点中是否经站点权限集合拥有 "模块/控制器/操作" 的权限
        /// </summary>
        public bool RoleAuthorize(int siteId, string moduleName, string controllerName, string actionName, string administratorName)
        {
            // First the permission sets that grant this module/controller/action are found, then
            // the administrators linked to those sets in the given site; relations without an
            // administrator are skipped.
            var permissionSetIds = siteProvider.GetSitePermissionSetIds(moduleName, controllerName, actionName);
            var administratorIds = siteProvider.GetSitePermissionSetRelationList(permissionSetIds, siteId).Where(x => x.AdministratorId.HasValue).Select(x => x.AdministratorId.Value).ToList();
            var administrator = managerProvider.GetAdministratorByAdminName(administratorName);
            // An unknown administrator name yields false.
            return administrator != null && administratorIds.Contains(administrator.AdministratorId);
        }

        /// <summary>
        /// 获取推送、投稿或采用的源内容；没有源时为 null
        /// </summary>
        public T GetSourceModel(T model)
        {
            // A SourceId of zero or less means the content has no source.
            return model.SourceId > 0 ? GetEntity(model.SourceId) : null;
        }

        /// <summary>
        /// 获取审核时原model
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="extendFieldList"></param>
        /// <returns></returns>
        private T GetSourceModel(int contentId, List<ContentExtendField> extendFieldList)
        {
            // A contentId of zero or less yields a fresh model stamped with the current time;
            // otherwise the stored content is loaded without change tracking.
            T sourceModel = contentId <= 0 ? new T { PublishTime = DateTime.Now } : GetEntityAsNoTracking(contentId);

            // The extend fields are injected before the content is initialised with them.
            extendFieldLogic.InjectExtendFieldList(extendFieldList);

            // The null-conditional skips initialisation when no content was found for the id.
            sourceModel?.ExtendContentObject.InitExtendContent(extendFieldList, sourceModel.ExtendContent);
            return sourceModel;
        }

        /// <summary>
        /// 删除虚拟文章.
        /// </summary>
        /// <param name="id">The id.</param>
        private void DeleteVirtual(int id)
        {
            // Removes every content whose ActualContentId equals the given id, then saves at once.
            Repository.BatchDelete(c => id == (int)c.ActualContentId);
            Save();
        }
        /// <summary>
        /// 批量删除虚拟文章.
        /// </summary>
        /// <param name="ids">The ids.</param>
        private void BatchDeleteVirtual(ICollection<int> ids)
        {
            // Same as DeleteVirtual but for a set of ids, with a single save.
            Repository.BatchDelete(c => ids.Contains((int)c.ActualContentId));
            Save();
        }

        /// <summary>
        /// 获取需要同步的内容ID集合.
        /// </summary>
        /// <param name="contentId">原始内容ID</param>
        /// <returns></returns>
        private List<int> GetDataCenterSyncContentIds(int contentId)
        {
            // Returns the ids of direct copies of one source that have AutoSync enabled, read
            // without tracking.
            return Repository.DbSet.AsNoTracking().Where(x => x.SourceId == contentId && x.AutoSync).Select(x => x.ContentId).ToList();
        }

        /// <summary>
        /// 获取需要同步的内容ID集合
        /// </summary>
        /// <param name="contentIds"></param>
        /// <returns></returns>
        private List<int> GetDataCenterSyncContentIds(ICollection<int> contentIds)
        {
            return GetMany(x => contentIds.Contains(x.SourceId) && x.AutoSync).Select(x => x.ContentId).ToList();
        }


        /// <summary>
        /// 获取需要同步且需要调整的内容ID集合
        /// </summary>
        /// <param name="contentIds"></param>
        /// <returns></returns>
        private List<int> GetSyncContentIds(ICollection<int> contentIds)
        {
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentIds);
            // Adds a second level: auto-sync copies of the first-level copies. If source 1 has
            // copies 2 and 3, and 3 has copy 4, the result is [2, 3, 4]; Union drops duplicates,
            // and deeper levels are not followed.
            var sqlContentIds = GetMany(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync).Select(x => x.ContentId).ToList();

            var syncContentIds = dataCenterContentIds.Union(sqlContentIds).ToList();

            return syncContentIds;
        }

        /// <summary>
        /// 直接将文章状态变更为待审
        /// </summary>
        /// <param name="url">文章Url</param>
        private void UpdateLinkContentToPendingAudit(string url)
        {
            // A link may be stored as "/path" or "~/path", so "a/b.html" matches "/a/b.html" and
            // "~/a/b.html".
            var rootUrl = "/" + url;
            var domainUrl = "~/" + url;
            var status = Status.PendingAudit;
            // Every content whose non-empty LinkUrl matches either form is set to PendingAudit in
            // one batch update.
            BatchUpdate(x => !string.IsNullOrEmpty(x.LinkUrl) && (x.LinkUrl == rootUrl || x.LinkUrl == domainUrl), x => new T { Status = status });
        }
    }
}

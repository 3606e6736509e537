/*
 * Decides whether the current administrator may act on content items or on a node for a given
 * purview code, and picks the BaseContentLogic instance that serves a content model type. Content
 * checks first let site administrators and holders of the purview across the whole site through.
 * They then apply status shortcuts and the node's content range (own items or department items),
 * and finally defer to the node-level check. The node-level check passes super administrators and
 * whole-site holders; anyone else needs a relation row linking the administrator, the node and a
 * permission set that carries the purview. Identity data comes from SiteContext.Current, so these
 * calls need an active site and admin context.
 */
using System;
using System.Linq;
using DradeZo.Infrastructure.StandardData;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Holds one content logic per content model type; both GetBaseContentLogic overloads choose
    /// among these six fields and return null when none matches.
    /// </summary>
    public class NodeInformationPermissionHelper : IInjectedService
    {
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly BaseContentLogic<Article> baseContentLogicArticle;
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly BaseContentLogic<Video> baseContentLogicVideo;
        private readonly BaseContentLogic<Content> baseContentLogicContent;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly NodeInformationPermission nodeInformationPermission;
        /// <summary>
        /// Supplies the site identity that is compared against 网站管理员 in the content-level checks.
        /// </summary>
        private readonly ISiteProvider siteProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeLogic nodeLogic;
        public NodeInformationPermissionHelper(
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            BaseContentLogic<Article> baseContentLogicArticle,
            BaseContentLogic<Photo> baseContentLogicPhoto,
            BaseContentLogic<Video> baseContentLogicVideo,
            BaseContentLogic<Content> baseContentLogicContent,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            BaseContentLogic<Archive> baseContentLogicArchive,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            NodeInformationPermission nodeInformationPermission,
            ISiteProvider siteProvider,
            PurviewHelper purviewHelper,
            NodeLogic nodeLogic
            )
        {
            // Each dependency is stored unchanged; no argument is checked for null here.
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.baseContentLogicArticle = baseContentLogicArticle;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.baseContentLogicContent = baseContentLogicContent;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.baseContentLogicArchive = baseContentLogicArchive;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            this.siteProvider = siteProvider;
            this.purviewHelper = purviewHelper;
            this.nodeLogic = nodeLogic;
        }
        /// <summary>
        /// Authorizes one content item of type TModel, which must be one of the six mapped model
        /// types so that a content logic is found. It returns true early for a site administrator
        /// or a whole-site holder of purview. Otherwise it loads the item, tries the status
        /// shortcuts, applies the node's content range, and only then asks AuthorizeByNodeId.
        /// </summary>
        internal bool AuthorizeByContentId<TModel>(int contentId, string purview) where TModel : class, IContent, new()
        {

            //判断管理员的权限
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 ||
                nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId, purview)) return true;
            IContent content = GetBaseContentLogic<TModel>().GetEntity(contentId);
            // A content item without a node maps to 0, which AuthorizeByNodeId rejects, so such an
            // item can pass only through the earlier shortcuts.
            int nodeId = content.NodeId ?? 0;
            // Deleted items are allowed for anyone holding the DeletedList right of BaseContent,
            // whatever their node; not-approved items work the same way with NotApproveList below.
            if (content.Status == Status.Deleted && purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
            {
                return true;
            }
            if (content.Status == Status.NotApprove && purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
            {
                return true;
            }
            var contentRange = nodePermissionSetLogic.GetNodeContentRange(nodeId);
            // With the own-information range only the inputter, matched by administrator name,
            // gets past; a match must still pass the node check at the end.
            if (contentRange == ContentRange.OwnInformation && content.Inputter != SiteContext.Current.Admin.AdministratorName)
            {
                return false;
            }
            if (contentRange == ContentRange.DepartmentInfo)
            {
                var dep = dispatchDepartmentLogic.GetCurrentDepartments().Select(d => d.DepartmentId).ToList();
                // With the department range, an item without a department goes on only for its
                // inputter; an item with a department needs it among the administrator's
                // departments. E.g. departments {3, 7}: an item in department 7 continues, one in
                // 5 is denied.
                if (!content.DepartmentId.HasValue)
                {
                    if (content.Inputter != SiteContext.Current.Admin.AdministratorName) return false;
                    //部门投稿可添加无部门的文章
                }
                else if (!dep.Contains(content.DepartmentId.Value))
                {
                    return false;
                }
            }
            return this.AuthorizeByNodeId(nodeId, purview);
        }

        /// <summary>
        /// <para>根据栏目Id判断内容管理权限的结果</para>
        /// <para>如果是超级管理员或者栏目管理团队成员返回true</para>
        /// <para>不是超级管理员且不是记录的查看人或者不是栏目管理团队的成员则返回false</para>
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="purview"></param>
        /// <typeparam name="TModel">内容的type类型</typeparam>
        /// <returns></returns>
        internal bool AuthorizeByContentIds<TModel>(ICollection<int> ids, string purview) where TModel : class, IContent, new()
        {
            // Batch form of AuthorizeByContentId without the status shortcuts: one failing item or
            // node denies the whole set, so the ids are allowed or denied together.
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 ||
                nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId, purview)) return true;
            // arr holds the node ids of the requested items; GetNodesContentRange sorts them into
            // nodeIds plus the node ids whose range is department or own information.
            var arr = this.GetBaseContentLogic<TModel>().GetContentNodeIds(ids);
            BaseContentLogic<TModel> content = this.GetBaseContentLogic<TModel>();
            nodePermissionSetLogic.GetNodesContentRange(arr, out List<int> nodeIds, out List<int> departmentRangeNodeIds, out List<int> ownRangeNodeIds);
            // The range checks run only when nodeIds does not have as many entries as arr.
            if (nodeIds.Count != arr.Length)
            {
                if (departmentRangeNodeIds.Any())
                {
                    var departmentIds = dispatchDepartmentLogic.GetCurrentDepartments().Select(d => d.DepartmentId).ToList();
                    // Denies when any requested item in a department-range node has a department
                    // outside the administrator's departments and was entered by someone else.
                    // Either a matching department or being the inputter is therefore enough here.
                    if (content.Exists(c => ids.Contains(c.ContentId) && departmentRangeNodeIds.Contains(c.NodeId.Value) && ((!departmentIds.Contains(c.DepartmentId.Value)) && c.Inputter != SiteContext.Current.Admin.AdministratorName)))
                        return false;
                }
                if (ownRangeNodeIds.Any())
                {
                    // Denies when any requested item in an own-range node was entered by another
                    // administrator.
                    if (content.Exists(c => ids.Contains(c.ContentId) && ownRangeNodeIds.Contains(c.NodeId.Value) && c.Inputter != SiteContext.Current.Admin.AdministratorName))
                        return false;
                }
            }

            //判断管理员的权限
            var isSiteAdmin = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId,
                SiteContext.Current.Admin.AdministratorInfo.AdministratorId, purview);
            if (isSiteAdmin) return true; //超级管理员和内容团队的成员可管理
            // The role ids are the permission sets that include purview; adminCurrentNodes then
            // lists every node where this administrator belongs to one of those sets.
            var roleIds = nodePermissionSetPermissionLogic.GetRoleIdsByPurview(purview); //获取包含权限代码所有的权限组Id集合
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var adminCurrentNodes = nodePermissionSetRelationLogic.GetMany(t => t.AdministratorId == administratorId && roleIds.Contains(t.NodePermissionSetId)).Select(t => t.NodeId).ToArray();
            // Every node id in arr must appear in adminCurrentNodes. E.g. arr {4, 9} with
            // adminCurrentNodes {4} fails on 9. An empty arr passes.
            foreach (var i in arr)
            {
                if (adminCurrentNodes.Contains(i)) continue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取RepositoryBase
        /// 用于内容的查询，更新，删除
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        internal BaseContentLogic<TModel> GetBaseContentLogic<TModel>(IContent model = null) where TModel : class, IContent, new()
        {
            // Maps TModel to its content logic by exact type, checked in the listed order. Article
            // also matches when TModel is assignable from IArticle, or when the passed model's
            // runtime type is. E.g. TModel Photo returns baseContentLogicPhoto. The as cast yields
            // the matching field; any other TModel gets null.
            if (typeof(TModel) == typeof(Article) ||
                typeof(TModel).IsAssignableFrom(typeof(IArticle)) ||
                (model != null && model.GetType().IsAssignableFrom(typeof(IArticle))))
            {
                return baseContentLogicArticle as BaseContentLogic<TModel>;
            }
            if (typeof(TModel) == typeof(Photo))
            {
                return baseContentLogicPhoto as BaseContentLogic<TModel>;
            }
            if (typeof(TModel) == typeof(Content))
            {
                return baseContentLogicContent as BaseContentLogic<TModel>;
            }
            if (typeof(TModel) == typeof(Video))
            {
                return baseContentLogicVideo as BaseContentLogic<TModel>;
            }
            if (typeof(TModel) == typeof(PublicInformation))
            {
                return baseContentLogicPublicInformation as BaseContentLogic<TModel>;
            }
            if (typeof(TModel) == typeof(Archive))
            {
                return baseContentLogicArchive as BaseContentLogic<TModel>;
            }
            return null;
        }

        /// <summary>
        /// 获取RepositoryBase
        /// 用于内容的查询，更新，删除
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal object GetBaseContentLogic(IContent model = null)
        {
            // Non-generic form that returns object, so callers cast the result themselves; a null
            // model yields null.
            if (model == null)
            {
                return null;
            }
            // IsAssignableFrom matches when the model's runtime type is the listed type or one of
            // its base types. The first match in this order wins, so a model whose type is a
            // common base of several listed types gets the article logic.
            if (model.GetType().IsAssignableFrom(typeof(Article)))
            {
                return baseContentLogicArticle;
            }
            if (model.GetType().IsAssignableFrom(typeof(Photo)))
            {
                return baseContentLogicPhoto;
            }
            if (model.GetType().IsAssignableFrom(typeof(Content)))
            {
                return baseContentLogicContent;
            }
            if (model.GetType().IsAssignableFrom(typeof(Video)))
            {
                return baseContentLogicVideo;
            }
            if (model.GetType().IsAssignableFrom(typeof(PublicInformation)))
            {
                return baseContentLogicPublicInformation;
            }
            if (model.GetType().IsAssignableFrom(typeof(Archive)))
            {
                return baseContentLogicArchive;
            }
            return null;
        }

        /// <summary>
        /// 综合 判断有无管理权限
        /// 是否组员 是否组长 是否是创始人
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="purview"></param>
        /// <returns></returns>
        internal bool AuthorizeByNodeId(int nodeId, string purview)
        {
            // Node ids below 1, including the 0 used for content without a node, are denied before
            // any lookup.
            if (nodeId < 1)
            {
                return false;
            }
            // The node's own SiteId, not the current site, is used for the super-administrator and
            // whole-site checks below.
            var node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var siteSupperAdminIds = SiteManager.GetSiteSupperAdminIds(node.SiteId);
            // Passes the node site's super administrators, any administrator flagged IsSuperAdmin,
            // and holders of purview across the node's site.
            if (siteSupperAdminIds.Contains(administratorId) ||
                SiteContext.Current.Admin.IsSuperAdmin ||
                nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(node.SiteId,
                    administratorId, purview))
            {
                return true;
            }
            var roleIds = nodePermissionSetPermissionLogic.GetRoleIdsByPurview(purview);
            // Otherwise it needs a relation row that ties this administrator to this exact node
            // through a permission set carrying purview. Rows for other nodes are not consulted.
            return nodePermissionSetRelationLogic.Exists(t =>
                t.AdministratorId == administratorId && t.NodeId == nodeId &&
                roleIds.Contains(t.NodePermissionSetId));
        }
    }
}

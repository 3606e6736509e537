/*
 * Clears cached output for an article and its node, compares and batch-edits article headings,
 * routes externally received articles to per-mold-type sync methods, and answers two permission
 * questions: whether an article counts as a friendly link and whether the current admin may act on
 * it. ClearContentCache works outward from the article to its node and department, then hands off
 * to node-level and referenced-content clearing. Both sync entry points first resolve missing
 * TargetMoldType values remotely, writing them into the passed models, then group by type. The
 * permission checks read node settings and the current SiteContext admin.
 */
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章逻辑类
    /// </summary>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        #region 相关内容缓存 

        /// <summary>
        /// 清理内容缓存
        /// </summary>
        /// <param name="model">文章</param>
        /// <param name="includeDataBaseOutputCache">是否包含数据输出库缓存</param>
        /// <param name="sendUrlMessage">是否发送消息更新缓存</param>
        public void ClearContentCache(T model, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
        {
            // A null model or a null NodeId makes this lifted comparison false, so nothing is
            // cleared.
            if (model?.NodeId > 0)
            {
                // The node supplies the site id for the URL caches and the node id for node-level
                // clearing; an unknown node stops all clearing, including referenced content.
                var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                if (node != null)
                {
                    int siteId = node.SiteId;
                    if (includeDataBaseOutputCache)
                    {
                        // Only expires entries for this node and content pair when the caller asks
                        // for it.
                        dataBaseOutputCacheProvider.CacheExpirationByNodeIdAndContentId(node.NodeId, model.ContentId);
                    }
                    if (!string.IsNullOrEmpty(model.ContentRouteUrl))
                    {
                        // The file cache is keyed by the route URL together with the site, so the
                        // same route on another site is left alone.
                        urlCacheKeyProvider.ClearFileCache(model.ContentRouteUrl, siteId);
                    }
                    if (sendUrlMessage)
                    {
                        // The dollar signs are literal separators, so route "a/b.html" on site 3
                        // sends "Url$a/b.html$3".
                        rabbitMqHelper.Send("ContentViewCache", $"Url${model.ContentRouteUrl}${siteId}");
                    }

                    // Stays empty when the article has no department, and that empty value is
                    // still passed to the node cache methods below.
                    string identifier = string.Empty;
                    if (model.DepartmentId.HasValue)
                    {
                        // Department articles are also served under a path prefixed by the
                        // department identifier, so route "a/b.html" with identifier "dep" also
                        // clears "dep/a/b.html".
                        identifier = dispatchDepartmentLogic.GetEntity(model.DepartmentId.Value).Identifier;
                        if (!string.IsNullOrEmpty(model.ContentRouteUrl))
                        {
                            urlCacheKeyProvider.ClearFileCache($"{identifier}/{model.ContentRouteUrl}", siteId);
                        }
                        if (sendUrlMessage)
                        {
                            rabbitMqHelper.Send("ContentViewCache", $"Url${identifier}/{model.ContentRouteUrl}${siteId}");
                        }

                    }
                    // The Sync variant also receives sendUrlMessage so the node-level clearing can
                    // be broadcast as well; the plain variant only clears locally.
                    if (sendUrlMessage)
                    {
                        contentNodeLogic.DeleteContentNodeCacheSync(node.NodeId, identifier, includeDataBaseOutputCache, sendUrlMessage);
                    }
                    else
                    {
                        contentNodeLogic.DeleteContentNodeCache(node.NodeId, identifier, includeDataBaseOutputCache);
                    }
                    // Runs last with the same flags, so referenced content is cleared the same way
                    // as this article.
                    ClearReferenceContentCache(model, includeDataBaseOutputCache, sendUrlMessage);
                }
            }
        }
        #endregion




        /// <summary>
        /// 判断是否相同内容
        /// </summary>
        /// <param name="newModel">新模型</param>
        /// <param name="sourceModel">源模型</param>
        public virtual bool IsSameContent(T newModel, T sourceModel) { 
            // Nulls on newModel are replaced with empty strings in place, so the caller's object
            // is changed and a null field matches an empty one in sourceModel.
            newModel.Subheading = newModel.Subheading ?? string.Empty;
            newModel.TitleIntact = newModel.TitleIntact ?? string.Empty;
            newModel.Intro = newModel.Intro ?? string.Empty;
            newModel.LinkUrl = newModel.LinkUrl ?? string.Empty;
            // Only Title, Subheading, TitleIntact and LinkUrl decide equality; comparison is
            // ordinal and case-sensitive.
            return string.Equals(newModel.Title, sourceModel.Title) &&
                string.Equals(newModel.Subheading, sourceModel.Subheading) &&
                string.Equals(newModel.TitleIntact, sourceModel.TitleIntact) &&
                string.Equals(newModel.LinkUrl, sourceModel.LinkUrl);
        }

        #region 同步站外内容

        #region 从外部程序接收数据

        /// <summary>
        /// 外部程序向模块组装模型和推送内容
        /// </summary>
        /// <param name="models"></param>
        public async Task SendToExternalSiteContents(List<T> models)
        {
            // A null or empty list does nothing.
            if (models != null && models.Any())
            {
                if (models.Exists(x => !x.TargetMoldType.HasValue))
                {

                    // Only models without a target type are sent for lookup; models that already
                    // have one keep it.
                    var untypedModels = models.Where(x => !x.TargetMoldType.HasValue).ToList();
                    //获取源内容类型
                    var contentIdMoldTypesResult = GetExternalSiteContentsMoldType(untypedModels);
                    // The lookup task is waited on synchronously before its result is read.
                    contentIdMoldTypesResult.Wait();
                    var contentIdMoldTypesStr = contentIdMoldTypesResult.Result;
                    if (!string.IsNullOrEmpty(contentIdMoldTypesStr) )
                    {
                        // The reply is JSON mapping content id to mold type.
                        var contentIdMoldTypes = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(contentIdMoldTypesStr);
                        if (contentIdMoldTypes != null && contentIdMoldTypes.Any())
                        {
                            foreach (KeyValuePair<int, MoldType> item in contentIdMoldTypes)
                            {
                                // Each returned type is written onto the model with the matching
                                // ContentId, so the caller's list is updated.
                                models.FirstOrDefault(x => x.ContentId == item.Key).TargetMoldType = item.Value;
                            }
                        }
                    }            
                }

            // Models still without a type, for example id 9 when the reply only mapped id 5, fall
            // out here and are never sent.
            var moldTypes = models.Where(x => x.TargetMoldType.HasValue).Select(x => x.TargetMoldType).Distinct().ToList();
                foreach (MoldType? moldType in moldTypes)
                {
                    // Each group holds every model sharing one mold type, so each type-specific
                    // send sees its models together.
                    var modelsMoldType = models.Where(x => x.TargetMoldType == moldType).ToList();

                    // Groups are sent one after another, each awaited before the next starts.
                    await SendToExternalSiteContentsByMoldType(modelsMoldType, moldType.Value);
                }
            }
        }

        /// <summary>
        /// 拉取数据后的同步方法
        /// </summary>
        /// <param name="models"></param>
        public async Task SendToExternalSiteNodeData(List<T> models)
        {
            // Same type resolution and grouping as SendToExternalSiteContents, but each group goes
            // to the node-data sync method used after pulled data.
            if (models != null && models.Any())
            {
                if (models.Exists(x => !x.TargetMoldType.HasValue))
                {

                    var untypedModels = models.Where(x => !x.TargetMoldType.HasValue).ToList();
                    //获取源内容类型
                    var contentIdMoldTypesResult = GetExternalSiteContentsMoldType(untypedModels);
                    contentIdMoldTypesResult.Wait();
                    var contentIdMoldTypesStr = contentIdMoldTypesResult.Result;
                    if (!string.IsNullOrEmpty(contentIdMoldTypesStr) )
                    {
                        var contentIdMoldTypes = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(contentIdMoldTypesStr);
                        if (contentIdMoldTypes != null && contentIdMoldTypes.Any())
                        {
                            foreach (KeyValuePair<int, MoldType> item in contentIdMoldTypes)
                            {
                                models.FirstOrDefault(x => x.ContentId == item.Key).TargetMoldType = item.Value;
                            }
                        }
                    }
                    
                }

                // Untyped models left after the lookup are skipped.
                var moldTypes = models.Where(x => x.TargetMoldType.HasValue).Select(x => x.TargetMoldType).Distinct().ToList();
                foreach (MoldType? moldType in moldTypes)
                {
                    var modelsMoldType = models.Where(x => x.TargetMoldType == moldType).ToList();

                    // Awaited per type, so groups are processed sequentially.
                    await SendToExternalSiteNodeDataByMoldType(modelsMoldType, moldType.Value);
                }
            }
        }

        #endregion


        #endregion



        /// <summary>
        /// 批量修改
        /// </summary>
        /// <param name="pushModels">推送实体</param>
        /// <param name="newModel">新内容新</param>
        public virtual void BatchModifyContent(List<T> pushModels, T newModel)
        {

            // Nothing changes unless there is at least one target and a source model.
            if (pushModels != null && pushModels.Any() && newModel != null)
            {
                // All targets take the same heading fields and ExtendContent from newModel; other
                // fields keep their own values.
                foreach (var item in pushModels)
                {
                    item.Title = newModel.Title;
                    item.Subheading = newModel.Subheading;
                    item.TitleIntact = newModel.TitleIntact;
                    item.LinkUrl = newModel.LinkUrl;
                    //状态不小于 0 时改为待审核，否则保持原状态
                    item.Status = item.Status >= 0 ? Status.PendingAudit : item.Status;
                    //修改扩展字段数据
                    item.ExtendContent = newModel.ExtendContent;
                }
                // Saved only after every item has been updated, one Modify call per item.
                pushModels.ForEach(x => Modify(x));
            }
        }


        /// <summary>
        /// 设置内容的同步状态
        /// </summary>
        /// <param name="model">内容实体</param>
        /// <returns>是否同步</returns>
        public bool SetAutoSync(T model) {
            // Only Push and Submit sources keep their AutoSync value; any other source type yields
            // false, and the model itself is not changed.
            return model.SourceType != SourceType.Push && model.SourceType != SourceType.Submit ? false : model.AutoSync;
        }




        /// <summary>
        /// 是否是友情链接,需要扩展字段类型存在 FriendSiteLinkType LogoUrl
        /// </summary>
        /// <param name="model"></param>
        public bool IsFriendlyLink(T model)
        {
            // Stays false unless one of the two named extend fields passes the permission test
            // below.
            bool isFriendlyLink = false;
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            // This needs a NodeId and an existing node. A node without a MoldId has no extend
            // fields, so it is not a friendly link.
            if (!node.MoldId.HasValue)
            {
                return isFriendlyLink;
            }
            //获取栏目权限集
            List<int> permissionSetIds = nodePermissionSetLogic.GetNodePermissionSetIds(model.NodeId.Value);
            // Field permissions are gathered for the node's mold across all permission sets bound
            // to the node.
            var fieldPermissions = fieldPermissionLogic.GetFieldPermissions(node.MoldId.Value, permissionSetIds);
            var fieldPermissionIds = fieldPermissions.Select(pi => pi.ExtendFieldId).ToArray();
            var mold = node.MoldId.HasValue ? contentMoldLogic.GetEntity(node.MoldId.Value) : null;
            // Uses the mold's loaded ExtendFields when present, otherwise queries the extend
            // fields by MoldId.
            var extendFields = mold?.ExtendFields ?? this.extendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();
            if (extendFields != null)
            {
                // The name match is exact and case-sensitive.
                var extendfield = extendFields.FirstOrDefault(pi => pi.ExtendFieldName == "FriendSiteLinkType" && pi.MoldId == node.MoldId.Value);
                if (extendfield != null)
                {
                    // The field counts only when its id is absent from the permission list
                    // returned above.
                    if (!fieldPermissionIds.Contains(extendfield.ExtendFieldId))
                    {
                        isFriendlyLink = true;
                    }
                }
                // Either field alone is enough, so the result is an OR of the two checks.
                var logoUrl = extendFields.FirstOrDefault(pi => pi.ExtendFieldName == "LogoUrl" && pi.MoldId == node.MoldId.Value);
                if (logoUrl != null)
                {
                    if (!fieldPermissionIds.Contains(logoUrl.ExtendFieldId))
                    {
                        isFriendlyLink = true;
                    }
                }
            }
            return isFriendlyLink;
        }

        /// <summary>
        /// 当前用户是否拥有此文章范围权限，
        /// </summary>
        /// <param name="model"></param>
        /// <param name="oldModel"></param>
        public bool IsPermissionContentRange(T model, T oldModel = null)
        {
            // Super admins and site administrators pass without any node-range check.
            bool isPermission = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
            if (isPermission)
            {
                return true;
            }

            // Defaults to allowed, so a null model or one without a positive NodeId and ContentId
            // is allowed.
            bool rightFlag = true;
            if (model != null&& model.NodeId > 0 && model.ContentId > 0)
            {
                // Deleted or not-approved articles are allowed outright when the admin holds the
                // matching list permission, before any range rule.
                if (model.Status == Status.Deleted && purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList"))
                {
                    return true;
                }
                if (model.Status == Status.NotApprove && purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
                {
                    return true;
                }
                // The node's content range picks the rule; ranges other than the two below leave
                // access allowed.
                var range = this.nodePermissionSetLogic.GetNodeContentRange(model.NodeId.Value);
                if (range == ContentRange.OwnInformation)
                {
                    //创建人可以查看此范围
                    rightFlag = IsCurrentAdminCreated(model);
                }
                else if (range == ContentRange.DepartmentInfo)
                {
                    // Department ids linked to the current administrator.
                    var currentAdminDepartIds = globalDepartmentRelationLogic.GetMany(x => x.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId).Select(x => x.DepartmentId).ToList();
                    if (model.DepartmentId == null)
                    {
                        // A model without a department falls back to oldModel's; with departments
                        // {4,7}, an oldModel in 7 stays allowed, while no department on either
                        // model denies.
                        if (oldModel?.DepartmentId == null || !currentAdminDepartIds.Contains(oldModel.DepartmentId.Value))
                        {
                            rightFlag = false;
                        }
                    }
                    else
                    {
                        // With a department set, the model's own department must be one of the
                        // admin's.
                        if (!currentAdminDepartIds.Contains(model.DepartmentId.Value))
                        {
                            rightFlag = false;
                        }
                    }
                    //创建人可以查看此范围
                    rightFlag = rightFlag || IsCurrentAdminCreated(model);
                }
            }
            // In department range the creator is allowed even outside the departments; in
            // own-information range only the creator is.
            return rightFlag;
        }





    }

}

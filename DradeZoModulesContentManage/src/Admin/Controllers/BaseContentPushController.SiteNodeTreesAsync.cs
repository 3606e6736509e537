/*
 * Controller actions that return JSON trees of sites and nodes for pushing content to other sites.
 * The batch action finds the content's mold through its node and asks GetAllowReceiveSiteList for
 * the sites that may receive it. It then builds the tree with GeSiteNodeTree and, on a re-push,
 * checks the node the current copy targets and disables nodes that other copies already use. The
 * other actions return the site tree or one node subtree, a tree for one content item, and a mold
 * type looked up by interface and node.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 批量推送
        /// 根据不同模型获取不允许推送的节点,
        /// 1.已推送的节点禁止推送,
        /// 2.要推送的内容所属节点禁止推送
        /// 3.总站上的内容且节点关联的推送接口第一个接口下的站点完全相同是禁止推送.
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public JsonResult GeSiteNodeTreeAsyncForBatch(string moldType, int dataExchangeInterfaceId, ICollection<int> contentIds, int sourceType, bool isRePush = false)
        {
            // Placeholder tree holding one disabled, unclickable, uncheckable node; it is the
            // response whenever there is nothing to offer.
            var result = new List<ExternalTreeParentNode>();
            result.Add(new ExternalTreeParentNode
            {
                Enable = false,
                Name = "没有可选的节点",
                ParentId = null,
                TreeParentNodeId = -1,
                DisabledClick = true,
                nocheck = true,
                IconSkin = "pushsite"
            });
            // On site 1, with source type 1 and no interface chosen, the placeholder is returned
            // without loading anything.
            if (SiteContext.Current.SiteId == 1 && sourceType == 1 && dataExchangeInterfaceId <= 0)
            {
                return Json(result);
            }
            ContentMold contentMold = null;
            var currentRecommendNodeId = 0;
            var allowPushNodeIdList = new List<int>();
            // A re-push starts from a pushed copy, so the mold comes from the node of its source
            // content, and sibling copies give the nodes already targeted.
            if (isRePush)
            {
                var sourceContent = Logic.GetEntity(contentIds.FirstOrDefault());
                var sourceContentId = sourceContent.SourceId;
                if (sourceContentId > 0)
                {
                    var currentNodeId = Logic.GetEntity(sourceContentId)?.NodeId ?? 0;
                    var currentMoldId = contentNodeLogic.GetEntity(x => x.NodeId == currentNodeId)?.MoldId ?? 0;
                    contentMold = contentMoldLogic.GetEntity(x => x.MoldId == currentMoldId);
                    // The node this copy was pushed to; a value above zero later marks it as
                    // checked.
                    currentRecommendNodeId = sourceContent.SiteInterfaceTargetNodeId ?? 0;
                    // One entry per copy of the same source, so it includes the node of the copy
                    // being edited as well.
                    allowPushNodeIdList = Logic.GetMany(x => x.SourceId == sourceContentId).Select(x => x.SiteInterfaceTargetNodeId ?? 0).ToList();
                }
            }
            else
            {
                //不需要推荐节点在新建时传整列表过来,后台推送一次只会传一个id过来
                if (contentIds.Count == 1)
                {
                    var content = Logic.GetEntity(contentIds.FirstOrDefault());
                    var firstContent = content;
                    var nodeId = firstContent.NodeId ?? 0;
                    var currentMoldId = contentNodeLogic.GetEntity(x => x.NodeId == nodeId).MoldId ?? 0;
                    contentMold = contentMoldLogic.GetEntity(x => x.MoldId == currentMoldId);
                }
            }

            // The allowed sites and the tree both depend on the mold found above, which may be
            // null.
            var allowSiteIdList = GetAllowReceiveSiteList(contentIds, moldType, sourceType, contentMold);
            var nodeTree = GeSiteNodeTree(moldType, allowSiteIdList, dataExchangeInterfaceId, contentMold);
            // An empty or null tree falls back to the placeholder.
            if (nodeTree == null || !nodeTree.Any())
            {
                return Json(result);
            }
            //推荐节点不为0即处于编辑状态
            if (currentRecommendNodeId > 0)
            {
                foreach (var tree in nodeTree)
                {
                    if (currentRecommendNodeId == tree.TreeParentNodeId)
                    {
                        tree.Checked = true;
                    }
                }
            }

            if (allowPushNodeIdList.Any())
            {
                //已推节点按道理不需要加载出来，但目前方案做不到或较复杂，暂时方案是禁用
                allowPushNodeIdList.Remove(currentRecommendNodeId);
                foreach (var tree in nodeTree)
                {
                    if (allowPushNodeIdList.Contains(tree.TreeParentNodeId))
                    {
                        tree.Enable = false;
                    }
                }
            }

            return Json(nodeTree);
        }


        /// <summary>
        /// 分类树
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public JsonResult GetAllSiteNodeTreeAsync(int dataExchangeInterfaceId, int? siteOrNodeId = null, int? lv = null)
        {

            IEnumerable<ExternalTreeParentNode> jstree = new List<ExternalTreeParentNode>();
            // A null or zero id returns the site level; any other id loads the nodes below it,
            // with lv passed through.
            if (siteOrNodeId == null || siteOrNodeId == 0)
            {
                jstree = GeAllSitesTree(dataExchangeInterfaceId).ToList();
            }
            else
            {
                jstree = GeNodesTreeByNeed(dataExchangeInterfaceId, siteOrNodeId, lv).ToList();
            }
            // A null naming policy keeps property names exactly as declared, so names such as
            // nocheck and IconSkin reach the client unchanged.
            JsonSerializerOptions options = new JsonSerializerOptions();

            options.PropertyNamingPolicy = null;
            return new JsonResult(jstree)
            { 
                SerializerSettings = options,             
             };
        }

        /// <summary>
        /// 指定站点和主分类外的分类树
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public async Task<JsonResult> GetExternalNodeTreeAsync(string moldType, int dataExchangeInterfaceId, int contentId, int sourceType, bool isRePush = false)
        {
            var siteId = new List<int>();
            var currentAllowSendSiteList = new List<int>();
            // The content's own site goes first into the list that is passed to
            // GetAllowReceiveSiteList.
            if (contentId > 0)
            {
                var currentContent = Logic.GetEntity(contentId);
                siteId.Add(currentContent.BelongSiteId ?? 0);
            }
            if (isRePush)
            {
                // This loads the same entity as above, since both lookups use contentId.
                var sourceContent = Logic.GetEntity(contentId);
                var sourceContentId = sourceContent.SourceId;
                var currentNodeId = Logic.GetEntity(sourceContentId)?.NodeId ?? 0;
                var currentMoldId = contentNodeLogic.GetEntity(x => x.NodeId == currentNodeId)?.MoldId ?? 0;
                var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == currentMoldId);
                //已推送节点，第一次禁选
                currentAllowSendSiteList = Logic.GetMany(x => x.SourceId == sourceContentId).Select(x => x.BelongSiteId ?? 0).ToList();
                siteId.AddRange(currentAllowSendSiteList);
                //已推送节点，第二次可选
                currentAllowSendSiteList = Logic.GetMany(x => x.SourceId == sourceContentId).Select(x => x.BelongSiteId ?? 0).ToList();
                // List.Remove drops only the first occurrence. Example: the content is on site 3
                // and copies exist on sites 3 and 4; the list goes from [3] to [3,3,4], then
                // [3,4], then [3,4,3,4].
                siteId.Remove(sourceContent.BelongSiteId ?? 0);
                siteId.AddRange(currentAllowSendSiteList);

                var allowSiteIdList = GetAllowReceiveSiteList(null, moldType, sourceType, contentMold, siteId.ToList());
                // A re-push returns here, so the code below runs only for a first push.
                return Json(GeSiteNodeTree(moldType, allowSiteIdList, dataExchangeInterfaceId, contentMold));
            }
            else 
            {
                // For a first push, the copies are those whose source is this content.
                currentAllowSendSiteList = Logic.GetMany(x => x.SourceId == contentId).Select(x => x.BelongSiteId ?? 0).ToList();
            }
            siteId.AddRange(currentAllowSendSiteList);
            // No mold is passed on this path, unlike the re-push path.
            var siteNodeTree = GeSiteNodeTree(moldType, GetAllowReceiveSiteList(null, moldType, sourceType, null, siteId), dataExchangeInterfaceId);
            return Json(siteNodeTree);
        }

        /// <summary>
        /// 根据模型获取接口类型
        /// </summary>
        [HttpPost]
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public async Task<MoldType?> GetContentMoldType(int dataExchangeInterfaceId, int nodeId)
        {
            // An interface id of 0 gives null without calling the logic layer.
            if (dataExchangeInterfaceId != 0)
            {
                try
                {
                    return await Logic.GetContentMoldType(dataExchangeInterfaceId, nodeId);
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }
    }
}

/*
 * Handles admin actions for site content. A single-page node's description and featured image are
 * saved and its caches refreshed. For a content model in the current site, a per-status count of
 * items is returned as JSON, each with a manage link. Content-type nodes matching a keyword and a
 * list of model ids are returned as a serialized tree.
 */
using System.Linq;
using Newtonsoft.Json;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        /// <summary>
        ///     修改单页节点
        /// </summary>
        [ModifyAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ModifySingleNode(Node node)
        {
            // The stored entity is loaded so that only Description and FeaturedImage come from the
            // posted form; every other field keeps its stored value.
            var storedNode = nodeLogic.GetEntity(node.NodeId);
            storedNode.Description = node.Description;
            storedNode.FeaturedImage = node.FeaturedImage;
            nodeLogic.Update(storedNode);
            // The node's own cache is cleared before the site-wide node cache is rebuilt; the site
            // id comes from the posted node, not the stored one.
            nodeLogicHelper.DeleteNodeCache(node.NodeId);
            nodeLogic.DeleteNodeCacheAlsoAddAgain(node.SiteId);
            return ModifySuccessMessage("单页" + GetModelDisplayName(typeof(Node)), Url.AdminAction("ModifySingleNode", new { id = storedNode.NodeId }));
        }

        /// <summary>
        ///     获取站点内容（不包括栏目的数量）
        /// </summary>
        [HttpGet]
        public JsonNetResult GetSiteContentCountList(int moldId, bool isPhone = false)
        {
            // A caller without index permission gets a null result rather than an error response.
            if (!GetIndexPermission())
                return null;

            // The model's MoldType picks the entity type to count; any type not listed falls back
            // to Article.
            var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == moldId);
            object contentCount;
            switch (contentMold.MoldType)
            {
                case MoldType.Content:
                    contentCount = GetContentCount<Content>(moldId, isPhone);
                    break;
                case MoldType.Photo:
                    contentCount = GetContentCount<Photo>(moldId, isPhone);
                    break;
                case MoldType.Video:
                    contentCount = GetContentCount<Video>(moldId, isPhone);
                    break;
                case MoldType.Article:
                    contentCount = GetContentCount<Article>(moldId, isPhone);
                    break;
                case MoldType.PublicInformation:
                    contentCount = GetContentCount<PublicInformation>(moldId, isPhone);
                    break;
                case MoldType.Archive:
                    contentCount = GetContentCount<Archive>(moldId, isPhone);
                    break;
                default:
                    contentCount = GetContentCount<Article>(moldId, isPhone);
                    break;
            }

            return JsonNet(contentCount);
        }

        /// <summary>
        ///     当前站点中该模型的内容按状态的数量，及各状态的管理地址（手机端的地址带 isPhoneRequest）
        /// </summary>
        private object GetContentCount<T>(int moldId, bool isPhone) where T : class, IContent, new()
        {
            var siteId = SiteContext.Current.SiteId;
            // Items are filtered by model and current site, then grouped by Status, so a status
            // with no items produces no entry at all.
            var counts = baseContentLogicHelper.GetBaseContentLogic<T>()
                .GetMany(a => a.Node.MoldId == moldId && a.Node.SiteId == siteId)
                .GroupBy(a => a.Status).Select(g => new { Status = g.Key, Count = g.Count() }).ToList();
            // The phone suffix is appended as plain text after the generated URL, e.g.
            // ".../Manage?moldId=5&dataType=Draft" plus "&isPhoneRequest=1".
            return counts.Select(c => new
            {
                Status = c.Status.ToString(),
                c.Count,
                Url = Url.AdminAction("Manage", typeof(T).Name, new { moldId, dataType = c.Status }) + (isPhone ? "&isPhoneRequest=1" : string.Empty)
            }).ToList();
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public string GetContentList(string keyValue, string moldIds)
        {
            // Empty entries are dropped, so "3,,7" yields 3 and 7; the sequence is lazy, so a
            // non-numeric entry throws FormatException only when it is enumerated.
            var idList = moldIds.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(s => System.Convert.ToInt32(s));
            var siteId = SiteContext.Current.SiteId;
            // Each tree item is renamed for the client: TreeParentNodeId becomes key, ParentId
            // becomes value, and IndexUrl becomes url.
            return JsonConvert.SerializeObject(nodeLogic
                .GetFilterTreeListItems(keyValue, siteId, idList, n => n.NodeType == NodeType.Content)
                .Select(c =>
                    new
                    {
                        key = c.TreeParentNodeId,
                        value = c.ParentId,
                        text = c.Name,
                        c.Checked,
                        c.IsLeaf,
                        url = c.IndexUrl,
                        c.IconSkin
                    }));
        }
    }
}

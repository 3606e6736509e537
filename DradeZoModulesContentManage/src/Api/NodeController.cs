/*
 * Serves content-tree nodes as JSON to a mini-program client. The read endpoints look nodes up by
 * identifier and site through NodeService, project each node into an anonymous shape, and wrap it
 * with the base controller's JSON result helpers. Every projection shares two helpers: ConverJson
 * turns a node's ExtendContent XML into a JSON value, and GetListViewPathType maps marker text in
 * the node's view paths to a JumpMode number. UpdateNodeHitCount records visits through the two
 * traffic services. The subscription endpoints read and save the current user's subscribed nodes
 * through UserNodeSubscribeService. All collaborators arrive through the constructor and are held
 * read-only, so the controller keeps no state between requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Compatible;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// The area name comes from nameof on the ContentManage namespace, which gives the text
    /// "ContentManage", so routes for these actions sit under that area.
    /// </summary>
    [Area(nameof(DradeZo.Modules.ContentManage))]
    public class NodeController : BaseApiController
    {
        /// <summary>
        /// These are injected collaborators. Each action copies the one it needs into a local with
        /// the same name, which hides the field but refers to the same instance.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly NodeService nodeService;
        private readonly UserNodeSubscribeService userNodeSubscribeService;
        private readonly NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService;
        private readonly NodeTrafficService nodeTrafficService;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly global::Microsoft.Extensions.Logging.ILogger<NodeController> logger;

        public NodeController(NodeLogic nodeLogic,
           NodeService nodeService,
           UserNodeSubscribeService userNodeSubscribeService,
           NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService,
           NodeTrafficService nodeTrafficService,
           StringExtensionsHelper stringExtensionsHelper,
           ILogger<NodeController> logger)
        {
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.userNodeSubscribeService = userNodeSubscribeService;
            this.nodeUniqueVisitorTrafficService = nodeUniqueVisitorTrafficService;
            this.nodeTrafficService = nodeTrafficService;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.logger = logger;
        }

        #region .
        /// <summary>
        /// Returns up to count nodes. With no identifier it returns the site's first-level nodes
        /// from GetFirstNodeList. Otherwise it returns the identified node's children, and filters
        /// them on both flags only when allNode is false. An unknown identifier yields an empty
        /// list with a success result, not an error. Example: allNode=false, showOnMenu=true and
        /// showOnParentNodeList=false keep only the children that are on the menu but hidden from
        /// the parent's list, and then take the first count of them.
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetChildNodeList(string identifier, int siteId, int count, bool showOnMenu = true, bool showOnParentNodeList = true, bool allNode = true)
        {
            NodeService nodeService = this.nodeService;
            List<Node> nodeList = new List<Node>();
            //如果标识为空，则默认取所有根节点
            if (string.IsNullOrEmpty(identifier))
            {
                nodeList = nodeService.GetFirstNodeList(siteId, count);
            }
            else
            {
                Node node = nodeService.GetNodeByIdentifier(identifier, siteId);
                if (node != null)
                {
                    if (allNode)
                    {
                        // LINQ Take with a count of zero or below yields an empty list, so count
                        // must be positive to get any children.
                        nodeList = nodeService.GetChildrenBySiteId(node, siteId).Take(count).ToList();
                    }
                    else
                    {
                        nodeList = nodeService.GetChildrenBySiteId(node, siteId).Where(n => n.ShowOnMenu == showOnMenu && n.ShowOnParentNodeList == showOnParentNodeList).Take(count).ToList();
                    }
                }
            }



            // FeaturedImage becomes an absolute URL only when it is set. An ExtendContent that is
            // exactly empty becomes an empty object. Any other value goes through ConverJson,
            // which returns null for the bare empty ExtendContent element.
            var json = nodeList.Select(x => new
                {
                    x.NodeId,
                    x.Identifier,
                    x.ContentPageSize,
                    x.NodeName,
                    FeaturedImage = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    SiteId = x.SiteId,
                    MoldId = x.MoldId,
                    Description = x.Description.RemoveHtml(),
                    x.LinkUrl,
                    x.NodeType,
                    ExtendContent = x.ExtendContent == string.Empty ? new object() : ConverJson(x.ExtendContent),
                    JumpMode = GetListViewPathType(x)
                }).ToList();

            return JsonSuccessResult(json);
        }
        /// <summary>
        /// Resolves nodes from the identifier string through GetNodesByNodeIdentifiers and caps
        /// them at count. Unlike GetChildNodeList, the projection always sends ExtendContent as an
        /// empty JObject. Clients therefore get the same keys but none of the extended fields from
        /// this endpoint.
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetNodeList(string identifier, int siteId, int count)
        {
            NodeService nodeService = this.nodeService;
            var childNodeList = nodeService.GetNodesByNodeIdentifiers(identifier, siteId).Take(count);
            var btt =  childNodeList.Select(x => new
            {
                x.NodeId,
                x.Identifier,
                x.ContentPageSize,
                x.NodeName,
          
           
                FeaturedImage =    x.FeaturedImage== null? null:  PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    SiteId = x.SiteId,
                x.MoldId,
                Description = x.Description.RemoveHtml(),
                x.LinkUrl,
                x.NodeType,
                ExtendContent = new Newtonsoft.Json.Linq.JObject(),
                JumpMode = GetListViewPathType(x)
            }).ToList();
            return JsonSuccessResult(btt);
        }


        /// <summary>
        /// 分页获取节点列表api
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="siteId"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetNodePageList(string identifier, int pageIndex, int pageSize, int siteId, string sortColumn = "", string sortOrder = "")
        {
            PageSearchParameters parameters = new PageSearchParameters()
            {
                PageIndex = pageIndex,
                PageSize = pageSize,
                SortColumn = sortColumn,
                SortOrder = sortOrder
            };
            NodeService nodeService = this.nodeService;
            // Only the NodeIds of the identified node's children are collected. The expression
            // below tests membership in that list, so the paged query and its totals cover only
            // those children.
            var dataList = nodeService.GetChildNodeList(identifier, siteId);
            var childNodeIds = dataList.Select(d => d.NodeId).ToList();
            System.Linq.Expressions.Expression<Func<Node, bool>> searchCondition = n => childNodeIds.Contains(n.NodeId);
            // Paging and totals come from nodeLogic, limited to the fetched child nodes. The OrderBy on
            // Left below reorders only the items of the fetched page.
            var list = nodeLogic.GetPagedList(parameters, searchCondition);
            var totalPages = list.PageCount;
            var totalItemCount = list.TotalItemCount;
            // Page items carry only the id, name, image URL and identifier. The page count and
            // item total are sent alongside by JsonSuccessPageResult.
            var result = list.OrderBy(o => o.Left).Select(r => new { r.NodeId, r.NodeName, FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)), r.Identifier }).ToList();
            return JsonSuccessPageResult(result, totalPages, totalItemCount);
        }

        /// <summary>
        /// 获取栏目信息api
        /// </summary>
        /// <returns></returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetNode(string identifier, int siteId)
        {
            NodeService nodeService = this.nodeService;
            Node node = nodeService.GetNodeByIdentifier(identifier, siteId);

            // An unknown identifier still returns a success result, with an empty object. Callers
            // must detect a missing node by its missing fields, not by an error status.
            if (node == null)
            {
                return JsonSuccessResult(new object());
            }

            // The parent can be null, which is why ParentIdentifer is read with ?. below. The full
            // child list is loaded only to set hasChildNode.
            Node parentNode = nodeService.GetParentNodeBySiteId(node, siteId);
            var childnode = nodeService.GetAllChildNodeList(node);
            int listViewPathType = GetListViewPathType(node);

            // Description is sent twice: once with its HTML stripped as Description, and once as
            // Content with its upload paths rewritten by ReplaceUploadPath. When Description is
            // null or empty, Content carries that same value unchanged.
            var json = new
            {
                node.NodeId,
                node.ContentPageSize,
                node.NodeName,
                FeaturedImage = node.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(node.FeaturedImage)),
                SiteId = node.SiteId,
                node.MoldId,
                Description = node.Description.RemoveHtml(),
                node.LinkUrl,
                Content = (!string.IsNullOrEmpty(node.Description)) ? PathHelper.ReplaceUploadPath(node.Description, true) : node.Description,
                node.NodeType,
                ExtendContent = node.ExtendContent == string.Empty ? new object() : ConverJson(node.ExtendContent),
                ParentIdentifer = parentNode?.Identifier,
                JumpMode = listViewPathType,
                hasChildNode = childnode.Count>0?true:false

            };

            return JsonSuccessResult(json);
        }

        /// <summary>
        /// Returns no body. An empty identifier or an unknown node records nothing. Each hit is
        /// tagged with the WeChatMiniProgram device type. It adds both a raw traffic entry and a
        /// unique-visitor entry, and the unique-visitor service receives the current HttpContext.
        /// </summary>
        [HttpGet]
        [ContentApiValidation]
        public void UpdateNodeHitCount(string identifier, int siteId)
        {
            if (!string.IsNullOrEmpty(identifier))
            {
                NodeService nodeService = this.nodeService;
                Node node = nodeService.GetNodeByIdentifier(identifier, siteId);
                DeviceType deviceType = DeviceType.WeChatMiniProgram;
                if (node != null)
                {
                    nodeTrafficService.AddNodeTraffic(node.NodeId, deviceType, siteId);
                    nodeUniqueVisitorTrafficService.AddNodeUniqueVistorTraffic(HttpContextTemp.Current, deviceType, node.NodeId, siteId);
                }
            }
        }
        #endregion

        #region 栏目订阅


        /// <summary>
        /// 获取订阅栏目列表
        /// </summary>
        /// <returns></returns>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetSubscribeNodeList()
        {
            // The user id is read from WeixinMiniProgramContext for the current request.
            int userId = WeixinMiniProgramContext.Current.User.UserId;
            NodeService nodeService = this.nodeService;
            //这些栏目是后台开启订阅的栏目
            List<Node> subscribeNode = nodeService.GetMany(x => x.EnableSubscribe && x.SiteId == 1 && x.NodeStatus == NodeStatus.Open).ToList();
            UserNodeSubscribeService userNodeSubscribeService = this.userNodeSubscribeService;
            //这些是用户已经订阅的栏目
            List<UserNodeSubscribe> userNodeList = userNodeSubscribeService.GetUserSubscribeList(userId).OrderBy(r => r.Order).ToList();
            // These are the ids of the same subscriptions. They are used only to exclude already
            // chosen nodes from the candidate list.
            IEnumerable<int> subscribeNodeIds = userNodeSubscribeService.GetUserSubscribeList(userId).Select(x => x.NodeId);

            //所有后台开启订阅的栏目中去掉用户已经开启的栏目，则为剩余的栏目
            var remainNodeList = subscribeNode.Where(r => !subscribeNodeIds.Contains(r.NodeId));

            var jObject = new List<object>();
            // Subscribed nodes are emitted in the user's saved Order, and each one is reloaded by
            // its NodeId. The remaining nodes keep the order that GetMany returned.
            foreach (UserNodeSubscribe subscribe in userNodeList)
            {
                var subscribedNode = nodeService.GetEntity(x => x.NodeId == subscribe.NodeId);

                var ob = new
                {
                    subscribedNode.NodeId,
                    subscribedNode.Identifier,
                    subscribedNode.ContentPageSize,
                    subscribedNode.NodeName,
                    subscribedNode.SiteId,
                    subscribedNode.MoldId,
                    Description = subscribedNode.Description.RemoveHtml(),
                    subscribedNode.LinkUrl,
                    subscribedNode.NodeType,
                    JumpMode = GetListViewPathType(subscribedNode),
                    FeaturedImage = subscribedNode.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(subscribedNode.FeaturedImage)),
                    ExtendContent = subscribedNode.ExtendContent == string.Empty ? new object() : ConverJson(subscribedNode.ExtendContent)
                };

                jObject.Add(ob);
            }

            var remainObject = new List<object>();
            foreach (Node r in remainNodeList)
            {
                var ob = new
                {
                    r.NodeId,
                    r.Identifier,
                    r.ContentPageSize,
                    r.NodeName,
                    r.SiteId,
                    r.MoldId,
                    Description = r.Description.RemoveHtml(),
                    r.LinkUrl,
                    r.NodeType,
                    JumpMode = GetListViewPathType(r),
                    FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                    ExtendContent = r.ExtendContent == string.Empty ? new object() : ConverJson(r.ExtendContent)
                };
                remainObject.Add(ob);

            }

            // The client receives ListSub, the subscribed nodes in order, and ListRemain, the open
            // subscribable nodes that the user has not yet chosen.
            var arrayObject = new { ListSub = jObject, ListRemain = remainObject };
            return JsonSuccessResult(arrayObject);
        }

        /// <summary>
        /// 保存用户订阅栏目
        /// </summary>
        /// <returns></returns>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public IActionResult SaveUserNodeSubscribe(SaveUserNodeSubscribeDto saveUserNodeSubscribeDto)
        {
            string nodeIds = saveUserNodeSubscribeDto.NodeIds;
            int siteId = saveUserNodeSubscribeDto.SiteId;
            // The NodeIds text is validated before the user is resolved. A failed check returns
            // its own status code and message.
            WebApiCheckResult check = ContentApiValidationHelper.CheckNodeIds(nodeIds);
            if (!check.Result)
            {
                return JsonFailedResult(check.StatusCode, check.Message);
            }
            int userId = WeixinMiniProgramContext.Current.User.UserId;

            UserNodeSubscribeService userNodeSubscribeService = this.userNodeSubscribeService;
            bool result;

            // The msg set by the service is not passed back. Any false result is reported as
            // SUBSCRIBENODEOVER.
            result = userNodeSubscribeService.WeiXinSaveUserNodeSubscribe(userId, nodeIds, siteId, out string msg);

            if (result)
            {
                return JsonSuccessResult(null, "保存成功。");
            }
            else
                return JsonFailedResult(WebApiStatusCode.SUBSCRIBENODEOVER);
        }
        #endregion

        #region .
        /// <summary>
        /// Converts ExtendContent XML to a JSON value. It serializes the whole document with
        /// Newtonsoft, strips the root key and the closing brace, and then parses the rest with
        /// System.Text.Json. Example:
        /// &lt;ExtendContent&gt;&lt;a&gt;1&lt;/a&gt;&lt;/ExtendContent&gt; serializes to
        /// {"ExtendContent":{"a":"1"}}. Removing the prefix gives {"a":"1"}}, and dropping the last
        /// character leaves {"a":"1"}.
        /// </summary>
        protected object ConverJson(string json)
        {
            // The literal self-closing ExtendContent element and null both return null without
            // parsing.
            if (json == "<ExtendContent xmlns=\"\" />" || json == null)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, LoadXml resolves no external entities or DTD
            // references.
            doc.XmlResolver = null;
            // Malformed XML makes LoadXml throw an XmlException. The exception is not caught here,
            // so it fails the whole request.
            doc.LoadXml(json);
            string jsonText = Newtonsoft.Json.JsonConvert.SerializeXmlNode(doc);

            jsonText = jsonText.Replace("{\"ExtendContent\":", string.Empty);
            jsonText = jsonText.Substring(0, jsonText.Length - 1);
            // Deserialize<object> returns a boxed JsonElement that holds the parsed structure.
            return System.Text.Json.JsonSerializer.Deserialize<object>(jsonText);
        }
        /// <summary>
        /// ListHomeViewPath takes precedence. When it is non-empty, ListViewPath is never
        /// consulted, even if the home path contains no marker. Within the chosen path, three
        /// markers are tested in order: jump to first child node gives 1, jump to first content
        /// gives 2, and jump to node meta description gives 3. The first marker found wins. When
        /// neither path is set, or no marker is found, the result is 0. Example: an empty
        /// ListHomeViewPath and a ListViewPath containing the first-content marker give 2.
        /// </summary>
        private int GetListViewPathType(Node node)
        {
            int listViewPathType = 0;

            if (!string.IsNullOrEmpty(node.ListHomeViewPath))
            {
                if (node.ListHomeViewPath.IndexOf("跳转到第一个子节点") > -1)
                {
                    listViewPathType = 1;
                }

                else if (node.ListHomeViewPath.IndexOf("跳转到第一篇内容") > -1)
                {
                    listViewPathType = 2;
                }
                else if (node.ListHomeViewPath.IndexOf("跳转到节点meta描述") > -1)
                {
                    listViewPathType = 3;
                }

            }
            else if (string.IsNullOrEmpty(node.ListHomeViewPath) && !string.IsNullOrEmpty(node.ListViewPath))
            {
                if (node.ListViewPath.IndexOf("跳转到第一个子节点") > -1)
                {
                    listViewPathType = 1;
                }

                else if (node.ListViewPath.IndexOf("跳转到第一篇内容") > -1)
                {
                    listViewPathType = 2;
                }
                else if (node.ListViewPath.IndexOf("跳转到节点meta描述") > -1)
                {
                    listViewPathType = 3;
                }
            }
            return listViewPathType;
        }

        #endregion
    }
}

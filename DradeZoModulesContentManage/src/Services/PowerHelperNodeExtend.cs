/*
 * Razor helper extensions for columns (nodes). Focus returns the given CSS class when an
 * identifier appears in ViewBag.NavigationIdentifier, which lets templates highlight the current
 * navigation. Every NodeLink overload funnels into CreateNodeLink, which resolves the node and its
 * helper services from the request's DI container and builds an anchor with CreateLink. Node
 * fetches a node of the current site by identifier and initialises its extended fields. All of
 * these need a live view context and HTTP request.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 节点助手扩展方法
    /// </summary>
    public static class PowerHelperNodeExtend
    {
        /// <summary>
        /// 引导栏目 Focus方法
        /// </summary>
        /// <param name="power">助手</param>
        /// <param name="identifier">栏目唯一标识</param>
        /// <param name="className">类名</param>
        public static string Focus(this PowerHelper power, string identifier, string className)
        {
            IHtmlHelper htmlHelper = power.HtmlHelper;
            // ViewBag.NavigationIdentifier only counts when it is a List<string>; a missing value
            // or any other type gives null, meaning no focus. For example, the list ["news",
            // "about"] with the identifier "news" returns className.
            dynamic focus = htmlHelper.ViewBag.NavigationIdentifier;
            var focusList = focus as List<string>;
            if (focusList == null || !focusList.Contains(identifier))
            {
                return null;
            }
            return className;
        }

        /// <summary>
        /// 引导栏目 Focus方法
        /// </summary>
        /// <param name="power">助手</param>
        /// <param name="node">调取的栏目</param>
        /// <param name="className">类名</param>
        public static string Focus(this PowerHelper power, Node node, string className)
        {
            // The node must not be null, since its Identifier is read directly.
            return Focus(power, node.Identifier, className);
        }

        #region HTML辅助方法

        /// <summary>
        /// 根据栏目唯一标识生成该对象的链接
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            // An empty text tells CreateNodeLink to use the node's own name as the link text.
            return NodeLink(powerUrlHelper, identifier, string.Empty, null);
        }

        /// <summary>
        /// 根据栏目唯一标识生成该对象的链接
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        /// <param name="parameters">参数</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, string identifier, object parameters)
        {
            return NodeLink(powerUrlHelper, identifier, string.Empty, parameters, null);
        }

        /// <summary>
        /// 根据栏目唯一标识生成该对象的链接
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        /// <param name="text">链接文本</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, string identifier, string text)
        {
            return NodeLink(powerUrlHelper, identifier, text, null);
        }

        /// <summary>
        /// 根据栏目唯一标识生成该对象的链接
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        /// <param name="text">链接文本</param>
        /// <param name="parameters">参数</param>
        /// <param name="dispatchDepartmentIdentifier">配发部门唯一标识</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters, string dispatchDepartmentIdentifier = null)
        {
            return CreateNodeLink(powerUrlHelper, identifier, text, parameters, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// 根据类型为模型生成该对象的链接
        /// </summary>
        /// <param name="node">类型为模型</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, Node node)
        {
            return NodeLink(powerUrlHelper, node, string.Empty, null);
        }

        /// <summary>
        /// 根据类型为模型生成该对象的链接
        /// </summary>
        /// <param name="node">类型为模型</param>
        /// <param name="parameters">参数</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, Node node, object parameters)
        {
            return NodeLink(powerUrlHelper, node, string.Empty, parameters, null);
        }

        /// <summary>
        /// 根据类型为模型生成该对象的链接
        /// </summary>
        /// <param name="node">类型为模型</param>
        /// <param name="text">链接文本</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, Node node, string text)
        {
            return NodeLink(powerUrlHelper, node, text, null);
        }

        /// <summary>
        /// 根据类型为模型生成该对象的链接
        /// </summary>
        /// <param name="node">类型为模型</param>
        /// <param name="text">链接文本</param>
        /// <param name="parameters">参数</param>
        /// <param name="dispatchDepartmentIdentifier">配发部门唯一标识</param>
        public static IHtmlContent NodeLink(this PowerUrlHelper powerUrlHelper, Node node, string text, object parameters, string dispatchDepartmentIdentifier = null)
        {
            // Only the identifier is used: CreateNodeLink looks the node up again, so the name and
            // status come from the stored node, not from the object passed in.
            var identifier = node.Identifier;
            return CreateNodeLink(powerUrlHelper, identifier, text, parameters, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// 根据栏目唯一标识获取栏目
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        public static Node Node(this PowerHelper power, string identifier)
        {
            // The service is resolved from the request's services on each call, and the lookup is
            // scoped to the current site.
            var item = power.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<NodeService>().GetEntity(identifier, SiteContext.Current.SiteId);
            // A missing node gives an empty Node instead of null, so templates can read its
            // properties without a null check.
            if (item == null) return new Node();

            //初始化模型扩展字段
            if (item.NodeMold != null && item.ExtendContent != null)
                item.ExtendContentObject.InitExtendContent(item.NodeMold.ExtendFields, item.ExtendContent);

            return item;
        }

        #region CreateNodeLink

        private static IHtmlContent CreateNodeLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters, string dispatchDepartmentIdentifier = null)
        {
            var service = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<NodeService>();
            // This lookup uses the identifier alone, unlike Node above, which also passes the
            // current site id.
            var item = service.GetNodeByIdentifier(identifier);
            var contentRouteUrlHelperExtend = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            var pathHelper = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<PathHelper>();

            // A link is produced when the node exists or the caller supplied text; when neither
            // holds, an empty HtmlString is returned.
            if (item != null || !string.IsNullOrEmpty(text))
            {
                if (string.IsNullOrEmpty(text))
                {
                    // With no text given, the node name is used, and closed nodes get the "（已关闭）"
                    // suffix; for example, a closed node "News" gives "News（已关闭）".
                    text = item?.NodeName;
                    if (item?.NodeStatus == NodeStatus.Close)
                    {
                        text += "（已关闭）";
                    }
                }

                // A found node's URL goes through GetCatalogDomainContentUrl; text with no node
                // gets "javascript:;", a link that goes nowhere.
                var url = item != null ? pathHelper.GetCatalogDomainContentUrl(contentRouteUrlHelperExtend.GetNodeUrl(item, dispatchDepartmentIdentifier)) : "javascript:;";
                // The target flag follows the node's IsBlank setting and defaults to true when
                // there is no node; a closed node clears both the URL and the target.
                var target = item?.IsBlank ?? true;
                if (item?.NodeStatus == NodeStatus.Close)
                {
                    url = string.Empty;
                    target = false;
                }

                return powerUrlHelper.CreateLink(text, url, target, parameters);
            }

            return HtmlString.Empty;
        }

        #endregion

        #endregion
    }
}

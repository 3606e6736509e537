/*
 * Gives views helpers that take a content node and return related data: its child and parent
 * nodes, latest articles, SEO meta values, whether it may be pushed to other sites, and its public
 * URL. Each method reads through the injected node, site and article services. GetPageMetas and
 * FrontUrl also read SiteContext.Current, so they depend on the current request's site. The two
 * URL methods share the same steps: build a relative content URL, optionally rewrite it for a
 * catalog domain, then prefix the site URL when the result is not absolute.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;

using Microsoft.AspNetCore.Mvc;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;


using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;

using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Services;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeExtend : IInjectedService
    {
        readonly NodeService nodeService;
        readonly SiteService siteService;
        readonly ArticleService articleService;
        readonly SiteHelperBusiness siteHelperBusiness;
        readonly InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic;
        readonly PathHelper pathHelper;

        public NodeExtend(NodeService nodeService, SiteService siteService, ArticleService articleService, SiteHelperBusiness siteHelperBusiness, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic, PathHelper pathHelper)
        {
            this.nodeService = nodeService;
            this.siteService = siteService;
            this.articleService = articleService;
            this.siteHelperBusiness = siteHelperBusiness;
            this.interfaceAllowDesignatedSiteRelationLogic = interfaceAllowDesignatedSiteRelationLogic;
            this.pathHelper = pathHelper;
        }

        public IList<Node> ChildNodes(Node node)
        {
            return nodeService.GetChildNodeList(node);
        }
        public IEnumerable<Article> NewArticles(Node node, int outputCount = 10)
        {
            return articleService.GetLatestList(node.Identifier, outputCount, true, false);
        }

        public Node ParentNode(Node node)
        {
            Node parentNode = nodeService.GetParentNode(node);
            // Falls back to the node itself when it has no parent, so a non-null node never yields
            // null.
            return parentNode ?? node;
        }
        /// <summary>
        /// 生成SEO属性
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPageMetas(Node node)
        {
            Site site = siteService.GetEntity(SiteContext.Current.SiteId);
            // Returns null, not an empty dictionary, when the current site can't be found or no
            // node is given.
            if (site == null || node == null)
            {
                return null;
            }

            string siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);

            var dic = new Dictionary<string, string>
                    {
                        { "SiteName", site.SiteTitle },
                        { "SiteDomain", siteDomain },
                        { "SiteIDCode", site.SiteIDCode },

                        { "ColumnName", node.NodeName },
                        { "ColumnDescription", string.IsNullOrEmpty(node.MetaDescription.RemoveHtml())?node.NodeName:node.MetaDescription.RemoveHtml() },
                        { "ColumnKeywords", string.IsNullOrEmpty(node.MetaKeywords) ? node.NodeName : node.MetaKeywords },
                        { "ColumnType", string.IsNullOrEmpty(node.ColumnType) ? node.NodeName : node.ColumnType},

                        { "Keywords", node.MetaKeywords },
                        { "Description", string.IsNullOrWhiteSpace(node.MetaDescription) ? node.NodeName : node.MetaDescription.RemoveHtml() },
                    };

            return dic;
        }

        public bool AllowPush(Node node)
        {
            // True when the node's site allows sending to other sites, or when a relation not
            // marked IsSiteOrNode has DesignatedSiteId equal to this node's NodeId; a missing site
            // counts as not allowed.
            var any = interfaceAllowDesignatedSiteRelationLogic.Exists(x => !x.IsSiteOrNode && x.DesignatedSiteId == node.NodeId);
            var site = siteService.GetEntity(n => n.SiteId == node.SiteId);
            return (site?.AllowSendToOtherSite ?? false) || any;
        }

        public string FrontUrl(Node node)
        {
            var url = string.Empty;
            if (node.NodeType == NodeType.Link)
            {
                url = pathHelper.GetContentUrl(node.LinkUrl);
            }
            else
            {
                url = pathHelper.GetContentUrl("~/" + node.NodeRouteUrl);
            }
            // Site 1 is never rewritten; other sites get the catalog-domain form only when the
            // current request's site enables it.
            if (node.SiteId != 1 && (SiteContext.Current?.EnableCatalogDomain ?? false))
                url = pathHelper.GetCatalogDomainContentUrl(url);
            if (!string.IsNullOrEmpty(url) && !Regex.IsMatch(url, "(http|https)://.*"))
            {
                var site = siteService.GetEntity(n => n.SiteId == node.SiteId);
                var siteUrl = siteHelperBusiness.GetSiteUrl(site.SiteId);
                //根据站点的访问方式，和全局配置模式
                if (site.ForegroundAccessMode == ForegroundAccessMode.Path)
                {
                    url = siteUrl.Replace(site.Identifier, string.Empty).TrimEnd('/') + url;
                }
                else
                {
                    url = siteUrl.TrimEnd('/') + url;
                }
            }
            return url;
        }

        public string FrontUrlAsync(Node node, int currentSiteId)
        {
            var url = string.Empty;
            if (node.NodeType == NodeType.Link)
            {
                url = pathHelper.GetContentUrl(node.LinkUrl);
            }
            else
            {
                url = pathHelper.GetContentUrl("~/" + node.NodeRouteUrl);
            }
            var currentNode = siteService.GetEntity(n => n.SiteId == node.SiteId);
            // Unlike FrontUrl, the catalog-domain check reads the node's own site record instead
            // of SiteContext.Current, and the rewrite uses the static
            // PathHelper.GetContentUrlAsync.
            if (node.SiteId != 1 && (currentNode?.EnableCatalogDomain ?? false))
                url = PathHelper.GetContentUrlAsync(url);
            if (!string.IsNullOrEmpty(url) && !Regex.IsMatch(url, "(http|https)://.*"))
            {
                var site = siteService.GetEntity(n => n.SiteId == node.SiteId);
                var siteUrl = siteHelperBusiness.GetSiteUrl(site.SiteId);
                //根据站点的访问方式，和全局配置模式
                if (site.ForegroundAccessMode == ForegroundAccessMode.Path)
                {
                    url = siteUrl.Replace(site.Identifier, string.Empty).TrimEnd('/') + url;
                }
                else
                {
                    url = siteUrl.TrimEnd('/') + url;
                }
            }
            return url;
        }

    }
}

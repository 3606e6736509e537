/*
 * Builds the node trees that content can be pushed to, rewrites site addresses inside pushed text,
 * and keeps the pushed and submitted flags of source content up to date. Both tree builders load
 * Node rows, either for one site, one node's subtree, or every enabled site that has nodes. They
 * turn these into ExternalTreeParentNode lists and pass them through GetEnableTreeParentNodes,
 * which keeps enabled nodes plus the ancestors they hang from. GetPushDomain maps addresses by the
 * access modes of the sending and receiving sites, treating site 1 as the main site.
 * UpdateSourcePushAndSubmitStatus recounts references to a source item across the content logics
 * and stores the result.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Linq;
using System.Web;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel> where TBaseContentLogic : BaseContentLogic<TModel>

    {
        /// <summary>
        /// 获取启用的树状结构
        /// </summary>
        /// <param name="treeParentNodes"></param>
        /// <returns></returns>
        private IEnumerable<ExternalTreeParentNode> GetEnableTreeParentNodes(List<ExternalTreeParentNode> treeParentNodes)
        {
            // BuildParentNodes adds ancestors to getNodes while the loop below runs. So the loop
            // walks enabledNodes, a separate list of the same enabled nodes. Enumerating getNodes
            // itself while it grows would throw InvalidOperationException.
            var getNodes = treeParentNodes.FindAll(t => t.Enable == true);
            var enabledNodes = treeParentNodes.FindAll(t => t.Enable == true);


            foreach (var node in enabledNodes)
            {
                this.BuildParentNodes(treeParentNodes, getNodes, node);
            }


            // Nodes with id 0 are dropped at this point. Negative ids come first, largest first,
            // so -1, -3, -2 become -1, -2, -3. Positive ids follow in list order: the enabled
            // nodes in source order, then the ancestors appended for them.
            var negativeIdNodes = getNodes.FindAll(e => e.TreeParentNodeId < 0).OrderByDescending(e => e.TreeParentNodeId).ToList();
            var positiveIdNodes = getNodes.FindAll(e => e.TreeParentNodeId > 0).ToList();
            return negativeIdNodes.Concat(positiveIdNodes);
        }

        /// <summary>
        /// Climbs from checkNode through ParentId links in sourceNodes, adding each ancestor to
        /// targetNodes once, matched by TreeParentNodeId. The climb stops when no node in
        /// sourceNodes has the wanted id. It returns the same list it was given, and the caller
        /// ignores that value.
        /// </summary>
        private List<ExternalTreeParentNode> BuildParentNodes(List<ExternalTreeParentNode> sourceNodes,
            List<ExternalTreeParentNode> targetNodes, ExternalTreeParentNode checkNode)
        {
            var parentNode = sourceNodes.Find(t => t.TreeParentNodeId == checkNode.ParentId);
            if (parentNode != null)
            {
                if (!targetNodes.Exists(t => t.TreeParentNodeId == parentNode.TreeParentNodeId)) // if not exist in target
                {
                    targetNodes.Add(parentNode);
                }
                // The climb goes on even when the parent was already present, so every ancestor up
                // the chain is checked, not only the first missing one.
                BuildParentNodes(sourceNodes, targetNodes, parentNode);
            }
            return targetNodes;
        }




        #region Private

        /// <summary>
        /// Rewrites addresses in notifyContent from the pushing site's form to the receiving site's
        /// form, choosing one of nine replacements by the two ForegroundAccessMode values. Any
        /// other mode on either side returns the text unchanged.
        /// </summary>
        private string GetPushDomain(string notifyContent, Site pushSite, Site reciveSite)
        {
            //取得主站点
            var masiteDomain = siteLogic.GetEntity(s => s.SiteId == 1).GetSubdomain(true, ".") + SiteHelper.GetDefaultDomain(true);
            switch (pushSite.ForegroundAccessMode)
            {
                case ForegroundAccessMode.Path:
                    switch (reciveSite.ForegroundAccessMode)
                    {
                        case ForegroundAccessMode.Path:
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(false, "."),
                                reciveSite.GetSubdomain(false, "."));
                            break;
                        case ForegroundAccessMode.SiteDomain:
                            // The receiving site has its own domain, so only the pushing site's
                            // path segment and its slash are removed, leaving the host as it is.
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(false, ".") + "/", string.Empty);
                            break;
                        case ForegroundAccessMode.Subdomain:
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(false, ".") + "/",
                                string.Empty);
                            // This runs after the path segment is removed, so the plain
                            // default-domain host left behind gains the receiving site's subdomain
                            // in front.
                            notifyContent = notifyContent.Replace(SiteHelper.GetDefaultDomain(true),
                                reciveSite.GetSubdomain(true, ".") + SiteHelper.GetDefaultDomain(true));
                            break;
                        default:
                            break;
                    }
                    break;
                case ForegroundAccessMode.SiteDomain:
                    switch (reciveSite.ForegroundAccessMode)
                    {
                        case ForegroundAccessMode.Path:
                            // The pushing site's own domain becomes the main-site host followed by
                            // the receiving site's path segment.
                            notifyContent = notifyContent.Replace(pushSite.Domains,
                                masiteDomain + "/" + reciveSite.GetSubdomain(false, "."));
                            break;
                        case ForegroundAccessMode.SiteDomain:
                            notifyContent = notifyContent.Replace(pushSite.Domains, reciveSite.Domains);
                            break;
                        case ForegroundAccessMode.Subdomain:
                            notifyContent = notifyContent.Replace(pushSite.Domains,
                                reciveSite.GetSubdomain(true, ".") + SiteHelper.GetDefaultDomain(true));
                            break;
                        default:
                            break;
                    }
                    break;

                case ForegroundAccessMode.Subdomain:
                    switch (reciveSite.ForegroundAccessMode)
                    {
                        case ForegroundAccessMode.Path:
                            // The order matters here. The pushing subdomain is first turned into
                            // the main site's, which makes the text contain masiteDomain. The next
                            // replacement then appends the receiving site's path to it, along with
                            // any main-site host already in the text.
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(false, "."),
                                siteLogic.GetEntity(s => s.SiteId == 1).GetSubdomain(false, "."));
                            notifyContent = notifyContent.Replace(masiteDomain,
                                masiteDomain + "/" + reciveSite.GetSubdomain(false, "."));
                            break;
                        case ForegroundAccessMode.SiteDomain:
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(true, ".") + SiteHelper.GetDefaultDomain(true), reciveSite.Domains);
                            break;
                        case ForegroundAccessMode.Subdomain:
                            notifyContent = notifyContent.Replace(pushSite.GetSubdomain(false, "."),
                                reciveSite.GetSubdomain(false, "."));
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return notifyContent;
        }



        /// <summary>
        /// 修改推送和投稿的表示
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sourceModel"></param>
        private void UpdateSourcePushAndSubmitStatus(TModel model, IContent sourceModel)
        {
            // Does nothing when sourceModel is null or the copy came from neither a push nor a
            // submission.
            if (sourceModel != null && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                if (model.SourceType == SourceType.Push)
                {
                    #region 推送
                    // The flag is recomputed from every copy still pointing at the source, not
                    // just set to true, so it can also turn false. Each || skips the later Exists
                    // query once a match is found.
                    var isPush = Logic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Push);
                    // PublicInformation sources are checked in this controller's logic and in the
                    // article and content logics. Article sources are checked in this logic and
                    // the content logic only.
                    if (sourceModel is PublicInformation)
                    {
                        var publicInfo = publicInformationLogic.GetEntity(sourceModel.ContentId);
                        isPush = isPush || articleLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Push);
                        isPush = isPush || contentLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Push);
                        publicInfo.IsPushed = isPush;
                        publicInformationLogic.Update(publicInfo);
                    }
                    else if (sourceModel is Article)
                    {
                        var article = articleLogic.GetEntity(sourceModel.ContentId);
                        isPush = isPush || contentLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Push);
                        article.IsPushed = isPush;
                        articleLogic.Update(article);
                    }
                    else
                    {
                        // Other source types are read and written through this controller's own
                        // Logic.
                        var st = Logic.GetEntity(sourceModel.ContentId);
                        st.IsPushed = isPush;
                        Logic.Update(st);
                    }
                    #endregion
                }
                else if (model.SourceType == SourceType.Submit)
                {
                    #region 更新投稿
                    // Same recount as the push branch, filtered on SourceType.Submit and stored in
                    // IsSubmited.
                    var isPush = Logic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Submit);
                    if (sourceModel is PublicInformation)
                    {
                        var publicInfo = publicInformationLogic.GetEntity(sourceModel.ContentId);
                        isPush = isPush || articleLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Submit);
                        isPush = isPush || contentLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Submit);

                        publicInfo.IsSubmited = isPush;
                        publicInformationLogic.Update(publicInfo);

                    }
                    else if (sourceModel is Article)
                    {
                        var article = articleLogic.GetEntity(sourceModel.ContentId);
                        isPush = isPush || contentLogic.Exists(c => c.SourceId == sourceModel.ContentId && c.SourceType == SourceType.Submit);

                        article.IsSubmited = isPush;
                        articleLogic.Update(article);
                    }
                    else
                    {
                        var st = Logic.GetEntity(sourceModel.ContentId);
                        st.IsSubmited = isPush;
                        Logic.Update(st);
                    }
                    #endregion
                }
            }
        }




        /// <summary>
        /// Joins two predicates into one lambda over a new parameter x. Each original lambda is
        /// invoked on x, and b is evaluated only when a is true.
        /// </summary>
        private Expression<Func<T, bool>> AndAlso<T>(Expression<Func<T, bool>> a, Expression<Func<T, bool>> b)
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            var body = Expression.AndAlso(Expression.Invoke(a, parameter), Expression.Invoke(b, parameter));
            return Expression.Lambda<Func<T, bool>>(body, parameter);
        } 


        /// <summary>
        /// 获取按需求构造的树结构
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="siteOrNodeId"></param>
        /// <param name="lv"></param>
        /// <returns></returns>
        private IEnumerable<ExternalTreeParentNode> GeNodesTreeByNeed(int dataExchangeInterfaceId, int? siteOrNodeId = null, int? lv = null)
        {
            var getNodeses = new List<ExternalTreeParentNode>();
            var nodes = new List<Node>();

            // Null or 0 leaves nodes empty, so the method returns an empty sequence.
            if (siteOrNodeId.HasValue && siteOrNodeId != 0)
            {
                // A negative value is a site id with its sign flipped, so -5 selects the nodes of
                // site 5. The filter keeps nodes whose NodeStatus is Open and that are not
                // archived.
                if (siteOrNodeId < 0)
                {
                    //只取未打开的站点树
                    Expression<Func<Node, bool>> predicate = x => x.NodeStatus == NodeStatus.Open && x.Archived == false && x.SiteId == -siteOrNodeId.Value;

                    // When lv is given, only nodes at exactly that Depth are kept.
                    predicate = lv.HasValue ? predicate.And(x => x.Depth == lv) : predicate;
                    // Sorting by Left puts the nodes in tree order, with each parent before its
                    // children.
                    nodes = contentNodeLogic.GetMany(predicate).OrderBy(x => x.Left).ToList();
                }
                else if (siteOrNodeId > 0)
                {
                    // A positive value is a node id. That node's Left and Right bounds pick its
                    // descendants in the same site. The bounds are strict, so the node itself is
                    // left out.
                    var currNode = contentNodeLogic.GetEntity(x => x.NodeId == siteOrNodeId.Value);
                    //只取未打开的栏目树
                    Expression<Func<Node, bool>> predicate = x =>
                        x.NodeStatus == NodeStatus.Open && x.Archived == false && x.SiteId == currNode.SiteId && x.Left > currNode.Left &&
                        x.Right < currNode.Right;

                    predicate = lv.HasValue ? predicate.And(x => x.Depth == lv) : predicate;
                    nodes = contentNodeLogic.GetMany(predicate).OrderBy(x => x.Left).ToList();
                }


                if (nodes != null && nodes.Any())
                {
                    getNodeses.AddRange(SetNodeTreeParentNodesByNodes(nodes, string.Empty, dataExchangeInterfaceId));
                }
            }
            // The list, empty or not, is passed through the enabled filter and ancestor fill-in,
            // which puts negative ids first.
            return GetEnableTreeParentNodes(getNodeses);
        }


        /// <summary>
        /// 获取所有站点的树结构
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <returns></returns>
        private IEnumerable<ExternalTreeParentNode> GeAllSitesTree(int dataExchangeInterfaceId)
        {
            // Only enabled sites are considered.
            var siteIds = siteLogic.GetMany(x => x.Enable == true).Select(x => x.SiteId).ToList();

            // The loop runs over an array copy because removing from siteIds while enumerating it
            // would throw InvalidOperationException.
            var siteIdArray = siteIds.ToArray();
            foreach (var siteId in siteIdArray)
            {
                // Sites with no Node rows at all are removed, so they never appear as empty trees.
                if (!contentNodeLogic.Exists(x => x.SiteId == siteId))
                {
                    siteIds.Remove(siteId);
                }
            }


            // Every remaining site's tree is built, then filtered to enabled nodes and their
            // ancestors.
            var getNodeses = GetSiteTreeParentNodes(siteIds, dataExchangeInterfaceId, string.Empty).ToList();
            return GetEnableTreeParentNodes(getNodeses);
        }

        #endregion

    }
}

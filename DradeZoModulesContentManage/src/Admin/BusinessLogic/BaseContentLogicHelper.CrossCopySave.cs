/*
 * Queues static-page work for nodes that reference a content item's node, and sends cross-copied
 * content to the article or generic content logic by its runtime type.
 * GetReferenceContentUrlDictionary walks every node that references the given node and skips those
 * whose route is not public. For each remaining node it adds task details for that node's page and
 * for the content page under it, then returns how many details were added. The cross-copy helpers
 * test for Article before Content.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Routing;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Extensions.Caching.Distributed;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// Returns the sum of AddTaskDetails results over all referencing nodes, or 0 when no
        /// relation points at node.NodeId. isDelete switches from publish queuing to removal
        /// queuing.
        /// </summary>
        private int GetReferenceContentUrlDictionary<TModel>(TModel model, Node node, int priority, int taskId, ActionType type, bool isDelete = false) where TModel : class, IContent, new()
        {
            var count = 0;
            //获取引用节点Id集合
            var referenceNodeIdList = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == node.NodeId).Select(x => x.NodeId).ToList();

            if (referenceNodeIdList.Any())
            {
                //获取引用节点集合
                var referenceNodeList = contentNodeLogic.GetMany(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                foreach (var referenceNode in referenceNodeList)
                {
                    //判断引用节点栏目Url是否是公共的
                    if (!contentRouteUrlHelperExtend.IsPublicRoute(referenceNode))
                        continue;
                    //获取引用节点所属站点
                    var site = siteLogic.GetEntity(s => s.SiteId == referenceNode.SiteId);
                    // The node page is queued only when static HTML is allowed for the referencing
                    // node, but the content detail below is built either way.
                    if (!referenceNode.ForbiddenStaticHtml)
                    {
                        //获取引用节点栏目Url
                        var referenceNodeUrl = contentRouteUrlHelperExtend.GetNodeUrlAsync(referenceNode);
                        dynamic detail = new ExpandoObject();

                        detail.RequestUrl = referenceNodeUrl;
                        //内容更新优先级比栏目更新优先级高一级
                        detail.TaskDetailPriority = priority + node.Depth + 1;
                        detail.PageId = referenceNode.NodeId;
                        detail.PageTitle = referenceNode.NodeName;
                        //发布内容静态页,请求类型设置为栏目
                        detail.DetailType = DetailType.Node;

                        var taskDetailList = new List<dynamic>();
                        taskDetailList.Add(detail);
                        //添加任务详细记录
                        count += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain, taskDetailList, (int)type);
                    }

                    //获取内容Url (相对地址)(此处不包含参数) 带有文件名(已加.html)
                    var model_url = referenceNode.NodeRouteUrl;
                    // The URL is built from the referencing node's route, so the same content gets
                    // one URL per referencing node.
                    var referenceContentUrl = contentRouteUrlHelperExtend.ContentUrlAsyncPlus(model, node, site, model_url); // 带有文件名(已加.html)
                    // On delete the suffix is forced so the request names the generated file, e.g.
                    // "news/123" becomes "news/123.html". A URL that already ends in ".html" is
                    // left as is.
                    if (isDelete && !referenceContentUrl.EndsWith(".html"))
                    {
                        referenceContentUrl += ".html";
                    }
                    dynamic contentDetail = new ExpandoObject();
                    contentDetail.RequestUrl = referenceContentUrl;
                    //内容更新,优先级设置为99
                    contentDetail.TaskDetailPriority = priority + 99;
                    contentDetail.PageId = model.ContentId;
                    contentDetail.PageTitle = model.Title;
                    contentDetail.DetailType = DetailType.Content;

                    // On delete, only the Delete action queues anything, and it queues it as a Delete
                    // task. Any other action type adds no content detail.
                    if (isDelete && type == ActionType.Delete)
                    {
                        var taskDetailList = new List<dynamic>();
                        taskDetailList.Add(contentDetail);
                        //添加任务详细记录
                        count += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain, taskDetailList, (int)ActionType.Delete);
                    }
                    else if (!isDelete)
                    {
                        var taskDetailList = new List<dynamic>();
                        taskDetailList.Add(contentDetail);
                        //添加任务详细记录
                        count += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain, taskDetailList, (int)type);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Each branch passes the concrete runtime type, so the Article or Content overload is
        /// chosen. Otherwise the model is cast to T, which gives null when it is not a T.
        /// NodeId.Value throws when NodeId has no value.
        /// </summary>
        private void AfterModelSavedByCrossCopy<T>(IContent model) where T : class, IContent, new()
        {
            if (model is Article article)
            {
                SaveRelatedContentByCrossCopy<T>(model.NodeId.Value, model.ContentId, article);
            }
            else if (model is Content content)
            {
                SaveRelatedContentByCrossCopy<T>(model.NodeId.Value, model.ContentId, content);
            }
            else
                SaveRelatedContentByCrossCopy<T>(model.NodeId.Value, model.ContentId, model as T);
        }

        /// <summary>
        /// A model that is neither Article nor Content is passed over with no call and no error.
        /// </summary>
        private void AuditProcessByCrossCopy(IContent model, bool isRelease = false)
        {
            if (model is Article)
            {
                articleLogic.AuditProcess(model as Article, isRelease);
            }
            else if (model is Content)
            {
                contentLogic.AuditProcess(model as Content, isRelease);
            }
        }

        /// <summary>
        /// Add runs before SetContentIdentifier on the same instance, so the identifier is set on
        /// the model after it has been passed to Add. Other model types are ignored.
        /// </summary>
        private void AddByCrossCopy(IContent model, Node node, Site site)
        {
            if (model is Article)
            {
                articleLogic.Add(model as Article);
                SetContentIdentifier(model as Article, node, site);
            }
            else if (model is Content)
            {
                contentLogic.Add(model as Content);
                SetContentIdentifier(model as Content, node, site);
            }
        }
    }
}

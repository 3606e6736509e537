/*
 * Builds the list of content-page URLs for one node, each entry a dynamic object with RequestUrl,
 * TaskDetailPriority, PageId, PageTitle and DetailType set to Content. The node's mold type picks
 * which content logic is queried, and the rows are ordered by Priority then PublishTime, both
 * descending. Each row's URL is built by contentRouteUrlHelperExtend from the row, the node and
 * the node's site. The isDelete flag switches between a filtered list of live content and every
 * item of the node with ".html" URLs, and repeated URLs are kept only once.
 */
using AutoMapper;
using HtmlAgilityPack;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.Weibo.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        #region 生成节点内容URl字典列表

        /// <summary>
        /// 生成节点内容URl字典列表
        /// </summary>
        public List<object> GetNodeContentUrlDictionary<T>(Node node, int priority, bool isDelete) where T : class, IContent, new()
        {
            // Result list of ExpandoObject entries; it stays empty when the node has no mold or an
            // unhandled mold type.
            List<object> lst = new List<object>();

            // Base filter used in both modes: only content that belongs to this node.
            Expression<Func<T, bool>> expression = x => x.NodeId == node.NodeId;
            // Looked up once and passed to the URL builder for every item, so all URLs use the
            // node's own site.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            // When isDelete is true this block is skipped, so drafts, linked items and IP-limited
            // items are all included.
            if (!isDelete)
            {
                // Keeps approved items with no external LinkUrl whose IPLimit is empty or whose
                // JSON text starts with the prefix {"IPLimitType":0, and no other IP limit setting
                // passes.
                expression = expression.And(x => x.Status == Status.Approve &&
                                                 string.IsNullOrEmpty(x.LinkUrl) &&
                                                 (string.IsNullOrEmpty(x.IPLimit) ||
                                                  x.IPLimit.StartsWith("{\"IPLimitType\":0,")));

            }
            // Stays empty when MoldId is null, which makes the method return an empty list.
            var lstnew = new List<T>();
            if (node.MoldId.HasValue)
            {
                // The node's MoldId selects a content mold, and its MoldType picks one of the six
                // repositories below.
                var contentMold = contentMoldLogicHelper.GetEntity(n => n.MoldId == node.MoldId);

                switch (contentMold.MoldType)
                {
                    case MoldType.Article:
                        // The filter built for T is reused by casting it to the Article form,
                        // which matches when T is Article. Each branch follows the same shape:
                        // sort, project the five fields into an anonymous type, materialize it,
                        // then copy them into a new T so the loop can treat every mold type alike.
                        lstnew = articleLogic.GetMany(expression as Expression<Func<Article, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                    case MoldType.Photo:
                        // Same query shape as the Article branch, using the Photo repository and
                        // the Photo form of the filter.
                        lstnew = photoLogic.GetMany(expression as Expression<Func<Photo, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                    case MoldType.Video:
                        // Same query shape, using the Video repository.
                        lstnew = videoLogic.GetMany(expression as Expression<Func<Video, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                    case MoldType.Content:
                        // Same query shape, using the generic Content repository.
                        lstnew = contentLogic.GetMany(expression as Expression<Func<Content, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                    case MoldType.PublicInformation:
                        // Same query shape, using the PublicInformation repository.
                        lstnew = publicInformationLogic
                            .GetMany(expression as Expression<Func<PublicInformation, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                    case MoldType.Archive:
                        // Same query shape, using the Archive repository.
                        lstnew = archiveLogic.GetMany(expression as Expression<Func<Archive, bool>>)
                            .OrderByDescending(x => x.Priority)
                            .ThenByDescending(x => x.PublishTime).Select(
                                x => new
                                {
                                    x.ContentId,
                                    x.Title,
                                    x.LinkUrl,
                                    x.ContentRouteUrl,
                                    x.DepartmentId
                                }).ToList().Select(x => new T()
                                {
                                    ContentId = x.ContentId,
                                    Title = x.Title,
                                    LinkUrl = x.LinkUrl,
                                    ContentRouteUrl = x.ContentRouteUrl,
                                    DepartmentId = x.DepartmentId
                                }).ToList();
                        break;
                }
            }
            // Rows are visited in priority order, so when two rows give the same URL the first,
            // higher-priority row is the one kept.
            foreach (var c in lstnew)
            {

                dynamic contentDetail = new System.Dynamic.ExpandoObject();
                // The URL comes from the content row together with its node and site, not from
                // LinkUrl, which is empty for every row in the filtered mode.
                var newLinkUrl = contentRouteUrlHelperExtend.ContentUrlAsyncPlus(c, node, site);
                // Only in delete mode is the URL forced to end in .html; for example "/news/12"
                // becomes "/news/12.html", while "/news/12.html" is left as it is.
                if (isDelete)
                {
                    if (!newLinkUrl.EndsWith(".html"))
                    {
                        newLinkUrl += ".html";
                    }
                }


                // Linear scan over the entries added so far, comparing RequestUrl through dynamic
                // access, so an item whose URL is already present is skipped.
                if (!lst.Exists(x =>
                    {
                        return ((dynamic) x).RequestUrl == newLinkUrl;
                    }))
                {
                    contentDetail.RequestUrl = newLinkUrl;
                    // The entry priority is the caller's priority shifted by 99; for example a
                    // priority of 1 gives 101.
                    contentDetail.TaskDetailPriority = priority + 99;
                    contentDetail.PageId = c.ContentId;
                    contentDetail.PageTitle = c.Title;
                    contentDetail.DetailType = DetailType.Content;
                    lst.Add(contentDetail);
                }
                // Called once per content row, including rows skipped as duplicates, so the number
                // of calls equals the row count rather than the entry count.
                staticHtmlProvider.Sleep();
            }
            // Entries keep the row order, minus duplicate URLs.
            return lst;
        }

        #endregion 生成节点内容URl字典列表

    }
}

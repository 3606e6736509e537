/*
 * Queues static-HTML tasks, to generate or to delete pages, for the content items of a set of
 * referenced nodes, as a MediatR handler for ReferenceNodeContentUrlRequest. Handle selects the
 * matching content and reads it in pages of up to 100. It turns each eligible item into a URL
 * under the request node and submits one batch of task details per page to the static HTML
 * provider. It returns the sum of the counts the provider reports.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ReferenceNodeContentUrlHandler<T> : IRequestHandler<ReferenceNodeContentUrlRequest<T>, int>
        where T : class, IContent, new()
    {
        private readonly SiteLogic siteLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IStaticHtmlProvider staticHtmlProvider;

        public ReferenceNodeContentUrlHandler(SiteLogic siteLogic, BaseContentLogicHelper baseContentLogicHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IStaticHtmlProvider staticHtmlProvider)
        {
            this.siteLogic = siteLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.staticHtmlProvider = staticHtmlProvider;
        }

        public Task<int> Handle(ReferenceNodeContentUrlRequest<T> request, CancellationToken cancellationToken)
        {
            // With no reference node ids there is nothing to query, so no tasks are queued and the
            // count is 0.
            if (!request.ReferenceNodeIds.Any())
            {
                return Task.FromResult(0);
            }
            // Holds the task details for the current page only; it is cleared after each page is
            // submitted.
            var dynamics = new List<dynamic>();
            Expression<Func<T, bool>> where = x => request.ReferenceNodeIds.Contains(x.NodeId.Value);
            var site = siteLogic.GetEntity(s => s.SiteId == request.Node.SiteId);
            var subDomain = site.Subdomain;
            var count = 0;
            // Generation covers approved content only; deletion applies no status filter.
            if (!request.IsDelete)
            {
                where = where.And(x => (int)x.Status == (int)Status.Approve);
            }

            var baseContentHandler = baseContentLogicHelper.GetBaseContentLogic<T>();
            var recordCount = baseContentHandler.Count(where);
            // The page size is capped at 100; with fewer records it equals the count, e.g. 40
            // records give a page size of 40.
            var pageSize = recordCount > 100 ? 100 : recordCount;
            var requestUrl = request.Node.NodeRouteUrl;

            // The loop runs recordCount / 100 + 1 times, e.g. 250 records read pages 1, 2 and 3 of
            // 100 each.
            for (var i = 0; i <= recordCount / 100; i++)
            {
                var list = baseContentHandler.GetContentFieldsPageList(where, i + 1, pageSize);
                if (!request.IsDelete)
                {
                    // Items with a LinkUrl are always skipped; for generation, an IPLimit must
                    // also be empty or start with an IPLimitType of 0.
                    list = list.Where(x => string.IsNullOrEmpty(x.LinkUrl) && (string.IsNullOrEmpty(x.IPLimit) ||
                                                                               x.IPLimit.StartsWith(
                                                                                   "{\"IPLimitType\":0,"))).ToList();
                }
                else
                {
                    list = list.Where(x => string.IsNullOrEmpty(x.LinkUrl)).ToList();
                }
                foreach (var item in list)
                {
                    // Exclusive articles get no generated page but are still included when
                    // deleting.
                    if (!request.IsDelete && typeof(T) == typeof(Article) && ((Article)(object)item).IsExclusive)
                    {
                        continue;
                    }
                    var contentUrl =
                        contentRouteUrlHelperExtend.ContentUrlAsyncPlus(item, request.Node, site, requestUrl);
                    // Delete URLs are made to end in .html, e.g. "news/12" becomes "news/12.html".
                    if (request.IsDelete && !contentUrl.EndsWith(".html"))
                    {
                        contentUrl += ".html";
                    }
                    // Tasks are keyed by URL, so content resolving to the same URL is queued once per page.
                    if (!dynamics.Exists(x => x.RequestUrl == contentUrl))
                    {
                        dynamic t = new ExpandoObject();
                        t.RequestUrl = contentUrl;
                        // Content tasks get the request priority plus 99, e.g. a priority of 1
                        // becomes 100.
                        t.TaskDetailPriority = request.Priority + 99;
                        t.PageId = item.ContentId;
                        t.PageTitle = item.Title;
                        t.DetailType = DetailType.Content;
                        dynamics.Add(t);
                    }

                    // Called for every listed item, including those whose URL was already queued.
                    staticHtmlProvider.Sleep();
                }

                // Deletion queues tasks only when Type is Delete, and then always as
                // Delete.
                if (request.IsDelete && request.Type == ActionType.Delete)
                {
                    count += staticHtmlProvider.AddTaskDetails(request.TaskId, subDomain, dynamics,
                        (int)ActionType.Delete);
                }
                else if (!request.IsDelete)
                {
                    count += staticHtmlProvider.AddTaskDetails(request.TaskId, subDomain, dynamics,
                        (int)request.Type);
                }
                // Clearing here keeps each page's batch separate, so duplicate URLs are caught
                // only within one page. A delete request whose Type is not Delete discards its
                // batch unsent.
                dynamics.Clear();
            }

            // All work runs synchronously; the completed task only carries the summed count.
            return Task.FromResult(count);
        }
    }
}

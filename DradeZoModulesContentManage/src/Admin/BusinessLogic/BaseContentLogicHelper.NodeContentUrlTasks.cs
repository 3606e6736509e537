/*
 * Turns a node's content items into static-page task details and hands them to the static HTML
 * provider one page at a time. Contents are read in pages of up to 100, filtered, mapped to
 * request URLs and de-duplicated within the page. Each page is queued under the given task id and
 * the site's subdomain, and the method returns the sum of those queue calls.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using System.Dynamic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容逻辑助手
    /// </summary>
    public partial class BaseContentLogicHelper : IInjectedService
    {
        public int GetNodeContentUrlDictionary<T>(Node node, int priority, bool isDelete, int taskId, ActionType type) where T : class, IContent, new()
        {
            #region 查询条件

            // Selects every content of this node; build mode narrows it to approved items below,
            // while delete mode keeps every status.
            Expression<Func<T, bool>> predicate = x => x.NodeId == node.NodeId;
            // The site is looked up by the node's SiteId, and its subdomain is passed with every
            // queued batch.
            Site site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            string subdomain = site.Subdomain;

            int loopCount = 0;
            List<dynamic> details = new List<dynamic>();
            if (isDelete == false)
                predicate = predicate.And(x => x.Status == Status.Approve);

            #endregion

            #region 查询数据并添加任务队列

            const int pageSize = 100;
            BaseContentLogic<T> tLogic = GetBaseContentLogic<T> ();
            int count = tLogic.Count(predicate);
            //任务详情数大于100,多条执行(以下注意隔离外部URL和独立域名的URL)
            int pageSizeCount = count > pageSize ? pageSize : count;

            // The loop bound is inclusive: with count 250, pageSizeCount is 100 and i runs 0 to 2,
            // fetching pages 1 to 3; count 200 also gives i 0 to 2.
            for (int i = 0; i <= count / pageSize; i++)
            {
                //查询数据
                var staticList = tLogic.GetContentFieldsPageList(predicate, i + 1, pageSizeCount);

                //内容设置隔离 生成并删除的URL 不区分启用/禁用 一律先删除
                //设置隔离生成URL
                if (isDelete == false)
                    staticList = staticList.Where(x => string.IsNullOrEmpty(x.LinkUrl) && (string.IsNullOrEmpty(x.IPLimit) || x.IPLimit.StartsWith(@"{""IPLimitType"":0,"))).ToList();
                else
                    staticList = staticList.Where(x => string.IsNullOrEmpty(x.LinkUrl)).ToList();

                // Items reaching here have an empty LinkUrl; in build mode they also have an empty
                // IPLimit or one starting with IPLimitType 0.
                foreach (var item in staticList)
                {
                    //排除的文章不生成URL
                    if (isDelete == false && typeof(T) == typeof(Article) && (item as Article).IsExclusive)
                        continue;

                    // Delete mode appends .html when the returned URL lacks it, so "a/b" becomes
                    // "a/b.html"; build mode uses the URL as returned.
                    string contentUrl = this.contentRouteUrlHelperExtend.ContentUrlAsyncPlus(item, node, site, "");

                    //处理contentUrl
                    //无后缀的URL需要补充.html
                    if (isDelete && !contentUrl.EndsWith(".html"))
                        contentUrl += ".html";

                    dynamic expando;

                    //list是否包含dynamicUrl对象同样的Url
                    if (details.Exists(x => x.RequestUrl == contentUrl) == false)
                    {
                        // The duplicate check only spans the current page, because details is
                        // cleared after each page.
                        expando = new ExpandoObject();

                        //添加属性
                        expando.RequestUrl = contentUrl;
                        // Priority is offset by 99, so priority 1 yields 100.
                        expando.TaskDetailPriority = priority + 99;
                        expando.PageId = item.ContentId;
                        expando.PageTitle = item.Title;
                        expando.DetailType = DetailType.Node;

                        details.Add(expando);
                    }

                    // Throttles between items through the provider.
                    staticHtmlProvider.Sleep();
                }
                //生成并删除的URL分不同的接口(先进行删除的任务)
                if (isDelete && type == ActionType.Delete)
                    loopCount += staticHtmlProvider.AddTaskDetails(taskId, subdomain, details, (int)ActionType.Delete);
                //搜索生成调用
                else if (isDelete == false)
                    loopCount += staticHtmlProvider.AddTaskDetails(taskId, subdomain, details, (int)type);
                // When isDelete is true but type is not Delete, neither branch queues anything, so
                // that page's details are dropped here.
                details.Clear();
            }

            #endregion
            // Sum of the AddTaskDetails results over all pages; zero when nothing was queued.
            return loopCount;
        }
    }
}

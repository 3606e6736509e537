/*
 * Collects the static-page URLs of content in referenced nodes and queues them as generation or
 * deletion tasks, maintains a site-wide cache of IP-limited content routes, saves edited content
 * with cache and index upkeep, and rewrites full paths per content model type. The URL collector
 * pages through matching content 100 rows at a time, turns each row into a dynamic record and
 * hands each page's records to staticHtmlProvider before clearing them. The IP-limit method reads
 * the cached list, changes it, and writes the whole list back through the same helper. The update
 * method clears caches, prepares the index, saves, then indexes keywords.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// 获取引用栏目下所有表的URL字典
        /// </summary>
        /// <param name="node"></param>
        /// <param name="referenceNodeIds"></param>      
        /// <param name="priority"></param>
        /// <param name="isDelete"></param>
        /// <param name="taskId"></param>
        /// <param name="type"></param>
        /// <returns>添加的任务明细数量，在删除和批量生成HTML时候调用</returns>
        public int GetReferenceNodeContentUrlDictionary<T>(Node node,
            List<int> referenceNodeIds, int priority, bool isDelete, int taskId,
            Common.Models.ActionType type) where T : class, IContent, new()
        {
            // Holds the number of queued task details; with no referenced nodes it is returned as
            // 0 without querying anything.
            var dictionary = 0;
            if (!referenceNodeIds.Any()) return dictionary;
            var contentUrls = new List<dynamic>();

            // Limits the query to content whose NodeId is one of the referenced nodes; the
            // approval filter is added only for generation.
            Expression<Func<T, bool>> predicate =
                x => referenceNodeIds.Contains(x.NodeId.Value);
            var currentSite = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            var subdomain = currentSite.Subdomain;

            var count = 0;
            if (!isDelete)
            {
                // Deletion leaves status unfiltered, so content of every status is considered when
                // pages are removed.
                predicate = predicate.And(x => x.Status == Status.Approve);
            }

            var baseContentLogic = this.GetBaseContentLogic<T>();

            var totalRecords = baseContentLogic.Count(predicate);
            // The page size is capped at 100, and the loop runs totalRecords / 100 + 1 times. For
            // example, 250 records give pages 1, 2 and 3 of 100; 40 records give one page of 40;
            // 200 records give pages 1 to 3, the last past the end.
            var pageSize = (totalRecords > 100) ? 100 : totalRecords;
            var contentUrlMid = node.NodeRouteUrl;
            for (var j = 0; j <= totalRecords / 100; ++j)
            {
                var contents = baseContentLogic.GetContentFieldsPageList(predicate, j + 1, pageSize);
                if (!isDelete)
                {
                    // For generation, content with a LinkUrl is skipped, and so is content whose
                    // IPLimit is set, unless it begins with the IPLimitType 0 JSON prefix.
                    contents =
                        contents.Where(x => string.IsNullOrEmpty(x.LinkUrl) && (string.IsNullOrEmpty(x.IPLimit) ||
                                                                                x.IPLimit.StartsWith(
                                                                                    "{\"IPLimitType\":0,"))).ToList(); //排除当前页还原链接和带有链接地址的页面
                }
                else
                {
                    // For deletion only link-URL content is dropped, so IP-limited content still
                    // has its pages queued.
                    contents = contents.Where(x => string.IsNullOrEmpty(x.LinkUrl)).ToList();
                }
                foreach (T x in contents)
                {
                    // 独家资讯生成详情页特殊处理
                    if (!isDelete && typeof(T) == typeof(Article) && (x as Article).IsExclusive)
                    {
                        continue;
                    }

                    // The URL is built from the content, its node, the current site and the node's
                    // route URL read once before the loop.
                    string contentUrl = contentRouteUrlHelperExtend.ContentUrlAsyncPlus(x, node, currentSite, contentUrlMid);

                    // Deletion needs the file name, so a URL such as "/news/12" becomes
                    // "/news/12.html", while one already ending in ".html" is kept.
                    if (isDelete && !contentUrl.EndsWith(".html"))
                    {
                        contentUrl = contentUrl + ".html";
                    }

                    // contentUrls is cleared after each page is queued, so this check drops a URL
                    // repeated within this page.
                    if (!contentUrls.Exists(m => m.RequestUrl == contentUrl))
                    {
                        dynamic bt = new ExpandoObject();
                        bt.RequestUrl = contentUrl;
                        // Detail priority is the caller's priority plus 99, so priority 1 gives
                        // 100.
                        bt.TaskDetailPriority = (priority + 99);
                        bt.PageId = x.ContentId;
                        bt.PageTitle = x.Title;
                        bt.DetailType = Common.Models.DetailType.Content;

                        contentUrls.Add(bt);
                    }

                    // Runs once for every content item on the page, including items whose URL was
                    // a duplicate.
                    staticHtmlProvider.Sleep();

                }

                // When isDelete is true but type is not Delete, neither branch runs, so nothing is
                // queued and count is unchanged.
                if (isDelete && type == Common.Models.ActionType.Delete)
                {
                    // Delete tasks are queued only when type is Delete, and always with detail
                    // type 1 rather than (int)type.
                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, contentUrls, 1);//删除元素不用根据分页来删除，只要生成了就删除不然删除任务委托会陷入死循环，因为删除不完   
                }
                else if (!isDelete)
                {
                    // Generation queues the page's records with the numeric value of the action
                    // type as the detail type.
                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, contentUrls, (int)type);
                }
                // Clearing after each page stops earlier pages' records from being queued again
                // with the next page.
                contentUrls.Clear();
            }

            dictionary = count;
            return dictionary;
        }

        /// <summary>
        /// 根据栏目权限设置和个人发布的内容，设置内容URLIP限制缓存
        /// </summary>
        /// <param name="oldIPLimit">旧的IP限制设置</param>
        /// <param name="newIPLimit">新的IP限制设置</param>
        /// <param name="contentRouteUrl">根据栏目权限设置和个人发布的内容 算出的内容路由URL</param>
        /// <param name="nodeId">栏目NodeId</param>
        /// <param name="contentId">内容Id</param>
        /// <param name="moldType">栏目模型类型</param>
        /// <param name="isCleanIPLimit">是否清除IP限制缓存，默认不清除</param>
        public void SetContentIPLimtCache(string contentRouteUrl, string oldIPLimit, string newIPLimit, int nodeId, int contentId,
            MoldType moldType, bool isCleanIPLimit = false)
        {
            // An empty route leaves the cache untouched.
            if(string.IsNullOrEmpty(contentRouteUrl)) return;
            // The site comes from the current request context, not from the node, so siteId and
            // host reflect the active site.
            var siteId = SiteContext.Current.SiteId;
            var helper = contentIPLimitCacheModelHelper;
            // The cached list is read once, and every change below is saved by passing the whole
            // list back to SetCaches.
            var caches = helper.GetCaches();
          
            var host = siteLogic.GetEntity(x => x.SiteId == siteId);
            var folderName = string.Empty;
            if (host != null && host.ForegroundAccessMode == ForegroundAccessMode.Path)
            {
                folderName = "/" + host.Subdomain;
            }
            // The route is reduced to one leading and one trailing slash and prefixed with the
            // subdomain folder for path-mode sites. For example, "news/a" on subdomain "en"
            // becomes "/en/news/a/", and on other sites "/news/a/".
            contentRouteUrl = folderName + "/" + contentRouteUrl.TrimStart('/').TrimEnd('/') + "/";

            // With entries present, adding and clearing are checked separately, so a single call
            // can do both.
            if (caches != null && caches.Count > 0)
            {
                //如果是更新前台所有内容，原缓存可能会存在改URL，所以会出现已经存在该URL的情况
                if (!caches.Any(x => x.RouteUrl == contentRouteUrl && x.SiteId == siteId && x.MoldType == moldType.ToString())
                     && oldIPLimit != newIPLimit && !string.IsNullOrEmpty(newIPLimit))
                {
                    // An entry is added only when none matches route, site and mold type, the
                    // limit changed, and the new limit is non-empty. Re-trimming yields the same
                    // route, for example "/en/news/a/" stays "/en/news/a/".
                    caches.Add(new ContentIPLimitCacheModel()
                    {
                        SiteId = siteId,
                        RouteUrl = "/" + contentRouteUrl.TrimStart('/').TrimEnd('/') + "/",
                        MoldType = moldType.ToString(),
                        NodeId = nodeId,
                        ContentId = contentId

                    });
                    helper.SetCaches(caches);
                }

                //单个内容生成的时候可以清除缓存
                if (isCleanIPLimit)
                {
                    // The match also requires ContentId. If both the add and the clear run in one
                    // call, the entry just added is the one removed. When nothing matches,
                    // FirstOrDefault gives null, List.Remove returns false and the unchanged list
                    // is still written back.
                    var model = caches.Where(x => x.RouteUrl == contentRouteUrl && x.SiteId == siteId && x.ContentId == contentId && x.MoldType == moldType.ToString()).FirstOrDefault();
                    caches.Remove(model);
                    helper.SetCaches(caches);
                }

            }
            else if (!isCleanIPLimit && !string.IsNullOrEmpty(newIPLimit))
            {
                // When the cache is empty or null, the entry is added for any new limit that is
                // not being cleared, whatever the old limit was.
                caches = caches == null ? new List<ContentIPLimitCacheModel>() : caches;
                caches.Add(new ContentIPLimitCacheModel()
                {
                    SiteId = siteId,
                    RouteUrl = contentRouteUrl,
                    MoldType = moldType.ToString(),
                    NodeId = nodeId,
                    ContentId = contentId
                });
                helper.SetCaches(caches);
            }

        }

        /// <summary>
        /// The order matters: the cached pages for the content, then the old virtual content cache,
        /// are cleared before the entity is saved, and keywords are indexed only after the save
        /// call.
        /// </summary>
        public virtual void InfoManageUpdate<T>(T model, string currentAdministratorName) where T : class, IContent, new()
        {
            //清除缓存：如果需要修改进展，则先清空之前对应页面的缓存
            this.DeleteContentCache(model);

            //清除旧的缓存
            this.DeleteOldVirtualContentCache(model);

            // BeforeSaveIndexInstruction receives the model's approval state and ContentId before
            // ModifyAsync is called with the editor's name.
            var logic = this.GetBaseContentLogic<T>();

            //更新之前预处理索引
            logic.BeforeSaveIndexInstruction(model.IsApprove(), model.ContentId);

            //保存编辑的实体
            logic.ModifyAsync(model, currentAdministratorName);

            //添加全文索引
            fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);
        }

        /// <summary>
        /// 根据模型类型替换内容中的完整路径
        /// </summary>
        /// <param name="model"></param>
        /// <param name="moldType"></param>
        /// <returns></returns>
        public IContent SetContentByMoldType<T>(T model, MoldType moldType) where T : class, IContent, new()
        {
            // Article and Content are converted through AutoMapperHelper.AutoMapTo, and the mapped
            // object is what gets its paths replaced and returned. Photo, PublicInformation,
            // Archive and Video use an as-cast, so the model itself is passed on when it is of
            // that type. Any other mold type returns the model untouched.
            switch (moldType)
            {
                case MoldType.Article:
                    var tempArticle = AutoMapperHelper.AutoMapTo<T, Article>(model);
                    articlePushLogic.ReplaceFullPath(tempArticle);
                    return tempArticle;
                case MoldType.Content:
                    var content = AutoMapperHelper.AutoMapTo<T, Content>(model);
                    contentPushLogic.ReplaceFullPath(content);
                    return content;
                case MoldType.Photo:
                    var tempPhoto = model as Photo;
                    photoPushLogic.ReplaceFullPath(tempPhoto);
                    return tempPhoto;
                case MoldType.PublicInformation:
                    var tempPublicInformation = model as PublicInformation;
                    publicInformationPushLogic.ReplaceFullPath(tempPublicInformation);
                    return tempPublicInformation;
                case MoldType.Archive:
                    var tempArchive = model as Archive;
                    archivePushLogic.ReplaceFullPath(tempArchive);
                    return tempArchive;
                case MoldType.Video:
                    var tempVideo = model as Video;
                    videoPushLogic.ReplaceFullPath(tempVideo);
                    return tempVideo;
                default:
                    return model;
            }
        }
    }
}

/*
 * Queues static-page URL tasks and clears page caches for content of any type T that implements
 * IContent. GetModelUrlDictionary decides whether a content item's own page needs a task and adds
 * it through staticHtmlProvider. It then handles the item's virtual copies, related content and
 * references, and finally its node, and it returns the total number of tasks added. The
 * DeleteContent* methods load a content item, clear its cache and the cache of related content,
 * and then may send a "ContentViewCache" message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using MediatR;
using Microsoft.AspNetCore.Http.Extensions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using NodeLogic = DradeZo.Modules.ContentManage.Admin.BusinessLogic.NodeLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容模块前台视图页面的基础设施
    /// </summary>
    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// 获取领域对象的URL生成信息字典集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="priority">优先级</param>
        /// <param name="taskId">任务ID</param>
        /// <param name="type"></param>
        /// <param name="isDelete"></param>
        /// <param name="includeVirtualAndRelatedContent">是否需要处理虚拟内容和关联内容的URL生成信息</param>
        /// <returns>返回总共生成的URL生成信息任务数量</returns>
        public int GetModelUrlDictionary<T>(T model, int priority, int taskId, ActionType type, bool isDelete = false,
            bool includeVirtualAndRelatedContent = true)
            where T : class, IContent, new()
        {
            // Running total of task details added here and by every nested call, and the return
            // value of the method.
            int count = 0;
            // The node must exist and model.NodeId must have a value, because .Value on a null
            // NodeId throws. Node and site are used for every later step, including the node tasks
            // at the end.
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

            // A page task is built only for items without a LinkUrl. On delete nothing else is
            // checked. Otherwise the item must be approved and not an exclusive Article, its node
            // must be open, and both IP limits must be empty or start with IPLimitType 0.
            if (string.IsNullOrEmpty(model.LinkUrl) //在官方内容模块添加虚拟化处理后，只有使用者设置LinkUrl才能生成虚拟内容Url
                && (isDelete
                    || (model.Status == Status.Approve //用于让待审核和审核失败在删除的时候可以继续操作
                    && (string.IsNullOrEmpty(model.IPLimit) || model.IPLimit.StartsWith("{\"IPLimitType\":0,"))
                    && (!(model is Article) || (model is Article article && !article.IsExclusive)) //软文章不生成静态页
                    && node.PurviewType == PurviewType.Open && node.NodeStatus == NodeStatus.Open
                    && (string.IsNullOrEmpty(node.IPLimit) || node.IPLimit.StartsWith("{\"IPLimitType\":0,")))))
            {
                // The returned URL may lack ".html". On delete the suffix is added so that the
                // task matches the generated file name.
                string url = contentRouteUrlHelperExtend.ContentUrlAsyncPlus(model, node, site);
                if (isDelete && !url.EndsWith(".html"))
                {
                    //获取Url时不添加.html , 除了在下面一些需要显示.html的情况下才添加
                    url += ".html";
                }

                dynamic urlModel = new System.Dynamic.ExpandoObject();
                urlModel.RequestUrl = url;
                // Example: a priority of 5 gives a TaskDetailPriority of 104.
                urlModel.TaskDetailPriority = priority + 99; //父任务的优先级少1，因此手动加回来，如果修改父任务的优先级，这里也需要做相应的优化
                urlModel.PageId = model.ContentId;
                urlModel.PageTitle = model.Title;
                urlModel.DetailType = DetailType.Content;
                // When isDelete is true but type is not Delete, no task is added, even though the
                // URL was built and Sleep still runs.
                if (isDelete && type == ActionType.Delete)
                {
                    //因为目前批量删除和审核共用功能，后面需要处理
                    count += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain,
                            new List<object>() { urlModel }, 1);
                }
                else if (!isDelete)
                {
                    // For non-delete calls, the ActionType's numeric value is passed as the task
                    // action. The delete branch above always passes 1.
                    count += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain,
                            new List<object>() { urlModel }, (int)type);
                }
                // Pauses after each queued item, and also when the item was skipped by the branch
                // checks.
                staticHtmlProvider.Sleep();
            }

            //当前ContentModel的Url和信息缓存操作
            if (includeVirtualAndRelatedContent)
            {
                var baseContentLogic = GetBaseContentLogic<T>();


                // Virtual contents are rows whose ActualContentId points at this item.
                List<T> virtualContentModels = baseContentLogic.GetMany(c => c.ActualContentId == model.ContentId)
                    .ToList();
                foreach (var vc in virtualContentModels)
                {
                    // Passing false stops the recursion after one level, so the virtual copies of
                    // a virtual copy are not visited.
                    count += GetModelUrlDictionary(vc, priority, taskId, type, isDelete, false);
                    staticHtmlProvider.Sleep();
                }

                // The node's mold type limits which relation rows count, through the MoldId
                // comparison below.
                var mold = contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId);

                // Only relations with a RelateContentId are kept, so each of the six typed calls
                // below has an id to resolve.
                var allRelatedContentRelationList = relatedContentRelationLogic.GetMany(x =>
                        x.ContentId == model.ContentId
                        && x.MoldId == (int)mold.MoldType
                        && x.RelateContentId.HasValue
                )
                    .ToList();

                // The same relation list is given to each content type in turn. Each call adds the
                // tasks it creates for its own type.
                if (allRelatedContentRelationList.Any())
                {
                    //获取关联内容列表，加入URL合集
                    count += GetRelatedContentUrlDictionary<Article>(allRelatedContentRelationList, priority, taskId,
                        type, isDelete);
                    count += GetRelatedContentUrlDictionary<Photo>(allRelatedContentRelationList, priority, taskId, type,
                        isDelete);
                    count += GetRelatedContentUrlDictionary<Content>(allRelatedContentRelationList, priority, taskId,
                        type, isDelete);
                    count += GetRelatedContentUrlDictionary<Video>(allRelatedContentRelationList, priority, taskId,
                        type, isDelete);
                    count += GetRelatedContentUrlDictionary<PublicInformation>(allRelatedContentRelationList,
                        priority, taskId, type, isDelete);
                    count += GetRelatedContentUrlDictionary<Archive>(allRelatedContentRelationList, priority, taskId,
                        type, isDelete);

                    staticHtmlProvider.Sleep();
                }

                //处理正常的引用
                count += GetReferenceContentUrlDictionary(model, node, priority, taskId, type, isDelete);
            }

            //当前内容节点以及相关节点缓存
            count += nodeLogicHelper.GetNodeUrlDictionary(node, priority, taskId, type, false, false);
            // Node tasks are added even when the content's own page was skipped.
            return count;
        }



        /// <summary>
        /// Clears the node cache of every node that holds content from the given department. Null
        /// NodeIds are skipped. Duplicate NodeIds are not removed, so a node with several such
        /// items has its cache cleared once per item.
        /// </summary>
        public void DeleteCacheByDepartmentId<T>(int departmentId)
            where T : class, IContent, new()
        {
            var nodeIds = GetBaseContentLogic<T>().GetMany(x => x.DepartmentId == departmentId).Select(x => x.NodeId).ToList();
            nodeIds.ForEach(item => { if (item.HasValue) nodeLogicHelper.DeleteNodeCache(item.Value); });
        }

        /// <summary>
        /// 普通方式清除当前经度以及关联内容的页面缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="contentId"></param>
        /// <param name="includeDataBaseOutputCache"></param>
        public void DeleteContentCacheHandle<T>(int contentId, bool includeDataBaseOutputCache = true,
            bool sendUrlMessage = false)
            where T : class, IContent, new()
        {
            var baseContentLogic = GetBaseContentLogic<T>();
            // Loaded without tracking. Only its fields are read for the cache calls below.
            var model = baseContentLogic.GetEntityAsNoTracking(contentId);

            //当前经度以及关联内容的页面缓存,此处也要注意对于父节点的引用问题
            DeleteContentCacheByModel<T>(model, false, includeDataBaseOutputCache, sendUrlMessage);
            // Runs after the item's own cache is cleared, with the same flags.
            DeleteRelatedContentCacheByModel<T>(model, includeDataBaseOutputCache, sendUrlMessage);
        }

        /// <summary>
        /// 当页面有多个内容并且涉及每个内容详情页，需要先把下方的ajax删除后再刷新页面，用此方式，2017-07-10
        /// 在Get方法中使用的已经缓存字典记录没有销毁，发送消息会在第一次访问此页面时候执行此方法，第二次就不再执行此方法，因此再第二次可以手动调用此方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="contentId"></param>
        public void DeleteContentCache<T>(int contentId)
            where T : class, IContent, new()
        {
            // Clears the cache with includeDataBaseOutputCache true, then always sends the
            // message. This overload is chosen for a call with one int argument.
            DeleteContentCacheHandle<T>(contentId);
            //在次发送删除缓存消息，此消息用于：前台内容页面单独ajax浏览次数后删除Key
            rabbitMQHelper.Send("ContentViewCache", typeof(T) + "_" + contentId);
        }


        /// <summary>
        /// 普通方式清除当前经度以及关联内容的页面缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public void DeleteContentCache<T>(T model, bool sendUrlMessage = false)
            where T : class, IContent, new()
        {
            if (model != null)
            {
                // A null model does nothing. Otherwise the (int, bool) overload is called, so the
                // flag decides whether the message is sent.
                DeleteContentCache<T>(model.ContentId, sendUrlMessage);
            }
        }


        /// <summary>
        /// 普通方式清除当前经度以及关联内容的页面缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="contentId"></param>
        /// <param name="sendUrlMessage">是否发送缓存删除消息给URL接口，让列表分页不受影响，只删除URL列表缓存数据，等下次访问再刷新，删除负载更低</param>
        public void DeleteContentCache<T>(int contentId, bool sendUrlMessage = false)
            where T : class, IContent, new()
        {
            // The database output cache is always included here.
            DeleteContentCacheHandle<T>(contentId, true, sendUrlMessage);
            //在次发送删除缓存消息，此消息用于：前台内容页面单独ajax浏览次数后删除Key
            if (!sendUrlMessage)
            {
                // The message body is the full type name, an underscore and the id, for example
                // "DradeZo.Modules.ContentManage.Models.Article_42". It is skipped when
                // sendUrlMessage is true.
                rabbitMQHelper.Send("ContentViewCache", typeof(T) + "_" + contentId);
            }
        }
    }
}

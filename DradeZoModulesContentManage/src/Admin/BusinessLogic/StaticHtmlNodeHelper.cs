/*
 * Turns node changes into static HTML generation or cache update tasks. Each public method first
 * asks the provider whether the site allows task generation. It then names a task from the
 * caller's text, the node IDs and the site's static-generation flag, and creates the task record.
 * NodeLogicHelper gathers the node URLs into that task and returns a count, and UpdateTask marks
 * the task finished with that count, or failed if an exception is caught. The work runs in a
 * background Task.Run with its own service scope, except in BatchDelete and in Delete when isAsync
 * is false.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Modules.Common.Data;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Constructor-injected dependencies serve the checks made on the caller's thread; background
    /// work resolves its own instances from a new scope.
    /// </summary>
    public class StaticHtmlNodeHelper : IInjectedService
    {
        /// <summary>
        /// Used only by BatchDelete, which runs without a background scope.
        /// </summary>
        private readonly ILogger<StaticHtmlNodeHelper> logger;
        /// <summary>
        /// Loads nodes on the caller's thread before any background work starts, and serves
        /// BatchDelete and DeleteNodeTaskAndDetails directly.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly NodeLogicHelper nodeLogicHelper;
        private readonly IStaticHtmlProvider staticHtmlProvider;
        /// <summary>
        /// Each background run creates a scope from this factory, so it uses service instances of
        /// its own instead of the ones injected here.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;

        public StaticHtmlNodeHelper(
            NodeLogic nodeLogic,
            NodeLogicHelper nodeLogicHelper,
            IStaticHtmlProvider staticHtmlProvider,
            ILogger<StaticHtmlNodeHelper> logger,
            IServiceScopeFactory serviceScopeFactory

            )
        {
            this.nodeLogic = nodeLogic;
            this.nodeLogicHelper = nodeLogicHelper;
            this.logger = logger;
            this.serviceScopeFactory = serviceScopeFactory;
            this.staticHtmlProvider = staticHtmlProvider;
        }

        /// <summary>
        /// 根据节点和内容的增删改查的情况生成静态HTML任务安排
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="nodeId">节点ID</param>
        /// <param name="creator">创建者</param>
        /// <param name="taskName">任务名称</param>
        /// <param name="includeContent">包含内容</param>
        /// <param name="includeChild">包含子节点</param>
        public void Add(int siteId, int nodeId, string creator, string taskName, bool includeContent = true, bool includeChild = true)
        {
            // When the site does not allow task generation, nothing is scheduled and no task
            // record is created.
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId))
            {
                return;
            }

            // The node is read before Task.Run and captured by the closure; a null result is only
            // handled inside the background work.
            Node newModel = nodeLogic.GetEntity(nodeId);
            Task.Run(() =>
            {
                IServiceScope scope = serviceScopeFactory.CreateScope();
                var services = scope.ServiceProvider;
                // Both values start at 0 so the catch block can still call UpdateTask if an
                // exception occurs before a task is created; in that case UpdateTask receives task
                // ID 0.
                int? taskId = 0;
                int? generationCount = 0;
                try
                {
                    var nodeLogicHelper = services.GetService<NodeLogicHelper>(); //获取依赖服务
                    var contentRouteUrlHelperExtend = services.GetService<ContentRouteUrlHelperExtend>(); //获取依赖服务
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                    var siteLogic = services.GetService<SiteLogic>(); //获取依赖服务
                    var baseContentLogicHelper = services.GetService<BaseContentLogicHelper>(); //获取依赖服务
                    // Reassigns the captured taskName, so the catch block's log message uses the
                    // full name. Example: taskName "修改栏目", nodeId 12 and IsStaticHtmlGeneration
                    // true give "修改栏目（ID：12）时自动创建的生成HTML任务".
                    var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                    taskName = $"{taskName}（ID：{nodeId}）时自动创建的{(site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务")}";
                    // A missing node or a node without a public site route ends the work before
                    // any task record is created.
                    if (newModel == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(newModel))
                    {
                        return;
                    }
                    // The last argument matches the default page size set below.
                    taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 300);
                    // URLs are only gathered and the task only updated when the provider returns a
                    // positive ID; otherwise the work ends silently.
                    if (taskId.HasValue && taskId.Value > 0)
                    {
                        int pageSize = 300;
                        var action = ActionType.UpdateCache;
                        // Without static HTML enabled, only cached data is updated and the page
                        // size is negated, so 300 becomes -300.
                        if (!staticHtmlProvider.EnableStaticHtml(siteId))
                        {
                            action = ActionType.UpdateCacheDataOnly;
                            pageSize = -300;
                        }
                        //成功生成数设定
                        if (includeContent || includeChild)
                        {
                            // If either include flag is set, the caller's flags go straight to
                            // GetNodeUrlDictionary and its count is added to generationCount.
                            generationCount += nodeLogicHelper.GetNodeUrlDictionary(newModel, pageSize, taskId.Value, action, includeContent, includeChild);
                        }
                        else
                        {

                            // If both flags are false, GetAllUrlDictionary is called with fixed
                            // flags false, true, false instead.
                            generationCount += nodeLogicHelper.GetAllUrlDictionary(newModel, pageSize, taskId.Value, action, false, true, false);

                        }
                        //整个栏目生成成功更新生成状态
                        staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, false);
                    }

                }
                catch (Exception ex)
                {
                    // The logger and provider come from the background scope, and the task is
                    // marked failed (flag true) with whatever count had been reached.
                    var log = services.GetService<ILogger<StaticHtmlNodeHelper>>();
                    log.AddFileLogByAsync(ex, $"{taskName} 生成失败：{ex.Message}");
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                                                                                         //变成失败状态
                    staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, true);

                }
            });

        }
        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="nodeIds"></param>
        /// <param name="creator"></param>
        /// <param name="taskName"></param>
        public void BatchAdd(int siteId, List<int> nodeIds, string creator, string taskName)
        {
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId))
            {
                return;
            }

            Task.Run(() =>
            {
                IServiceScope scope = serviceScopeFactory.CreateScope();
                var services = scope.ServiceProvider;
                int? taskId = 0;
                int? generationCount = 0;
                try
                {
                    var nodeLogic = services.GetService<NodeLogic>(); //获取依赖服务
                    var nodeLogicHelper = services.GetService<NodeLogicHelper>(); //获取依赖服务
                    var contentRouteUrlHelperExtend = services.GetService<ContentRouteUrlHelperExtend>(); //获取依赖服务
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                    var siteLogic = services.GetService<SiteLogic>(); //获取依赖服务
                    var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                    // The node IDs are joined with commas, so IDs [3, 7] put "（ID：3,7）" into the
                    // name.
                    taskName = taskName + "（ID：" + string.Join(",", nodeIds) + "）时自动创建的" + (site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务");
                    // Unlike Add, the public-route check is made for the whole site by its ID, not
                    // for each node.
                    if (!contentRouteUrlHelperExtend.IsPublicSiteRoute(siteId))
                    {
                        return;
                    }
                    // Unlike Add, the returned ID is not checked for a positive value before it is
                    // used.
                    taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 300);
                    // Nodes are loaded inside the background scope; IDs with no matching node are
                    // simply absent from the result.
                    var nodes = nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId));
                    int pageSize = 300;
                    var action = ActionType.UpdateCache;
                    if (!staticHtmlProvider.EnableStaticHtml(siteId))
                    {
                        action = ActionType.UpdateCacheDataOnly;
                        pageSize = -300;
                    }
                    // The count is assigned rather than added, since a single batch call covers
                    // all nodes.
                    generationCount = nodeLogicHelper.BatchGetAllUrlDictionary(nodes, pageSize, taskId.Value, action, true, true, false);

                    staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, false);
                }
                catch (Exception ex)
                {
                    var log = services.GetService<ILogger<StaticHtmlNodeHelper>>();
                    log.AddFileLogByAsync(ex, $"{taskName} 生成失败：{ex.Message}");
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                                                                                         //变成失败状态
                    staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, true);

                }
                finally
                {
                    // The background scope is disposed however the try block ends, including the
                    // early return on a non-public route.
                    scope.Dispose();
                }
            });

        }
        /// <summary>
        /// 添加删除节点的任务
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="nodeId">节点ID</param>
        /// <param name="creator">创建者</param>
        /// <param name="taskName">任务名称</param>
        /// <param name="isAsync">是否异步</param>
        public void Delete(int siteId, int nodeId, string creator, string taskName, bool isAsync = true, bool includeChild = true)
        {
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId))
            {
                return;
            }
            // With isAsync false, the caller waits until the task has been created and the URLs
            // gathered.
            if (isAsync)
            {
                // Runs the shared delete routine in the background; the caller gets no handle to
                // wait on or observe.
                Task.Run(() => DeleteNodeTaskAndDetails(siteId, nodeId, creator, includeChild, taskName));

            }
            else
            {
                DeleteNodeTaskAndDetails(siteId, nodeId, creator, includeChild, taskName);

            }

        }
        /// <summary>
        /// 添加删除节点的任务
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="nodeIds">节点ID</param>
        /// <param name="creator">创建者</param>
        /// <param name="taskName">任务名称</param>
        public void BatchDelete(int siteId, List<int> nodeIds, string creator, string taskName)
        {
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId))
            {
                return;
            }
            // Runs on the caller's thread using the injected NodeLogic; there is no Task.Run in
            // this method.
            var nodes = nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId));
            int? taskId=0;
            int? generationCount=0;
            try
            {

                // The scope is used only to resolve SiteLogic; the task creation, URL gathering
                // and updates use the injected fields.
                IServiceScope scope = serviceScopeFactory.CreateScope();
                var services = scope.ServiceProvider;
                var siteLogic = services.GetService<SiteLogic>(); //获取依赖服务
                var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                taskName = taskName + "（ID：" + string.Join(",", nodeIds) + "）时自动创建的" + (site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务");
                // Deletions use 500 both here and as the page size, where Add uses 300.
                taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 500);
               
                int pageSize = 500;
                var action = ActionType.UpdateCache;
                if (!staticHtmlProvider.EnableStaticHtml(siteId))
                {
                    action = ActionType.UpdateCacheDataOnly;
                    pageSize = -500;
                }
                // Same call as BatchAdd except that the last flag is true.
                generationCount = nodeLogicHelper.BatchGetAllUrlDictionary(nodes, pageSize, taskId.Value, action, true, true, true);
                staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, false);
            }
            catch (Exception ex)
            {
                // The injected logger is used because no background scope was created for this
                // method.
                logger.AddFileLogByAsync(ex, $"{taskName} 生成失败：{ex.Message}");
                staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, true);

            }
        }
        /// <summary>
        /// 删除引用节点的缓存
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="nodeId"></param>
        /// <param name="referenceNodeIds"></param>
        /// <param name="creator"></param>
        /// <param name="taskName"></param>
        public void DeleteReferenceNode(int siteId, int nodeId, List<int> referenceNodeIds, string creator, string taskName)
        {
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId))
            {
                return;
            }
            // As in Add, the node is read on the caller's thread and captured for the background
            // work.
            Node newModel = nodeLogic.GetEntity(nodeId);
            Task.Run(() =>
            {
                IServiceScope scope = serviceScopeFactory.CreateScope();
                var services = scope.ServiceProvider;
                int? taskId = 0;
                int? generationCount = 0;
                try
                {
                    var nodeLogic = services.GetService<NodeLogic>(); //获取依赖服务
                    var nodeLogicHelper = services.GetService<NodeLogicHelper>(); //获取依赖服务
                    var contentRouteUrlHelperExtend = services.GetService<ContentRouteUrlHelperExtend>(); //获取依赖服务
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                    var siteLogic = services.GetService<SiteLogic>(); //获取依赖服务
                    var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                    taskName = $"{taskName}（ID：{nodeId}）时自动创建的{(site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务")}";
                    if (newModel == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(newModel))
                    {
                        return;
                    }
                    // The task is created with 300, while the page size below is 500.
                    taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 300);
                    int pageSize = 500;
                    var action = ActionType.UpdateCache;
                    if (!staticHtmlProvider.EnableStaticHtml(siteId))
                    {
                        action = ActionType.UpdateCacheDataOnly;
                        pageSize = -500;
                    }
                    // The referenced node IDs are passed through to the helper together with the
                    // changed node, and its count becomes the task's generation count.
                    generationCount = nodeLogicHelper.GetReferenceNodeUrlDictionary(newModel, referenceNodeIds, pageSize, taskId.Value, action, true);
                    staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, false);

                }
                catch (Exception ex)
                {
                    var log = services.GetService<ILogger<StaticHtmlNodeHelper>>();
                    log.AddFileLogByAsync(ex, $"{taskName} 生成失败：{ex.Message}");
                    var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
                                                                                         //变成失败状态
                    staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, true);

                }
            });
        }

        #region 删除节点的任务

        /// <summary>
        /// Shared by Delete for both the background and the synchronous path; it creates the task,
        /// gathers the URLs and records success or failure itself.
        /// </summary>
        private void DeleteNodeTaskAndDetails(int siteId, int nodeId, string creator, bool includeChild, string taskName)
        {
            // Looked up by predicate through the injected NodeLogic before any scope exists.
            var node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
            IServiceScope scope = serviceScopeFactory.CreateScope();
            var services = scope.ServiceProvider;
            // Resolved before the try block so the catch block can mark the task failed with this
            // same instance.
            var staticHtmlProvider = services.GetService<IStaticHtmlProvider>(); //获取依赖服务
            int? taskId = 0;
            int? generationCount = 0;

            try
            {
                var nodeLogic = services.GetService<NodeLogic>(); //获取依赖服务
                var nodeLogicHelper = services.GetService<NodeLogicHelper>(); //获取依赖服务
                var contentRouteUrlHelperExtend = services.GetService<ContentRouteUrlHelperExtend>(); //获取依赖服务
                var siteLogic = services.GetService<SiteLogic>(); //获取依赖服务
                var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                taskName = $"{taskName}（ID：{nodeId}）时自动创建的{(site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务")}";
                if (node == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(node))
                {
                    return;
                }
                taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 500);
                int pageSize = 500;
                var action = ActionType.UpdateCache;
                if (!staticHtmlProvider.EnableStaticHtml(siteId))
                {
                    action = ActionType.UpdateCacheDataOnly;
                    pageSize = -500;
                }
                // With includeChild, GetNodeUrlDictionary runs with both include flags true;
                // otherwise GetAllUrlDictionary runs with all three flags true.
                if (includeChild)
                {
                    generationCount += nodeLogicHelper.GetNodeUrlDictionary(node, pageSize, taskId.Value, action, true, true);
                }
                else
                {
                    generationCount += nodeLogicHelper.GetAllUrlDictionary(node, pageSize, taskId.Value, action, true, true, true);
                }
                staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, false);

            }
            catch (Exception ex)
            {
                var log = services.GetService<ILogger<StaticHtmlNodeHelper>>();
                log.AddFileLogByAsync(ex, $"{taskName} 生成失败：{ex.Message}");
                // The failure is recorded with the count reached so far, which stays 0 if URL
                // gathering threw.
                staticHtmlProvider.UpdateTask(taskId.Value, generationCount.Value, true);
            }
        }



        #endregion
    }
}

/*
 * Queues static-HTML generation or cache-refresh tasks for content items when they are added or
 * deleted, one at a time or in batches. Each public method first checks on the calling thread,
 * through the injected provider, that the site allows task generation. The work then runs through
 * AsyncHelper, through Task.Run, or synchronously inside a new DI scope. That work resolves its
 * services from the scope it was given and reloads the content. It skips content whose node is
 * missing or not a public site route, creates a task record, writes the task's URL details through
 * BaseContentLogicHelper.GetModelUrlDictionary, and stores the resulting count with UpdateTask.
 * When the site does not enable static HTML, the cache variant of the action type is used and the
 * priority is negated; failures are logged and the task is updated with an extra true flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic {
    /// <summary>
    /// HTML缓存生成类，在负责此功能 
    /// </summary>
    public class StaticHtmlContentHelper : IInjectedService {
        /// <summary>
        /// Used only where no provider is handed in: the synchronous branch of Delete and the batch
        /// delete worker, each of which opens its own scope.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;
        /// <summary>
        /// This injected instance serves the gate checks and ClearAllTempData on the calling
        /// thread; the background bodies resolve their own IStaticHtmlProvider under the same local
        /// name, which shadows this field.
        /// </summary>
        private readonly IStaticHtmlProvider staticHtmlProvider;
        /// <summary>
        /// Its RunAsync hands the lambda an IServiceProvider, and Add, BatchAdd and asynchronous
        /// Delete resolve every service they use from it.
        /// </summary>
        private readonly AsyncHelper asyncHelper;

        public StaticHtmlContentHelper(IServiceScopeFactory serviceScopeFactory,
            IStaticHtmlProvider staticHtmlProvider, AsyncHelper asyncHelper) {
            this.serviceScopeFactory = serviceScopeFactory;
            this.staticHtmlProvider = staticHtmlProvider;
            this.asyncHelper = asyncHelper;
        }

        #region 添加 Add

        /// <summary>
        /// 添加HTML生成任务
        /// </summary>
        /// <param name="model">所依据的数据</param>
        /// <param name="taskName">任务名称,如果含有{MoldName},则会被模型名称替代</param>
        /// <param name="siteId">站点ID,如果为null则为当前站点</param>
        /// <param name="creator">创建人</param>
        public void Add<T>(T model, string taskName, int? siteId = null, string creator = null)
            where T : class, IContent, new() {
            // The site id is resolved before the gate check and before the work is deferred, so
            // the background body uses the id that was current at call time.
            if (!siteId.HasValue) {
                siteId = SiteContext.Current.SiteId;
            }
            //判断站点是否允许生成任务(检查站 或 已开启生成缓存的站)
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId.Value)) {
                // Returning here means no task is created and no background work is started.
                return;
            }
            if (string.IsNullOrEmpty(creator)) {
                // The default creator also comes from the ambient context on the calling thread,
                // not from inside the lambda.
                creator = SiteContext.Current.Admin.AdministratorName;
            }
            // Services are taken from the provider handed to the lambda, not from this helper's
            // fields.
            asyncHelper.RunAsync(provider => {
                //获取当前数据模型的名称
                string modelDisplayName = GetModelDisplayName(model, provider.GetService<NodeLogic>());
                // These lookups sit outside the try below, so an exception here skips the logging
                // and UpdateTask in the catch.
                var site = provider.GetService<SiteLogic>().GetEntity(s => s.SiteId == siteId);
                // Example: taskName "添加{MoldName}" with display name X and ContentId 12 becomes
                // "添加X（ID：12）时自动创建的" plus one of two suffixes chosen by
                // site.IsStaticHtmlGeneration. Because the captured parameter is overwritten, the
                // catch message uses the composed name.
                taskName = $"{taskName.Replace("{MoldName}", modelDisplayName)}（ID：{model.ContentId}）时自动创建的{(site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务")}";

                // Both values start at 0 so the catch can always pass them; a failure before task
                // creation reaches UpdateTask with task id 0 and count 0.
                int? taskId = 0;
                int? count = 0;
                try {
                    //判断该页面类型是否在临时目产生,如查询页面,则不生成该Task
                    var nodeLogic = provider.GetService<NodeLogic>();
                    var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                    var contentRouteUrlHelperExtend = provider.GetService<ContentRouteUrlHelperExtend>();
                    var baseContentLogicHelper = provider.GetService<BaseContentLogicHelper>();

                    // The entity is re-read by ContentId without tracking, so the node lookup uses
                    // the stored NodeId, not the caller's in-memory model. NodeId.Value throws if
                    // it is empty, and that exception is caught below.
                    var newModel = baseContentLogicHelper.GetBaseContentLogic<T>().GetEntityAsNoTracking(model.ContentId);
                    var node = nodeLogic.GetEntity(x => x.NodeId == newModel.NodeId.Value);
                    // The method returns before any task exists, so content outside public routes
                    // leaves no task record.
                    if (node == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(node)) {
                        return;
                    }

                    //创建新任务
                    taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId.Value, creator, 500);
                    int priority = 500;
                    var actionType = ActionType.PartialUpdate;
                    // Without static HTML the cache action type is chosen and the priority is
                    // negated, so 500 becomes -500; that signed value reaches the URL details
                    // through GetModelUrlDictionary.
                    if (!staticHtmlProvider.EnableStaticHtml(siteId.Value)) {
                        actionType = ActionType.CachePartialUpdate;
                        priority *= -1;
                    }

                    // Returns the number of URL entries written for this task. Add passes no
                    // trailing flags, while the delete paths pass true, true.
                    count = baseContentLogicHelper.GetModelUrlDictionary<T>(newModel, priority, taskId.Value, actionType);
                    // The count is written back only after all details exist, which completes the
                    // create, fill and update order.
                    staticHtmlProvider.UpdateTask(taskId.Value, count.Value);
                } catch (Exception ex) {
                    var logger = provider.GetService<ILogger<StaticHtmlContentHelper>>();
                    logger.AddFileLogByAsync(ex, $"{taskName} 生成失败：" + ex.Message);
                    var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                    // The trailing true separates this failure update from the two-argument call
                    // on the success path.
                    staticHtmlProvider.UpdateTask(taskId.Value, count.Value, true);
                }
            });
        }
        #endregion
        #region 删除 Delete

        /// <summary>
        /// 删除HTML生成任务及相关的任务明细记录
        /// </summary>
        /// <param name="model">所依据的数据</param>
        /// <param name="taskName">任务名称</param>
        /// <param name="isAsync">是否异步执行</param>
        /// <param name="siteId">站点ID,如果为null则为当前站点</param>
        public void Delete<T>(T model, string taskName, bool isAsync = true, int? siteId = null)
            where T : class, IContent, new() {
            if (!siteId.HasValue) {
                siteId = SiteContext.Current.SiteId;
            }
            //判断站点是否允许生成任务(检查站 或 已开启生成缓存的站)
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId.Value)) {
                return;
            }

            // Delete has no creator parameter, so the current admin's name is always used.
            string creator = SiteContext.Current.Admin.AdministratorName;
            // With isAsync false the deletion finishes before Delete returns, on the caller's
            // thread.
            if (isAsync) {
                asyncHelper.RunAsync(provider => {
                    DeleteContentTaskAndDetails(model, taskName, siteId.Value, creator, provider);
                });
            } else {
                //这里一定要创建一个scope
                using (var scope = serviceScopeFactory.CreateScope()) {
                    // DeleteContentTaskAndDetails resolves everything from the provider it
                    // receives, so the using block ends the lifetime of those scoped services when
                    // the work is done.
                    DeleteContentTaskAndDetails(model, taskName, siteId.Value, creator, scope.ServiceProvider);
                }
            }
        }

        /// <summary>
        /// 批量删除自动创建的HTML生成任务及相关的任务明细记录
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="creator">操作人</param>
        /// <param name="ids">内容ID集合</param>
        /// <param name="taskName">要生成任务的类别的名称</param>
        /// <param name="isAsync">是否异步执行</param>
        public void BatchDelete<T>(int siteId, string creator, List<int> ids, string taskName, bool isAsync = true)
            where T : class, IContent, new() {
            //判断站点是否允许生成任务(检查站 或 已开启生成缓存的站)
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId)) {
                return;
            }
            // A null or empty id list returns before any scope or task is created.
            if (ids == null || !ids.Any()) {
                return;
            }
            if (isAsync) {
                // This path uses Task.Run rather than AsyncHelper because the worker opens its own
                // scope from serviceScopeFactory and needs no provider passed in.
                Task.Run(() => {
                    BatchDeleteContentTaskAndDetails<T>(ids, siteId, creator, taskName);
                });
            } else {
                BatchDeleteContentTaskAndDetails<T>(ids, siteId, creator, taskName);
            }
        }

        /// <summary>
        /// 删除HTML生成任务及相关的任务明细记录
        /// </summary>
        /// <param name="model">所依据的数据</param>
        /// <param name="taskName">任务名称</param>
        /// <param name="siteId">站点ID</param>
        /// <param name="creator">操作人</param>
        void DeleteContentTaskAndDetails<T>(T model, string taskName, int siteId, string creator, IServiceProvider provider)
            where T : class, IContent, new() {
            //获取当前数据模型的名称
            string modelDisplayName = GetModelDisplayName(model, provider.GetService<NodeLogic>());
            // As in Add, the name lookups run before the try, so their exceptions propagate to the
            // caller or the runner instead of reaching the catch.
            var site = provider.GetService<SiteLogic>().GetEntity(s => s.SiteId == siteId);
            taskName = $"{taskName.Replace("{MoldName}", modelDisplayName)}（ID：{model.ContentId}）时自动创建的{(site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务")}";

            int? taskId = 0;
            int? count = 0;
            try {
                //判断该页面类型是否在临时目产生,如查询页面,则不生成该Task
                var nodeLogic = provider.GetService<NodeLogic>();
                var contentRouteUrlHelperExtend = provider.GetService<ContentRouteUrlHelperExtend>();
                var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                var baseContentLogicHelper = provider.GetService<BaseContentLogicHelper>();

                // The entity is reloaded without tracking before its node is checked, the same as
                // in Add.
                var newModel = baseContentLogicHelper.GetBaseContentLogic<T>().GetEntityAsNoTracking(model.ContentId);
                var node = nodeLogic.GetEntity(x => x.NodeId == newModel.NodeId.Value);
                if (node == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(node)) {
                    return;
                }

                //创建新任务
                taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 500);
                int priority = 500;
                // Deletion uses the file-removing action type; sites without static HTML get
                // CacheDelAndPartialUpdate and a priority of -500.
                var actionType = ActionType.DelFileAndPartialUpdate;
                //未启用HTML生成,则只需要调用此站的首页缓存即可,同时修改任务的UrlCount为负
                if (!staticHtmlProvider.EnableStaticHtml(siteId)) {
                    actionType = ActionType.CacheDelAndPartialUpdate;
                    priority *= -1;
                }

                // The two trailing true arguments match batch delete and differ from BatchAdd's
                // false, true.
                count = baseContentLogicHelper.GetModelUrlDictionary<T>(newModel, priority, taskId.Value, actionType, true, true);
                staticHtmlProvider.UpdateTask(taskId.Value, count.Value);
            } catch (Exception ex) {
                var logger = provider.GetService<ILogger<StaticHtmlContentHelper>>();
                logger.AddFileLogByAsync(ex, $"{taskName} 生成失败：" + ex.Message);
                var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                staticHtmlProvider.UpdateTask(taskId.Value, count.Value, true);
            }
        }
        /// <summary>
        /// 批量删除HTML生成任务及相关的任务明细记录
        /// </summary>
        /// <param name="ids">内容ID集合</param>
        /// <param name="siteId">站点ID</param>
        /// <param name="creator">操作人</param>
        /// <param name="taskName">页面类型任务名称</param>
        private void BatchDeleteContentTaskAndDetails<T>(List<int> ids, int siteId, string creator, string taskName)
            where T : class, IContent, new() {
            //这里一定要创建一个scope
            var scope = serviceScopeFactory.CreateScope();
            // Every service in the batch comes from this one scope, for both the synchronous and
            // the Task.Run callers.
            var provider = scope.ServiceProvider;

            int? taskId = 0;
            int? count = 0;
            try {
                var nodeLogic = provider.GetService<NodeLogic>();
                var contentRouteUrlHelperExtend = provider.GetService<ContentRouteUrlHelperExtend>();
                var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                var baseContentLogicHelper = provider.GetService<BaseContentLogicHelper>();
                var siteLogic = provider.GetService<SiteLogic>();

                var baseContentLogic = baseContentLogicHelper.GetBaseContentLogic<T>();
                // Ids with no matching row are simply absent from models, and repeated ids do not
                // repeat rows because the query filters by membership.
                var models = baseContentLogic.GetMany(x => ids.Contains(x.ContentId)).ToList();

                //获取当前数据模型的名称
                string modelDisplayName = GetModelDisplayName(models.FirstOrDefault(), nodeLogic);
                var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                // CutIdList is given the full ids list, including ids that matched no row.
                taskName = taskName.Replace("{MoldName}", modelDisplayName) +
                           "（ID：" + staticHtmlProvider.CutIdList(ids) + "）时自动创建的" +
                           (site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务");

                //创建新任务
                taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 500);

                int priority = 500;
                // The action type and priority are chosen once for the whole batch, not per model.
                var actionType = ActionType.DelFileAndPartialUpdate;
                //未启用HTML生成,则只需要调用此站的首页缓存即可,同时修改任务的UrlCount为负
                if (!staticHtmlProvider.EnableStaticHtml(siteId)) {
                    actionType = ActionType.CacheDelAndPartialUpdate;
                    priority *= -1;
                }

                foreach (var model in models) {
                    var node = nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                    //判断该页面类型是否在临时目产生,如查询页面,则不生成该Task
                    if (node == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(node)) {
                        // This skips only the current model; the final UpdateTask below is still
                        // reached.
                        continue;
                    }

                    // count is an int? starting at 0, so += keeps a running total; models yielding
                    // 3 and 4 URLs give 7.
                    count += baseContentLogicHelper.GetModelUrlDictionary<T>(model, priority, taskId.Value, actionType, true, true);
                }

                staticHtmlProvider.UpdateTask(taskId.Value, count.Value);
            } catch (Exception ex) {
                var logger = provider.GetService<ILogger<StaticHtmlContentHelper>>();
                // If an exception interrupts the loop, count holds the total for the models
                // already processed.
                logger.AddFileLogByAsync(ex, $"{taskName} 生成失败：" + ex.Message);
                var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                staticHtmlProvider.UpdateTask(taskId.Value, count.Value, true);
            }
        }
        #endregion


        /// <summary>
        /// 清理一条内容的静态页有关的所有临时表数据
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="creator">操作人</param>
        /// <param name="contentId">内容ID</param>
        public void ClearAllTempData<T>(int siteId, string creator, int contentId)
            where T : class, IContent, new() {
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId)) {
                return;
            }
            // The content type is passed as the CLR name of T, so no instance is needed to
            // identify it.
            staticHtmlProvider.ClearAllTempData(siteId, creator, typeof(T).Name, contentId);
        }

        #region 批量添加
        /// <summary>
        /// 批量添加HTML生成任务
        /// </summary>
        /// <param name="ids">内容ID集合</param>
        /// <param name="siteId">站点ID</param>
        /// <param name="taskName">页面类型任务名称</param>
        /// <param name="creator">创建人</param>
        public void BatchAdd<T>(int siteId, string creator, List<int> ids, string taskName)
            where T : class, IContent, new() {
            //判断站点是否允许生成任务(检查站 或 已开启生成缓存的站)
            if (!staticHtmlProvider.IsAllowGenerateTask(siteId)) {
                return;
            }
            // A null or empty list returns before the background work is started.
            if (ids == null || !ids.Any()) {
                return;
            }
            asyncHelper.RunAsync(provider => {
                int? taskId = 0;
                int? count = 0;
                try {
                    var nodeLogic = provider.GetService<NodeLogic>();
                    var contentRouteUrlHelperExtend = provider.GetService<ContentRouteUrlHelperExtend>();
                    var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                    var baseContentLogicHelper = provider.GetService<BaseContentLogicHelper>();
                    var baseContentLogic = baseContentLogicHelper.GetBaseContentLogic<T>();
                    var siteLogic = provider.GetService<SiteLogic>();

                    // Ids without a matching row drop out here, as in batch delete.
                    var models = baseContentLogic.GetMany(x => ids.Contains(x.ContentId)).ToList();

                    //获取当前数据模型的名称
                    string modelDisplayName = GetModelDisplayName(models.FirstOrDefault(), nodeLogic);
                    var site = siteLogic.GetEntity(s => s.SiteId == siteId);
                    taskName = taskName.Replace("{MoldName}", modelDisplayName) +
                               "（ID：" +
                               staticHtmlProvider.CutIdList(ids) + "）时自动创建的" +
                               (site.IsStaticHtmlGeneration ? "生成HTML任务" : "更新缓存任务");

                    //创建新任务
                    taskId = staticHtmlProvider.CreateStaticHtmlGenerationTaskModel(taskName, siteId, creator, 300);

                    int priority = 300;
                    // Adds use partial update, without the file-deletion variants the delete paths
                    // choose.
                    var actionType = ActionType.PartialUpdate;
                    //未启用HTML生成,则只需要调用此站的首页缓存即可,同时修改任务的UrlCount为负
                    if (!staticHtmlProvider.EnableStaticHtml(siteId)) {
                        actionType = ActionType.CachePartialUpdate;
                        priority *= -1;
                    }

                    foreach (var model in models) {
                        var node = nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                        //判断该页面类型是否在临时目产生,如查询页面,则不生成该Task
                        if (node == null || !contentRouteUrlHelperExtend.IsPublicSiteRoute(node)) {
                            // As in batch delete, this skips only the current model before
                            // UpdateTask.
                            continue;
                        }

                        // False, true is passed here, where both delete paths pass true, true.
                        count += baseContentLogicHelper.GetModelUrlDictionary<T>(model, priority, taskId.Value, actionType, false, true);
                    }

                    staticHtmlProvider.UpdateTask(taskId.Value, count.Value);
                } catch (Exception ex) {
                    var logger = provider.GetService<ILogger<StaticHtmlContentHelper>>();
                    logger.AddFileLogByAsync(ex, $"{taskName} 生成失败：" + ex.Message);
                    var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();
                    // A failure after some models were processed records the partial count
                    // together with the trailing true flag.
                    staticHtmlProvider.UpdateTask(taskId.Value, count.Value, true);
                }
            });
        }
        #endregion


        /// <summary>
        /// 获取指定实体所属的模型的显示名
        /// </summary>
        /// <param name="model">实体模型</param>
        /// <param name="nodeLogic">当前作用域的节点逻辑</param>
        private string GetModelDisplayName(IContent model, NodeLogic nodeLogic) {
            // It throws when NodeId has no value.
            return nodeLogic.GetNodeMoldName(model.NodeId.Value);
        }

    }
}

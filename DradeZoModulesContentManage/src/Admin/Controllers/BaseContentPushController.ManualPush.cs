/*
 * Pushes or submits one piece of content manually to each target the push view model selects:
 * targets on the same platform get a new local content record, and targets reached through a data
 * exchange interface are sent an external copy. Dependencies come from the optional service
 * provider when one is given, otherwise from the controller's own fields. The stored source
 * content is copied per target with a self-map in AutoMapper, adapted by the push logic, saved
 * through BaseCreate, and retried up to ten times when a step throws or an external send fails.
 * Targets that already hold this content, or whose column content model does not fit, are skipped,
 * and the source's push/submit flag is updated once after all targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容推/报送 控制器
    /// </summary>
    /// <typeparam name="TModel">模型类型</typeparam>
    /// <typeparam name="TLogic">业务逻辑对象类型</typeparam>
    /// <typeparam name="TBaseContentLogic">基础业务逻辑对象类型</typeparam>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 异步手动推报送处理
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pushViewModel"></param>
        /// <param name="administratorName"></param>
        /// <param name="contentDetailUrl"></param>
        /// <param name="siteId"></param>
        /// <param name="administratorId"></param>
        /// <param name="enableImageDown"></param>
        /// <param name="dataMenuUrl"></param>
        /// <returns></returns>
        private void AsynManualPush(TModel model, PushViewModel pushViewModel, string administratorName, string contentDetailUrl, string dataMenuUrl, int siteId, int administratorId, string enableImageDown, IServiceProvider serviceProvider = null)
        {
            // With a service provider, each dependency is resolved from it by the runtime type of
            // the controller's matching instance, so the provider's own instances are used;
            // without one the controller fields are used as they are. The as cast gives null when
            // the resolved object is not of the expected type.
            var tmpLogic = serviceProvider != null ? serviceProvider.GetService(Logic.GetType()) as BaseContentPushLogic<TModel> : Logic;
            var tmpNodeLogic = serviceProvider != null ? serviceProvider.GetService(contentNodeLogic.GetType()) as NodeLogic : contentNodeLogic;
            var tmpBaseContentLogicHelper = serviceProvider != null ? serviceProvider.GetService(baseContentLogicHelper.GetType()) as BaseContentLogicHelper : baseContentLogicHelper;
            var tmpBaseContentPushLogicHelper = serviceProvider != null ? serviceProvider.GetService(baseContentPushLogicHelper.GetType()) as BaseContentPushLogicHelper : baseContentPushLogicHelper;

            // Clears the request's validation state before content records are created through
            // BaseCreate below.
            ModelState.Clear();

            // The target list is built from the view model; when it is null or empty nothing is
            // pushed and the push/submit flag at the end is not updated either.
            var push = tmpLogic.GetPushTargetInfo(pushViewModel);

            if (push != null && push.TargetIntos != null && push.TargetIntos.Any())
            {
                //站群
                var siteGroups = !string.IsNullOrEmpty(pushViewModel.NodeMoldTypeDirectorys) ? JsonConvert.DeserializeObject<List<PushSiteNodeViewModel>>(pushViewModel.NodeMoldTypeDirectorys) : null;

                //获取内容源信息
                var sourceContentModel = tmpLogic.GetEntityAsNoTracking(model.ContentId);

                //计算要素
                tmpLogic.ComputeElementQuantity(model);

                //获取数据交换接口
                var exchangeInterfaceLogic = serviceProvider != null ? serviceProvider.GetService(dataExchangeInterfaceLogic.GetType()) as DataExchangeInterfaceLogic : dataExchangeInterfaceLogic;

                //模板内容深拷贝
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    // A map from TModel to itself makes Map return a new TModel with its
                    // properties copied, which lets each target work on its own object.
                    cfg.CreateMap<TModel, TModel>();
                });
                IMapper mapper = config.CreateMapper();
                // The working copy starts from the stored source record, not from the incoming
                // model.
                TModel tempContent = mapper.Map<TModel, TModel>(sourceContentModel);

                //用于验证推送的目的栏目中是否允许发布现栏目类型内容
                var currentNode = tmpNodeLogic.GetEntity(sourceContentModel?.NodeId ?? 0);
                // Supplies the list of other content models that a model allowing cross-model push
                // may be pushed into.
                var allowCrossMoldPushTargetContentMoldLogic = serviceProvider != null ? serviceProvider.GetService(this.allowCrossMoldPushTargetContentMoldLogic.GetType()) as AllowCrossMoldPushTargetContentMoldLogic : this.allowCrossMoldPushTargetContentMoldLogic;

                // Each target is handled on its own; a skipped or failed target does not stop the
                // loop.
                foreach (var targetInfo in push.TargetIntos)
                {
                    // Read again for every target because the external branch prefixes it with the
                    // interface name, so prefixes do not pile up across targets.
                    var pushSourceNodeDirectory = tmpLogic.GetPushSourceNodeDirectory(model.NodeId.GetValueOrDefault());
                    // Set to false on every failure path; the final flag update below still runs
                    // whatever it holds.
                    bool success = true;
                    // A new copy is taken for each target so that the object created for the
                    // previous target is not saved again; the copy is made from the previous
                    // iteration's working copy, not from the source.
                    tempContent = mapper.Map<TModel, TModel>(tempContent);
                    //推送的目的栏目
                    Node pushTargeNode = tmpNodeLogic.GetEntity(x => x.NodeId == targetInfo.NodeId);
                    //内容模板所属站点Id
                    var contentSiteId = currentNode.SiteId;

                    // Checks by source content id, source site, target site and interface whether
                    // this content already reached this target; if so nothing is created there.
                    bool existsSynContent = tmpLogic.IsExistsPushOrSubmitContent(model.ContentId, contentSiteId, targetInfo.SiteId, targetInfo.DataExchangeInterfaceId);

                    #region 本站
                    // An interface id of 0 marks a target on this platform; any other id names an
                    // external data exchange interface.
                    if (targetInfo.DataExchangeInterfaceId == 0)
                    {
                        var nodeId = model.NodeId.GetValueOrDefault();
                        // The model is taken from the incoming model's column, not from the stored
                        // source's column.
                        var currentMoldId = tmpNodeLogic.GetEntity(x => x.NodeId == nodeId).MoldId.GetValueOrDefault();
                        var tmpContentMoldLogic = serviceProvider != null ? serviceProvider.GetService(contentMoldLogic.GetType()) as ContentMoldLogic : contentMoldLogic;
                        var currentContentMold = tmpContentMoldLogic.GetEntity(x => x.MoldId == currentMoldId);

                        //推送的目的栏目是否适用当前内容模型
                        if (currentContentMold.AllowCrossMoldPush)
                        {
                            //【重写适用当前模型且允许推送的模型时也要满足跨模型的推送功能：开启跨模型推 && 推送目标模型中存在该内容的模型】
                            var exchangeMoldIds = allowCrossMoldPushTargetContentMoldLogic.GetMany(x => x.CurrentMoldId == currentContentMold.MoldId)?.ToList();
                            // With configured cross-model targets, the allowed set is those models
                            // plus the current one. Example: current model 5 with configured
                            // targets 7 and 9 allows {7, 9, 5}, so a column of model 8 is skipped.
                            if (exchangeMoldIds != null && exchangeMoldIds.Any())
                            {
                                var targetMoldIds = exchangeMoldIds.Select(x => x.MoldId)?.ToList();
                                targetMoldIds.Add(currentContentMold.MoldId);

                                // A target column with no model id compares as 0.
                                if (!targetMoldIds.Contains(pushTargeNode.MoldId.GetValueOrDefault()))
                                    continue;
                            }
                            else
                            {
                                // Cross-model push is enabled but nothing is configured, so only a
                                // column of the same model is accepted.
                                if (currentContentMold.MoldId != pushTargeNode.MoldId)
                                    continue;
                            }
                        }
                        else
                        {
                            // Without cross-model push the target column must use exactly the
                            // current model.
                            if (currentContentMold.MoldId != pushTargeNode.MoldId)
                                continue;
                        }


                        if (!existsSynContent)
                        {
                            // Turns the working copy into the on-site version for the target
                            // column, with source and target directory paths.
                            tempContent = tmpLogic.GetOnSitePushModel(tempContent, sourceContentModel, model, targetInfo, pushTargeNode, currentNode, administratorName, targetInfo.NodeDirectory, pushSourceNodeDirectory, false, false);
                            #region 重试处理
                            // Keeps BaseCreate to a single call: when a later step throws and the
                            // loop retries, only the notice, index and static-page steps run
                            // again, so no duplicate record is created.
                            bool created = false;
                            // Up to ten attempts; each failing attempt is logged and the loop ends
                            // at the first attempt that reaches the break.
                            for (int i = 0; i < 10; i++)
                            {
                                try
                                {
                                    //发布状态
                                    tempContent.PushState = PushState.Doing;

                                    //是否同源
                                    tempContent.AutoSync = tmpLogic.IsSameContent(tempContent, sourceContentModel);

                                    //当前内容新建
                                    if (!created)
                                    {
                                        // Saves the pushed copy locally, passing the source and
                                        // request details that BaseCreate uses for it.
                                        BaseCreate(tempContent, true, sourceContentModel, contentDetailUrl, dataMenuUrl, siteId, administratorId, enableImageDown, serviceProvider);
                                        created = true;
                                    }

                                    tmpLogic.SendNoticeRemindActualAndVirtual(tempContent, administratorId, siteId);

                                    //更新检索
                                    var actualContent = Logic.GetActualModel(tempContent);
                                    // A search index update is queued only when the actual record
                                    // has a database id and is approved.
                                    if (actualContent.ContentId > 0)
                                    {
                                        if (actualContent.IsApprove())
                                        {
                                            // Without a service provider the factory comes from
                                            // the current request's services, so that path needs
                                            // an HTTP context.
                                            var indexInstructionProviderFactory = (serviceProvider ?? HttpContext.RequestServices).GetService<IIndexInstructionProviderFactory>();
                                            IIndexInstructionProvider instructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
                                            instructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), actualContent.ContentId);
                                        }
                                    }


                                    // Cache removal and static page generation apply only to
                                    // approved content, and the page is generated for the target
                                    // site.
                                    if (tempContent.IsApprove())
                                    {
                                        //更新并删除静态
                                        tmpBaseContentLogicHelper.DeleteContentCache(tempContent);
                                        if (baseContentLogicTModel.IsContentAddStaticHtml(tempContent))
                                        {
                                            // The doubled braces leave a literal {MoldName}
                                            // placeholder in the description text.
                                            staticHtmlContentHelper.Add<TModel>(tempContent, $"推/报送{{MoldName}}", siteId: targetInfo.SiteId);
                                        }
                                    }
                                    success = true;
                                    // A short pause after a successful attempt, before leaving the
                                    // retry loop.
                                    System.Threading.Thread.Sleep(100);
                                    break;
                                }
                                catch (Exception se)
                                {
                                    // The log text names the source type by its display name so
                                    // the message shows push or submit.
                                    string type = typeof(SourceType).GetDisplayName(tempContent.SourceType.ToString());
                                    logger.AddFileLogByAsync(se, $"手动{type}到本站群失败:{se.Message}，DateTime:{DateTime.Now},Title:{tempContent.Title}");
                                    success = false;
                                }
                            }
                        }
                        else
                        {
                            // Already pushed to this target, so it counts as not done.
                            success = false;
                        }
                        #endregion
                    }
                    #endregion
                    else
                    {
                        #region  外站
                        // An interface id with no matching record leaves this target untouched.
                        var exchangeInterface = exchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == targetInfo.DataExchangeInterfaceId);
                        if (exchangeInterface != null)
                        {
                            if (!existsSynContent)
                            {
                                //本地转换Model
                                tempContent = tmpLogic.GetOnSiteMapperPushModel(tempContent, sourceContentModel, model, targetInfo, pushTargeNode, currentNode, administratorName, targetInfo.NodeDirectory, pushSourceNodeDirectory, false);

                                //发布状态
                                tempContent.PushState = PushState.Doing;

                                //是否同源
                                tempContent.AutoSync = tmpLogic.IsSameContent(tempContent, sourceContentModel);

                                //栏目模型
                                tempContent.TargetMoldType = siteGroups?.FirstOrDefault(x => x.NodeId == targetInfo.NodeId.ToString() && x.SiteGroupId == exchangeInterface.DataExchangeInterfaceId.ToString())?.MoldType;

                                //Model
                                BaseCreate(tempContent, false, default(TModel)!, default(string)!, default(string)!, 0, 0, default(string)!, serviceProvider);
                                // A separate copy for the outgoing data, so the outside conversion
                                // does not change the working copy that the next target starts
                                // from.
                                var dbModel = mapper.Map<TModel, TModel>(tempContent);

                                // Example: interface name A and directory B give "A >> B", which
                                // is why the directory is read again at the top of each target.
                                pushSourceNodeDirectory = exchangeInterface.DataExchangeInterfaceName + " >> " + pushSourceNodeDirectory;
                                //外部转换Model
                                dbModel = tmpLogic.GetOutSitePushModel(dbModel, sourceContentModel, model, targetInfo, pushTargeNode, currentNode, administratorName, targetInfo.NodeDirectory, pushSourceNodeDirectory, false, 0);

                                //外部转换Model
                                var externalModel = tmpLogic.GetExternalModel(dbModel, sourceContentModel, currentNode);
                                #region 重试处理
                                // Up to ten send attempts; a failed or throwing attempt waits 100
                                // ms before the next one.
                                for (int i = 0; i < 10; i++)
                                {
                                    try
                                    {
                                        // The asynchronous send is blocked on synchronously, so
                                        // any exception it raises reaches the catch below.
                                        success = tmpBaseContentPushLogicHelper.ExternalCreate<TModel>(dbModel, sourceContentModel, exchangeInterface, siteGroups).ConfigureAwait(false).GetAwaiter().GetResult();
                                        if (success)
                                        {
                                            // Leaves at once on success and skips the pause.
                                            break;
                                        }
                                    }
                                    catch (Exception se)
                                    {
                                        string type = typeof(SourceType).GetDisplayName(tempContent.SourceType.ToString());
                                        logger.AddFileLogByAsync(se, $"手动{type}到外部站群失败:{se.Message}，DateTime:{DateTime.Now},Title:{tempContent.Title},DataExchangeInterfaceName:{exchangeInterface.DataExchangeInterfaceName}");
                                        success = false;
                                    };
                                    //休眠重试
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            else
                            {
                                success = false;
                            }

                            #endregion
                            #endregion

                        }
                    }
                }
                // Runs once after every target is handled, whatever each one's outcome, using the
                // stored source and the incoming model's source type.
                tmpLogic.UpdateIsPushOrSubmit(sourceContentModel, model.SourceType);//修改内容基类是否推报送的数据
            }
        }
    }
}

/*
 * Creates copies of one stored content item under other nodes, either inside the local site group
 * or through an external data exchange interface, and records per-copy and per-source push state.
 * SubmitContentForAutoPush reloads the item, clones it with AutoMapper for each target, and
 * branches on the target's DataExchangeInterfaceId: zero creates a local record through
 * CreateModelForContentPush, while any other value creates a local record and then sends a copy
 * out through ExternalCreate. Both branches retry up to ten times with a 100 ms pause.
 * GetBaseContentPushLogic and GetBaseContentLogic pick the per-type logic from the generic type
 * argument. CompleteCrossMoldPush finishes each created record by refreshing its route URL and
 * optionally sending a notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Holds one plain logic and one push logic for each of the six content types (Article, Photo,
    /// Content, Video, PublicInformation, Archive) and dispatches to them by type, so adding a
    /// content type means adding fields, constructor parameters and branches in both dispatch
    /// methods and the push-state switch.
    /// </summary>
    public class BaseContentPushLogicHelper : IInjectedService
    {
        /// <summary>
        /// Passed as sendWithinWebsite for local site-group pushes; external pushes pass their data
        /// exchange interface id instead, which is nonzero on that path, so only local pushes reach
        /// the cross-mold permission checks in CreateModelForContentPush.
        /// </summary>
        public const int SendWithinWebsite = 0; //站内;

        private readonly ILogger<BaseContentPushLogicHelper> logger;
        readonly NodeLogic contentNodeLogic; 
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly ArticlePushLogic articlePushLogic;
        private readonly ContentPushLogic contentPushLogic;
        private readonly ContentMoldLogic contentMoldLogic;

        private readonly PhotoPushLogic photoPushLogic;

        private readonly VideoPushLogic videoPushLogic;

        private readonly PublicInformationPushLogic publicInformationPushLogic;
        private readonly ArchivePushLogic archivePushLogic;

        private readonly ArticleLogic articleLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        /// <summary>
        /// Assigned in the constructor; used only to look up the site whose data feeds
        /// FormatIdentifier.
        /// </summary>
        readonly SiteLogic siteLogic = null;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;
        /// <summary>
        /// Database-backed index instruction provider built once in the constructor; it is the
        /// fallback when no serviceProvider is passed or that provider yields no factory.
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;

        public BaseContentPushLogicHelper(ILogger<BaseContentPushLogicHelper> logger, NodeLogic contentNodeLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ContentMoldLogic contentMoldLogic, ArticlePushLogic articlePushLogic, ContentPushLogic contentPushLogic, PhotoPushLogic photoPushLogic, VideoPushLogic videoPushLogic, PublicInformationPushLogic publicInformationPushLogic, ArchivePushLogic archivePushLogic, ArticleLogic articleLogic, ContentLogic contentLogic, PhotoLogic photoLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, SiteLogic siteLogic, IServiceScopeFactory serviceScopeFactory, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory)
        {
            this.logger = logger;
            this.contentNodeLogic = contentNodeLogic;
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.articlePushLogic = articlePushLogic;
            this.contentPushLogic = contentPushLogic;
            this.photoPushLogic = photoPushLogic;
            this.videoPushLogic = videoPushLogic;
            this.publicInformationPushLogic = publicInformationPushLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.siteLogic = siteLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;
            this.archivePushLogic = archivePushLogic;
            // The Database implementation is chosen here and again at the per-call lookup, so
            // index refresh instructions always go through the same kind of provider.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
        }
        /// <summary>
        /// Pushes model to every entry of pushTargetInfo.TargetIntos. When serviceProvider is
        /// non-null, each logic object, and this helper itself for record creation, is resolved
        /// from it by the runtime type of the matching injected field. The work then runs against
        /// that provider's instances instead of this object's fields. When serviceProvider is null,
        /// the injected fields are used directly.
        /// </summary>
        public void SubmitContentForAutoPush<T>(T model, PushTargetInfoModel pushTargetInfo, IUrlHelper urlHelper, int administratorId, string administratorName, int currentSiteId, SourceType sourceType, bool isSendNoticeRemind = true, IServiceProvider serviceProvider = null) where T : class, IContent, new()
        {
            #region
            // T must be one of the six supported content types: for any other type
            // GetBaseContentPushLogic returns null and the GetType() call here throws.
            BaseContentPushLogic<T> baseLogic = serviceProvider != null ? serviceProvider.GetService(GetBaseContentPushLogic<T>().GetType()) as BaseContentPushLogic<T> : GetBaseContentPushLogic<T>();

            ArticleLogic articleLogic = serviceProvider != null ? serviceProvider.GetService(this.articleLogic.GetType()) as ArticleLogic : this.articleLogic;

            PhotoLogic photoLogic = serviceProvider != null ? serviceProvider.GetService(this.photoLogic.GetType()) as PhotoLogic : this.photoLogic;

            ContentLogic contentLogic = serviceProvider != null ? serviceProvider.GetService(this.contentLogic.GetType()) as ContentLogic : this.contentLogic;

            PublicInformationLogic publicInformationLogic = serviceProvider != null ? serviceProvider.GetService(this.publicInformationLogic.GetType()) as PublicInformationLogic : this.publicInformationLogic;

            VideoLogic videoLogic = serviceProvider != null ? serviceProvider.GetService(this.videoLogic.GetType()) as VideoLogic : this.videoLogic;

            ArchiveLogic archiveLogic = serviceProvider != null ? serviceProvider.GetService(this.archiveLogic.GetType()) as ArchiveLogic : this.archiveLogic;

            // Nothing is written when model is null, has no NodeId, or there are no targets; the
            // method simply returns.
            if (model?.NodeId != null && pushTargetInfo?.TargetIntos != null && pushTargetInfo.TargetIntos.Any())
            {
                T mapperModel;
                // A self-map from T to T is used only to make independent copies of the entity, so
                // each target gets its own instance to add.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<T, T>());
                var mapper = config.CreateMapper();
                // The stored entity is reloaded by ContentId and kept as originalModel; pushes are
                // built from a copy so the loaded entity itself is never added again.
                var originalModel = baseLogic.GetEntity(x=>x.ContentId == model.ContentId);
                mapperModel = mapper.Map<T, T>(originalModel);
                // Resolved like the logic objects above so node and site lookups use the same
                // provider as the rest of the push.
                var siteLogic = serviceProvider != null ? serviceProvider.GetService(this.siteLogic.GetType()) as SiteLogic : this.siteLogic;
                var nodeLogic = serviceProvider != null ? serviceProvider.GetService(contentNodeLogic.GetType()) as NodeLogic : contentNodeLogic;
                model.SourceType = sourceType;
                // model is non-null here, so this is just the source NodeId, with 0 only if NodeId
                // were cleared.
                var sourceNodeId = model?.NodeId ?? 0;
                // The source node is read once and shared by all targets; its SiteId identifies
                // the source site for the duplicate check.
                var sourceNode = nodeLogic.GetEntity(x => x.NodeId == sourceNodeId);
                // Accumulates the outcome over all targets; the IsPush/IsSubmit update on the
                // original after the loop runs only if this is still true at the end.
                var isAllSuccess = true;
                // Each target is handled independently, and a failure in one target does not stop
                // the remaining targets from being tried.
                foreach (var targetInfo in pushTargetInfo.TargetIntos)
                {
                    //获取推送源目录
                    var sourceNodeDirectory = baseLogic.GetPushSourceNodeDirectory(model.NodeId.Value);
                    // After this line sourceType is Push regardless of IsAutoPush, and sourceType
                    // is what the final IsPush/IsSubmit check after the loop reads.
                    model.SourceType = sourceType = (targetInfo.IsAutoPush ? SourceType.Push : SourceType.Push);
                    var dataExchangeInterfaceLogic = serviceProvider != null ? serviceProvider.GetService(this.dataExchangeInterfaceLogic.GetType()) as DataExchangeInterfaceLogic : this.dataExchangeInterfaceLogic;
                    #region 区分当前网站推送
                    // A new instance for this target, copied from the previous iteration's
                    // mapperModel, so the object added for an earlier target is not reused; the
                    // copy starts from whatever values that earlier target left on it.
                    mapperModel = mapper.Map<T, T>(mapperModel);
                    var targetNode = nodeLogic.GetEntity(x => x.NodeId == targetInfo.NodeId);
                    var sourceSiteId = sourceNode.SiteId;
                    // True when this content was already pushed or submitted from the source site
                    // to this target site through this interface; such targets are skipped
                    // entirely.
                    var isPushOrSubmitContent = baseLogic.IsExistsPushOrSubmitContent(model.ContentId, sourceSiteId, targetInfo.SiteId, targetInfo.DataExchangeInterfaceId);
                    // Overwritten through the out parameter of CreateModelForContentPush; it
                    // selects which table receives the final push state.
                    var targetMoldType = MoldType.Article;
                    //0 为本站群
                    if (targetInfo.DataExchangeInterfaceId == 0)
                    {
                        //站群互推，模型相同，不跨模板，节点一致
                        if (!isPushOrSubmitContent && !targetNode.IsParentAndContentChangeless)
                        {
                            // Local path: skipped when the content was already pushed here or the
                            // target node has IsParentAndContentChangeless set, and in that case
                            // sourceType becomes HomeStation.
                            var inputter = baseLogic.GetPushInputter(sourceSiteId, mapperModel);
                            // Builds the local copy for the target node, including target and
                            // source directories; the false and IsAutoPush arguments are passed
                            // straight through.
                            mapperModel = baseLogic.GetOnSitePushModel(mapperModel, originalModel, model, targetInfo, targetNode, sourceNode, inputter, targetInfo.NodeDirectory, sourceNodeDirectory, false, targetInfo.IsAutoPush);
                            //本站群重试次数
                            var isCreated = false;
                            // Remembers the result of earlier targets so this target's retries can
                            // reset isAllSuccess freely; the two are combined again after the
                            // switch.
                            var wasAllSuccess = isAllSuccess;
                            // Up to ten attempts, 100 ms apart, with break leaving on the first
                            // attempt that reaches the end of the try block.
                            for (int i = 0; i < 10; i++)
                            {
                                try
                                {
                                    mapperModel.PushState = PushState.Doing;
                                    // Auto pushes are created already approved, while manual
                                    // pushes wait for review; only approved records are queued for
                                    // index refresh below.
                                    mapperModel.Status = targetInfo.IsAutoPush ? Status.Approve : Status.PendingAudit;//（自动推送的内容，自动审核通过）
                                    mapperModel.AutoSync = true;
                                    mapperModel.SourceType = mapperModel.SourceType;
                                    // isCreated is set only after CreateModelForContentPush
                                    // returns, so a retry caused by a later failure (index or
                                    // notice) does not add the record a second time.
                                    if (!isCreated)
                                    {
                                        if (serviceProvider != null)
                                        {
                                            // Record creation is delegated to the provider's
                                            // instance of this helper so its dependencies match
                                            // the provider's.
                                            var baseContentPushLogicHelper = serviceProvider.GetService(GetType()) as BaseContentPushLogicHelper;
                                            baseContentPushLogicHelper.CreateModelForContentPush(mapperModel, originalModel, urlHelper, currentSiteId, administratorId, out targetMoldType, isSendNoticeRemind, SendWithinWebsite);
                                        }
                                        else
                                        {
                                            CreateModelForContentPush(mapperModel, originalModel, urlHelper, currentSiteId, administratorId, out targetMoldType, isSendNoticeRemind, SendWithinWebsite);
                                        }
                                    }
                                    isCreated = true;
                                    #region - 刷新索引库 -
                                    // The record is re-read after creation; a ContentId above zero
                                    // shows it exists and can be indexed.
                                    var actualModel = baseLogic.GetActualModel(mapperModel);
                                    if (actualModel.ContentId > 0)
                                    {
                                        if (actualModel.IsApprove())
                                        {
                                            // 通知索引库刷新
                                            var indexInstructionProviderFactory = serviceProvider?.GetService<IIndexInstructionProviderFactory>();
                                            // The provider's factory is preferred when
                                            // serviceProvider supplies one; otherwise the provider
                                            // built in the constructor is used.
                                            var indexInstructionProvider = indexInstructionProviderFactory?.CreateProvider(IndexInstructionProviderImplementationType.Database) ?? this.indexInstructionProvider;
                                            // Queues an update instruction for the index named by
                                            // this type's push logic, keyed by the new record's
                                            // ContentId.
                                            indexInstructionProvider.AddUpdateInstruction(baseLogic.GetIndexContentProviderName(), actualModel.ContentId);
                                        }
                                    }
                                    #endregion
                                    //站群互推
                                    if (isSendNoticeRemind)
                                    {
                                        //【提醒】修改通知
                                        baseLogic.SendNoticeRemindActualAndVirtual(mapperModel, administratorId, currentSiteId);
                                    }
                                    // Marks this target as successful before leaving the retry
                                    // loop; earlier failed attempts of the same target are
                                    // forgotten.
                                    isAllSuccess = true;
                                    break;
                                }
                                catch (System.Exception e)
                                {
                                    // Resolves a display name for the source type so the log line
                                    // reads like the user-facing label.
                                    string sourceTypeStr = mapperModel.SourceType.GetType().GetDisplayName(mapperModel.SourceType.ToString());
                                    //推送或提交出错（本站群)
                                    Logger.AddFileLogByAsync(e, $"自动{sourceTypeStr}到本站群失败:{e.Message}，DateTime:{System.DateTime.Now},Title:{mapperModel.Title}");
                                    // Stays false if all ten attempts throw, which makes the
                                    // switch below write the Fail state.
                                    isAllSuccess = false;
                                }
                                Thread.Sleep(100);
                            }
                            // Writes the final push state into the table of the type that was
                            // actually created. For cross-mold pushes, CreateModelForContentPush
                            // copies the new record's ContentId back onto mapperModel, so the
                            // filter here matches the converted row, e.g. an Article row created
                            // from a PublicInformation source.
                            switch (targetMoldType)
                            {
                                case MoldType.Article:
                                    // Failure after all retries marks the row Fail; the update is
                                    // a direct set-based update on the DbSet rather than a load
                                    // and save.
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        articleLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Article() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {
                                        //更新为"推送成功"
                                        articleLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Article() { PushState = PushState.Success });
                                    }
                                    break;
                                // Same Fail/Success update as the Article case, against the Photo
                                // table.
                                case MoldType.Photo:
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        photoLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Photo() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {
                                        //更新为"推送成功"
                                        photoLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Photo() { PushState = PushState.Success });
                                    }
                                    break;
                                // Same Fail/Success update, against the Content table.
                                case MoldType.Content:
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        contentLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Content() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {
                                        //更新为"推送成功"
                                        contentLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Content() { PushState = PushState.Success });
                                    }
                                    break;
                                // Same Fail/Success update, against the Video table.
                                case MoldType.Video:
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        videoLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Video() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {

                                        //更新为"推送成功"
                                        videoLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Video() { PushState = PushState.Success });

                                    }
                                    break;
                                // Same Fail/Success update, against the PublicInformation table.
                                case MoldType.PublicInformation:
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        publicInformationLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new PublicInformation() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {

                                        //更新为"推送成功"
                                        publicInformationLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new PublicInformation() { PushState = PushState.Success });
                                    }
                                    break;
                                // Same Fail/Success update, against the Archive table.
                                case MoldType.Archive:
                                    if (mapperModel != null && !isAllSuccess)//如果失败
                                    {
                                        //更新为"推送失败"                             
                                        archiveLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Archive() { PushState = PushState.Fail });
                                    }
                                    else if (mapperModel != null & isAllSuccess)//如果成功
                                    {

                                        //更新为"推送成功"
                                        archiveLogic.Repository.DbSet.Where(x => x.ContentId == mapperModel.ContentId).Update(n => new Archive() { PushState = PushState.Success });
                                    }
                                    break;
                                // Any other mold type gets no push-state update.
                                default:
                                    break;
                            }
                            // Example: targets one and two succeed and target three fails, so this
                            // gives true, true, then false, and false stays for the rest of the
                            // loop.
                            isAllSuccess = wasAllSuccess && isAllSuccess;
                        }
                        else
                        {
                            // Marks the content as coming from its home station, which keeps the
                            // final IsPush/IsSubmit update from running unless a later target
                            // resets sourceType at the top of the loop.
                            sourceType = SourceType.HomeStation;
                        }
                    }
                    //⑤ 多源采编系统、多源内容发布系统
                    //1 为多源采编系统
                    else
                    {
                        //- 获取本站的数据交换接口
                        var dbDataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == targetInfo.DataExchangeInterfaceId);

                        // An interface id with no stored interface skips the target without
                        // changing isAllSuccess.
                        if (dbDataExchangeInterface != null)
                        {

                            //- 判断是否是已推送内容
                            //- 未推送到站群，则需要推送
                            if (!isPushOrSubmitContent)
                            {
                                // External pushes use the automatic-push inputter instead of one
                                // derived from the source site.
                                var inputter = baseLogic.GetAtuoPushInputter();
                                // The interface's allow flag is fetched by blocking on the async
                                // call; the copy counts as auto-pushed only when both the target
                                // asks for it and the interface allows it.
                                var IsAllowPush = baseLogic.GetDataExchangeInterfaceAllowPush(dbDataExchangeInterface.DataExchangeInterfaceId).ConfigureAwait(false).GetAwaiter().GetResult();
                                //获取带完全路径的Model，并对mapper后的Model赋值
                                mapperModel = baseLogic.GetOnSiteMapperPushModel(mapperModel, originalModel, model, targetInfo, targetNode, sourceNode, inputter, targetInfo.NodeDirectory, sourceNodeDirectory, false, targetInfo.IsAutoPush && IsAllowPush);
                                // The local copy is marked in progress before creation;
                                // UpdatePushState sets its final state after the send attempts.
                                mapperModel.PushState = PushState.Doing;
                                //根据目标节点给栏目ID进行赋值
                                var moldType = baseLogic.GetContentMoldType(dbDataExchangeInterface.DataExchangeInterfaceId, targetInfo.NodeId).ConfigureAwait(false).GetAwaiter().GetResult();
                                // When the interface reports the target node's mold type, it is
                                // kept on the model. CreateModelForContentPush falls back to it
                                // when the local node has no mold, and ExternalCreate uses it
                                // before querying again.
                                if (moldType.HasValue)
                                {
                                    mapperModel.TargetMoldType = moldType.Value;
                                }
                                // The local record for an external target is created without a
                                // notice and with the interface id as sendWithinWebsite, so it
                                // skips the cross-mold checks.
                                if (serviceProvider != null)
                                {
                                    var baseContentPushLogicHelper = serviceProvider.GetService(GetType()) as BaseContentPushLogicHelper;
                                    baseContentPushLogicHelper.CreateModelForContentPush(mapperModel, originalModel, urlHelper, currentSiteId, administratorId, out targetMoldType, false, dbDataExchangeInterface.DataExchangeInterfaceId);
                                }
                                else
                                {
                                    CreateModelForContentPush(mapperModel, originalModel, urlHelper, currentSiteId, administratorId, out targetMoldType, false, dbDataExchangeInterface.DataExchangeInterfaceId);
                                }
                                // The outgoing copy is taken after local creation, so it carries
                                // every value CreateModelForContentPush set on mapperModel.
                                var externalModel = mapper.Map<T, T>(mapperModel);
                                // Example: interface name "Hub" and directory "News" give "Hub >>
                                // News" as the source directory shown on the external side.
                                sourceNodeDirectory = $"{dbDataExchangeInterface.DataExchangeInterfaceName} >> {sourceNodeDirectory}";
                                externalModel = baseLogic.GetOutSitePushModel(externalModel, originalModel, model, targetInfo, targetNode, sourceNode, administratorName, targetInfo.NodeDirectory, sourceNodeDirectory, false, 0, targetInfo.IsAutoPush && IsAllowPush);
                                // Converts the outgoing copy into the form sent to the external
                                // system, using the original entity and source node.
                                var newModel = baseLogic.GetExternalModel(externalModel, originalModel, sourceNode);
                                // Unlike the local loop, a false return also causes a retry, and
                                // each retry sends again; after the loop, UpdatePushState records
                                // the result of the last attempt on the local copy.
                                for (int i = 0; i < 10; i++)
                                {
                                    try
                                    {
                                        if (serviceProvider != null)
                                        {
                                            var baseContentPushLogicHelper = serviceProvider.GetService(GetType()) as BaseContentPushLogicHelper;
                                            // Relational defaults: no target list and no explicit
                                            // mold type, so ExternalCreate derives the target mold
                                            // from TargetMoldType or the interface.
                                            isAllSuccess = baseContentPushLogicHelper.ExternalCreate<T>(newModel, originalModel, dbDataExchangeInterface, null, null, sourceNode, isSendNoticeRemind).ConfigureAwait(false).GetAwaiter().GetResult();
                                        }
                                        else
                                        {
                                            // The async send is awaited synchronously so the retry
                                            // loop can inspect its result.
                                            isAllSuccess = this.ExternalCreate<T>(newModel, originalModel, dbDataExchangeInterface, null, null, sourceNode, isSendNoticeRemind).ConfigureAwait(false).GetAwaiter().GetResult();
                                        }
                                        if (isAllSuccess)
                                        {
                                            break;
                                        }
                                    }
                                    catch (System.Exception e)
                                    {
                                        string sourceTypeStr = mapperModel.SourceType.GetType().GetDisplayName(mapperModel.SourceType.ToString());
                                        //推送或提交出错（外站群)
                                        Logger.AddFileLogByAsync(e, $"自动{sourceTypeStr}到外站群失败:{e.Message}，DateTime:{System.DateTime.Now},Title:{mapperModel.Title}");
                                        // A thrown attempt counts as a failure and falls through
                                        // to the pause and the next attempt.
                                        isAllSuccess = false;
                                    }
                                    Thread.Sleep(100);
                                }
                                //判断推送为成功失败
                                baseLogic.UpdatePushState(mapperModel, isAllSuccess);

                            }
                        }
                    }
                    #endregion
                }
                //修改原模型的IsPush或IsSubmit -⑧
                if (isAllSuccess && (sourceType == SourceType.Push || sourceType == SourceType.Submit))
                {
                    //判断推送为成功失败
                    baseLogic.UpdateIsPushOrSubmit(originalModel, sourceType);
                }
            }
            #endregion
        }

        /// <summary>
        /// 执行实际的内容创建或修改操作（建立在模型为组织好，可以直接接入的模型）
        /// </summary>
        /// <param name="mapperModel">创建的模型</param>
        /// <param name="dbModel">原模型</param>
        /// <param name="dataExchangeInterface">接口</param>
        /// <param name="pushSiteNodeViewModelList">自动推送的站群推送视图</param>
        /// <param name="newMoldType">新模型</param>
        /// <param name="oldNode">旧节点</param>
        /// <param name="isSendNoticeRemind">是否提醒</param>
        public async Task<bool> ExternalCreate<T>(IContent mapperModel, IContent dbModel, DataExchangeInterface dataExchangeInterface, List<PushSiteNodeViewModel> pushSiteNodeViewModelList = null, MoldType? newMoldType = null, Node oldNode = null, bool isSendNoticeRemind = true) where T : class, IContent, new()
        {
            // Sends mapperModel to the external system through dataExchangeInterface and returns
            // true only when the send result parses as true; an empty or unparsable result gives
            // false. T selects the push logic used when no type conversion is needed.
            string isSuccessStr = string.Empty;

            var baseLogic = GetBaseContentPushLogic<T>();

            // The source mold type comes from oldNode's mold. Without one, the name of dbModel's
            // runtime base type is parsed as a MoldType, and Enum.Parse throws when that name is
            // not a MoldType member.
            var oldMoldType = contentMoldLogic.GetEntity(oldNode?.MoldId ?? 0)?.MoldType ?? (MoldType)Enum.Parse(typeof(MoldType), dbModel.GetType().BaseType.Name);

            // Fallback order: the explicit argument, then a list entry matching both NodeId and
            // the interface id as strings, then TargetMoldType, then a query to the interface. It
            // stays null only if all four give nothing.
            newMoldType = newMoldType ?? pushSiteNodeViewModelList?.FirstOrDefault(x => x.NodeId == mapperModel.NodeId.ToString() && x.SiteGroupId == dataExchangeInterface.DataExchangeInterfaceId.ToString())?.MoldType ?? mapperModel.TargetMoldType ?? await baseLogic.GetContentMoldType(dataExchangeInterface.DataExchangeInterfaceId, mapperModel.NodeId ?? 0);

            // Only PublicInformation to Article or Content and Article to Content are converted
            // and sent; any other type change sends nothing and the method returns false.
            if (newMoldType.HasValue && oldMoldType != newMoldType.Value)//跨模型修改
            {
                var articlePushLogic = this.articlePushLogic;
                var contentPushLogic = this.contentPushLogic;
                if (dbModel is Models.PublicInformation)
                {
                    switch (newMoldType)
                    {
                        case MoldType.Article:
                            // mapperModel is used as is when it is already an Article; otherwise
                            // it is mapped from PublicInformation into a new Article before
                            // sending.
                            var article = mapperModel as Article ?? AutoMapperHelper.AutoMapTo<PublicInformation, Article>(mapperModel as PublicInformation);
                            articlePushLogic.ReplaceFullPath(article);
                            isSuccessStr = await articlePushLogic.SendToExternalSite(article, dataExchangeInterface, isSendNoticeRemind);
                            break;
                        case MoldType.Content:
                            // Same rule as the Article case, producing a Content from
                            // PublicInformation when mapperModel is not already one.
                            var content = mapperModel as Content ?? AutoMapperHelper.AutoMapTo<PublicInformation, Content>(mapperModel as Models.PublicInformation);
                            contentPushLogic.ReplaceFullPath(content);
                            isSuccessStr = await contentPushLogic.SendToExternalSite(content, dataExchangeInterface, isSendNoticeRemind);
                            break;
                        default:
                            break;
                    }

                }
                else
                if (dbModel is Article && newMoldType == MoldType.Content)
                {
                    // An Article source headed for a Content node is mapped to Content unless it
                    // is already one.
                    var content = mapperModel as Content ?? AutoMapperHelper.AutoMapTo<Article, Content>(mapperModel as Article);
                    contentPushLogic.ReplaceFullPath(content);
                    isSuccessStr = await contentPushLogic.SendToExternalSite(content, dataExchangeInterface, isSendNoticeRemind);
                }
            }
            else
            {
                // Same mold type: the push logic for T rewrites the full paths and sends the model
                // unchanged in type.
                baseLogic.ReplaceFullPath(mapperModel as T);
                isSuccessStr = await baseLogic.SendToExternalSite(mapperModel as T, dataExchangeInterface, isSendNoticeRemind);
            }
            bool isSuccess = false;
            if (!string.IsNullOrEmpty(isSuccessStr))
            {
                // bool.TryParse accepts "True" or "true" in any casing; any other text leaves
                // isSuccess false.
                bool.TryParse(isSuccessStr, out isSuccess);
            }
            return isSuccess;
        }

        /// <summary>
        /// Maps the exact content type to its plain content logic, and returns null for any other
        /// type; callers use it for FormatIdentifier.
        /// </summary>
        internal BaseContentLogic<TModel> GetBaseContentLogic<TModel>() where TModel : class, IContent, new()
        {
            if (typeof(TModel) == typeof(Article))
            {
                return articleLogic as BaseContentLogic<TModel>;
            }
            else
            if (typeof(TModel) == typeof(Photo))
            {
                return photoLogic as BaseContentLogic<TModel>;
            }
            else
            if (typeof(TModel) == typeof(Content))
            {
                return contentLogic as BaseContentLogic<TModel>;
            }
            else
            if (typeof(TModel) == typeof(Video))
            {
                return videoLogic as BaseContentLogic<TModel>;
            }
            else
            if (typeof(TModel) == typeof(PublicInformation))
            {
                return publicInformationLogic as BaseContentLogic<TModel>;
            }
            else
            if (typeof(TModel) == typeof(Archive))
            {
                return archiveLogic as BaseContentLogic<TModel>;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the content type to its push logic by exact type, with the Article logic also
        /// chosen when TModel, or the runtime type of model, can be assigned from IArticle. It
        /// returns null for any other type, which callers do not check.
        /// </summary>
        internal BaseContentPushLogic<TModel> GetBaseContentPushLogic<TModel>(IContent model = null) where TModel : class, IContent, new()
        {
            if (typeof(TModel) == typeof(Article) || typeof(TModel).IsAssignableFrom(typeof(DradeZo.Infrastructure.StandardData.IArticle)) || (model != null && model.GetType().IsAssignableFrom(typeof(DradeZo.Infrastructure.StandardData.IArticle))))
            {
                return articlePushLogic as BaseContentPushLogic<TModel>;
            }
            
            if (typeof(TModel) == typeof(Photo))
            {
                return photoPushLogic as BaseContentPushLogic<TModel>;
            }
            else if (typeof(TModel) == typeof(Content))
            {
                return contentPushLogic as BaseContentPushLogic<TModel>;
            }
            else if (typeof(TModel) == typeof(Video))
            {
                return videoPushLogic as BaseContentPushLogic<TModel>;
            }
            else if (typeof(TModel) == typeof(PublicInformation))
            {
                return publicInformationPushLogic as BaseContentPushLogic<TModel>;
            }
            else if (typeof(TModel) == typeof(Archive))
            {
                return archivePushLogic as BaseContentPushLogic<TModel>;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Convenience overload that passes no model, so only TModel decides the result.
        /// </summary>
        BaseContentPushLogic<TContentModel> GetBaseContentPushLogic<TContentModel>() where TContentModel : class, IContent, new()
        {
            return GetBaseContentPushLogic<TContentModel>(null);
        }

        /// <summary>
        /// create后重新获取创建的模型，根据模型约定的方式生成URL
        /// </summary>
        /// <param name="model">创建的模型</param>
        /// <param name="dbModel">原模型</param>
        /// <param name="urlHelper">urlHelper</param>
        /// <param name="currentSiteId">当前站点</param>
        ///  <param name="administratorId">管理员ID</param>
        /// <param name="moldType">新模型类型</param>
        /// <param name="isSendNotify">是否推送通知</param>
        /// <param name="sendWithinWebsite">模型类型判断条件  0:站内  1：站外  2：未知</param>
        private void CreateModelForContentPush<T>(T model, IContent dbModel, IUrlHelper urlHelper, int currentSiteId, int administratorId, out MoldType moldType, bool isSendNotify = true, int sendWithinWebsite = SendWithinWebsite) where T : class, IContent, new()
        {
            // Preset so the caller's variable holds Article if anything below throws before a type
            // is chosen; every path that completes sets it again.
            moldType = MoldType.Article;

            // Push logic for T, used whenever the record is added without conversion.
            var baseLogic = GetBaseContentPushLogic<T>();

            // Node ids that are missing fall back to 0; the missing node then yields no mold and a
            // null mold type.
            var oldNode = contentNodeLogic.GetEntity(dbModel?.NodeId ?? 0);
            var oldMold = contentMoldLogic.GetEntity(oldNode?.MoldId ?? 0);
            var oldMoldType = oldMold?.MoldType;
            // The source mold type is stored on the model before it is added, so the created
            // record keeps it.
            model.SourceMoldType = oldMoldType;

            var newNode = contentNodeLogic.GetEntity(model?.NodeId ?? 0);
            var newMold = contentMoldLogic.GetEntity(newNode?.MoldId ?? 0);
            var newMoldType = newMold?.MoldType;
            var newMoldId = newMold?.MoldId;

            // When no mold is found for the target node, the mold type reported through the
            // interface stands in for it.
            if (model.TargetMoldType != null && newMoldType == null)
            {
                newMoldType = model.TargetMoldType;
            }

            // For models tied to a site interface, the local target mold type is copied into
            // TargetMoldType when none was set.
            if (model.SiteInterfaceId > 0 && model.TargetMoldType == null && newMoldType != null)
            {
                model.TargetMoldType = newMoldType;
            }

            // Cross-mold rules apply only to local pushes where the target node's mold id differs
            // from the source mold id. Different mold ids with the same mold type pass the
            // permission check and are then added as T without conversion.
            if (sendWithinWebsite == SendWithinWebsite && newMoldType != null && newMoldId != null && oldMold.MoldId != newMoldId) //跨模型修改
            {
                // 控制允许跨模型推送的源模型和允许的目标模型
                if (oldMold.AllowCrossMoldPush)
                {
                    // Allowed targets are the rows whose CurrentMoldId is the source mold; the
                    // target mold id must be among their MoldId values.
                    var allowCrossMolds = allowCrossMoldPushTargetContentMoldLogic.GetMany(x => x.CurrentMoldId == oldMold.MoldId)?.ToList();
                    if (allowCrossMolds != null && allowCrossMolds.Any())
                    {
                        var allowCrossMoldIds = allowCrossMolds.Select(x => x.MoldId)?.ToList();
                        if (allowCrossMoldIds.Contains(newMoldId.Value))
                        {
                            var articlePushLogic = this.articlePushLogic;
                            var contentPushLogic = this.contentPushLogic;
                            if (oldMoldType != newMoldType)
                            {
                                // PublicInformation can become Article or Content; other target
                                // types fall through to the exception below.
                                if (dbModel is Models.PublicInformation)
                                {
                                    var publicInformationModel = model as Models.PublicInformation;
                                    switch (newMoldType)
                                    {
                                        case MoldType.Article:
                                            // A new Article is mapped from the PublicInformation
                                            // copy and added. An identifier is formatted only when
                                            // the identifier setting is on, a rule is configured,
                                            // and NodeId and BelongSiteId are set. The identifier
                                            // is then written back with BatchUpdate because the
                                            // record was already added.
                                            var article = AutoMapperHelper.AutoMapTo<Models.PublicInformation, Article>(publicInformationModel);
                                            articlePushLogic.Add(article);
                                            if (DradeZo.Foundation.Web.DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(DradeZo.Foundation.Config.BaseConfig<DradeZo.Modules.ContentManage.Models.ContentManageConfig>.Instance.IdentifierRule) && article.NodeId != null && article.BelongSiteId != null)
                                            {
                                                articleLogic.FormatIdentifier(article, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(article.NodeId)), siteLogic.GetEntity(x => x.SiteId == Convert.ToInt32(article.BelongSiteId)));
                                                articlePushLogic.BatchUpdate(m => m.ContentId.Equals(article.ContentId), m => new Article { Identifier = article.Identifier });
                                            }
                                            moldType = MoldType.Article;
                                            // The new record's id is copied back onto the caller's
                                            // model so the push-state update and later copies
                                            // point at the converted row.
                                            publicInformationModel.ContentId = article.ContentId;
                                            // Finishing here and returning skips the
                                            // CompleteCrossMoldPush call at the end of the method,
                                            // so the notice is sent once, for the converted
                                            // record.
                                            CompleteCrossMoldPush(articlePushLogic, article, currentSiteId, administratorId, isSendNotify);
                                            return;
                                        case MoldType.Content:
                                            // Same steps as the Article case, producing and adding
                                            // a Content record.
                                            var content = AutoMapperHelper.AutoMapTo<Models.PublicInformation, Content>(publicInformationModel);
                                            contentPushLogic.Add(content);
                                            if (DradeZo.Foundation.Web.DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(DradeZo.Foundation.Config.BaseConfig<DradeZo.Modules.ContentManage.Models.ContentManageConfig>.Instance.IdentifierRule) && content.NodeId != null && content.BelongSiteId != null)
                                            {
                                                contentLogic.FormatIdentifier(content, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(content.NodeId)), siteLogic.GetEntity(x => x.SiteId == Convert.ToInt32(content.BelongSiteId)));
                                                contentPushLogic.BatchUpdate(m => m.ContentId.Equals(content.ContentId), m => new Content { Identifier = content.Identifier });
                                            }
                                            moldType = MoldType.Content;
                                            publicInformationModel.ContentId = content.ContentId;
                                            CompleteCrossMoldPush(contentPushLogic, content, currentSiteId, administratorId, isSendNotify);
                                            return;
                                        default:
                                            break;
                                    }
                                }
                                else
                                if (dbModel is Article && newMoldType == MoldType.Content)
                                {
                                    // Article to Content follows the same add, identifier, id
                                    // copy-back and early finish steps as the PublicInformation
                                    // conversions.
                                    var content = AutoMapperHelper.AutoMapTo<Article, Content>(model as Article);
                                    contentPushLogic.Add(content);
                                    if (DradeZo.Foundation.Web.DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(DradeZo.Foundation.Config.BaseConfig<DradeZo.Modules.ContentManage.Models.ContentManageConfig>.Instance.IdentifierRule) && content.NodeId != null && content.BelongSiteId != null)
                                    {
                                        contentLogic.FormatIdentifier(content, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(content.NodeId)), siteLogic.GetEntity(x => x.SiteId == Convert.ToInt32(content.BelongSiteId)));
                                        contentPushLogic.BatchUpdate(m => m.ContentId.Equals(content.ContentId), m => new Content { Identifier = content.Identifier });
                                    }
                                    moldType = MoldType.Content;
                                    (model as Article).ContentId = content.ContentId;
                                    CompleteCrossMoldPush(contentPushLogic, content, currentSiteId, administratorId, isSendNotify);
                                    return;
                                }
                                // Reached when mold types differ but no conversion exists; in
                                // SubmitContentForAutoPush this exception is caught, logged and
                                // retried.
                                throw new System.Exception("报推送的内容的目标节点为其他模型节点，但源模型不能转换为目标模型！ContentId:" + model.ContentId);
                            }
                            else
                            {
                                // Different mold ids with the same mold type: the model is added
                                // as its own type.
                                baseLogic.Add(model);

                                if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<DradeZo.Modules.ContentManage.Models.ContentManageConfig>.Instance.IdentifierRule) && model.NodeId != null && model.BelongSiteId != null)
                                {
                                    GetBaseContentLogic<T>().FormatIdentifier(model, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(model.NodeId)), siteLogic.GetEntity(x => x.SiteId == Convert.ToInt32(model.BelongSiteId)));
                                    baseLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new T { Identifier = model.Identifier });
                                }
                                // The mold type is parsed from T's class name, e.g. Photo gives
                                // MoldType.Photo, so every supported content class must share its
                                // name with a MoldType member.
                                moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
                            }
                        }
                        else
                        {
                            // Thrown when the target mold id is not in the allowed list.
                            throw new System.Exception("报推送的内容的目标节点为其他模型节点，但不在源模型允许跨模型报推送的目标模型中！ContentId:" + model.ContentId);
                        }
                    }
                    else
                    {
                        // Thrown when the source mold allows cross-mold pushes but lists no target
                        // molds.
                        throw new System.Exception("报推送的内容的目标节点为其他模型节点，但不在源模型允许跨模型报推送的目标模型中！ContentId:" + model.ContentId);
                    }
                }
                else
                {
                    // Thrown when the source mold does not allow cross-mold pushes at all.
                    throw new System.Exception("报推送的内容的目标节点为其他模型节点，但源模型不允许跨模型报推送！ContentId:" + model.ContentId);
                }
            }
            else
            {
                // Reached for external pushes, for the same mold id, or when either mold is
                // unknown, and adds the model as T.
                baseLogic.Add(model);

                if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<DradeZo.Modules.ContentManage.Models.ContentManageConfig>.Instance.IdentifierRule) && model.NodeId != null && model.BelongSiteId != null)
                {
                    GetBaseContentLogic<T>().FormatIdentifier(model, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(model.NodeId)), siteLogic.GetEntity(x => x.SiteId == Convert.ToInt32(model.BelongSiteId)));
                    baseLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new T { Identifier = model.Identifier });
                }
                moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
            }

            // Finishes the record added as T; the conversion branches return earlier after
            // finishing their own record.
            CompleteCrossMoldPush(baseLogic, model, currentSiteId, administratorId, isSendNotify);
        }

        /// <summary>
        /// Runs after every successful creation, converted or not: it refreshes the content's route
        /// URL, then sends the content-manage notice with a details link and a module link when
        /// isSendNotify is true.
        /// </summary>
        private void CompleteCrossMoldPush<TContent>(BaseContentPushLogic<TContent> pushLogic, TContent content, int currentSiteId, int administratorId, bool isSendNotify) where TContent : class, IContent, new()
        {
            //推送成功后刷新URL
            pushLogic.UpdateContentRouteUrl(content);
            // The admin path prefix comes from security configuration, so both links follow
            // whatever path the admin area is served under.
            var managePath = DradeZo.Foundation.Config.SecurityConfig.Instance.ManagePath;
            // Example: ManagePath "admin", TContent Article, ContentId 42 and NodeId 7 give
            // "/admin/ContentManage/Article/Details/42?superordinateid=7&PageSourceType=ContentManage".
            var urlStr = $"/{managePath}/ContentManage/{typeof(TContent).Name}/Details/{content.ContentId}?superordinateid={content.NodeId}&PageSourceType=ContentManage";
            // Example: ManagePath "admin" gives "/admin/ContentManage/ContentHome/Navigation" as
            // the module link.
            var moduleAdminUrl = $"/{managePath}/ContentManage/ContentHome/Navigation";
            // Local pushes pass the caller's isSendNoticeRemind here, while the local record for
            // an external target always passes false, so it never sends this notice.
            if (isSendNotify)
            {
                //- 默认要发送通知
                pushLogic.ContentManageNotify(content, true, urlStr, moduleAdminUrl, currentSiteId, administratorId);
            }
        }
    }

}

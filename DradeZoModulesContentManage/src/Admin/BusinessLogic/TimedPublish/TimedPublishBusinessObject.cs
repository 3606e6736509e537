/*
 * Publishes scheduled content of one content type T, together with its history type THistory, once
 * the scheduled time has passed. The constructor picks the matching content and history logic
 * objects by T's name. TimedPublishContents reads due content ids from the shared timed-publish
 * cache, reloads the rows that are still approved, and passes each to TimedPublishContent. That
 * method records a history version, clears the schedule, saves, refreshes caches and routes,
 * queues static pages and collection pushes, and adds a search index instruction.
 * TimedPublishCacheInit fills that cache from the database, so it or another cache writer must run
 * before publishing finds anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;

/// <summary>
/// One instance serves one content type, and T must be one of the six types SetAllLogic recognises;
/// otherwise Logic and HistoryLogic stay null.
/// </summary>
public class TimedPublishBusinessObject<T, THistory> where T : class, IContent, new() where THistory : BaseHistory, new()
{
    private readonly ArticleLogic articleLogic;
    private readonly ArticleHistoryLogic articleHistoryLogic;
    private readonly ContentHistoryLogic contentHistoryLogic;
    private readonly PhotoHistoryLogic photoHistoryLogic;
    private readonly VideoHistoryLogic videoHistoryLogic;
    private readonly PublicInformationHistoryLogic publicInformationHistoryLogic;
    private readonly ArchiveHistoryLogic archiveHistoryLogic;
    private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
    private readonly VideoLogic videoLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly ArchiveLogic archiveLogic;
    private readonly ContentLogic contentLogic;
    private readonly PhotoLogic photoLogic;
    private readonly IManagerProvider managerProvider;
    private readonly StaticHtmlContentHelper staticHtmlContentHelper;
    private readonly IIndexInstructionProvider indexInstructionProvider;
    private readonly ILogger<TimedPublishBusinessObject<T, THistory>> logger;
    private readonly TimedPublishCacheLogic timedPublishCacheLogic;
    private readonly BaseContentLogicHelper baseContentLogicHelper;
 
    /// <summary>
    /// Filled lazily by the Administrator property and then reused for the life of this object.
    /// </summary>
    private IAdministrator administrator;

    public TimedPublishBusinessObject(
        ArticleLogic articleLogic,
        ArticleHistoryLogic articleHistoryLogic,
        ContentHistoryLogic contentHistoryLogic,
        PhotoHistoryLogic photoHistoryLogic,
        VideoHistoryLogic videoHistoryLogic,
        PublicInformationHistoryLogic publicInformationHistoryLogic,
        ArchiveHistoryLogic archiveHistoryLogic,
        NodeCollectRelationLogic nodeCollectRelationLogic,
        VideoLogic videoLogic,
        PublicInformationLogic publicInformationLogic,
        ArchiveLogic archiveLogic,
        ContentLogic contentLogic,
        PhotoLogic photoLogic,
        IManagerProvider managerProvider,
        IIndexInstructionProviderFactory indexInstructionProviderFactory,
        StaticHtmlContentHelper staticHtmlContentHelper,
        ILogger<TimedPublishBusinessObject<T, THistory>> logger,
        TimedPublishCacheLogic timedPublishCacheLogic,
        BaseContentLogicHelper baseContentLogicHelper)
    {
        this.articleLogic = articleLogic;
        this.articleHistoryLogic = articleHistoryLogic;
        this.contentHistoryLogic = contentHistoryLogic;
        this.photoHistoryLogic = photoHistoryLogic;
        this.videoHistoryLogic = videoHistoryLogic;
        this.publicInformationHistoryLogic = publicInformationHistoryLogic;
        this.archiveHistoryLogic = archiveHistoryLogic;
        this.nodeCollectRelationLogic = nodeCollectRelationLogic;
        this.videoLogic = videoLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.archiveLogic = archiveLogic;
        this.contentLogic = contentLogic;
        this.photoLogic = photoLogic;
        this.managerProvider = managerProvider;
        this.staticHtmlContentHelper = staticHtmlContentHelper;
        // Search index instructions from TimedPublishContent go through the provider created for
        // the Database implementation type.
        indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
        this.logger = logger;
        this.timedPublishCacheLogic = timedPublishCacheLogic;
        this.baseContentLogicHelper=baseContentLogicHelper;

        // Must run after every logic field above is assigned, because it reads those fields to
        // choose Logic and HistoryLogic.
        SetAllLogic();
    }


    /// <summary>
    /// 当前系统管理员
    /// </summary>
    public IAdministrator Administrator
    {
        get
        {
            // Resolved on first use from the first id returned by GetSupperAdminIds, so at least
            // one id must come back or the index throws. This administrator's name and id are used
            // for history versions, static page batches and collection pushes.
            if (administrator is null)
            {
                IReadOnlyList<int> administratorIds = managerProvider.GetSupperAdminIds();
                administrator = managerProvider.GetAdministratorByAdminId(administratorIds[0]);
            }
            return administrator;
        }
    }

    /// <summary>
    /// 当前管理逻辑对象
    /// </summary>
    private BaseContentLogic<T> Logic { get; set; }

    /// <summary>
    /// 当前模型历史记录管理逻辑对象
    /// </summary>
    private BaseHistoryLogic<THistory, T, ContentManageDbContext> HistoryLogic { get; set; }

    /// <summary>
    /// lambda 表达式
    /// </summary>
    private Expression<Func<T, bool>> Expression { get; } = x => x.Status == Status.Approve && x.TimedPublishTime != null && x.TimedPublishTime <= DateTime.Now;

    /// <summary>
    /// 定时发布方法
    /// </summary>
    public void TimedPublishContents()
    {
        IList<int> contentIdList = null;
        // Cache entries are grouped by content type name, the same typeof(T).Name that
        // TimedPublishCacheLogic.AddCache stores for T.
        List<TimedCacheModel> tcList = timedPublishCacheLogic.GetCaches(typeof(T).Name);
        if (tcList != null)
        {
            // Only entries whose time has come are taken; an entry with a null time never compares
            // as due.
            contentIdList = tcList.Where(x => x.Time <= DateTime.Now).Select(x => x.ContentId).ToList();
        }
        // Returns early when there is no cache or no entry is due yet, so the database is not
        // queried.
        if (contentIdList == null || contentIdList.Count == 0)
        {
            return;
        }
        // The database row must still be approved. For example, with due ids 5 and 9 where 9 is no
        // longer approved, only 5 is published, and 9's cache entry is not removed here.
        IQueryable<T> contentModelIQueryable = Logic.GetAll().Where(x => x.Status == Status.Approve && contentIdList.Contains(x.ContentId));
        if (contentModelIQueryable.Any())
        {
            var itemsToForwardToLogic = nodeCollectRelationLogic;
            // Materialised once, so the same list drives the loop and the static page batch below.
            List<T> itemsToArchive = contentModelIQueryable.ToList();
            // The try wraps the whole loop, so the first exception stops the remaining models; it
            // is logged and not rethrown.
            try
            {
                foreach (T model in itemsToArchive)
                {
                    TimedPublishContent(model, itemsToForwardToLogic);
                }
            }
            catch (Exception ex)
            {
                logger.AddFileLog(ex);
            }
            // Runs for every loaded id, including any the loop did not reach, under the
            // administrator's name with a description template containing {MoldName}.
            staticHtmlContentHelper.BatchAdd<T>(1, Administrator.AdministratorName, itemsToArchive.Select(x => x.ContentId).ToList(), "定时发布{MoldName}");

        }
    }

    public void TimedPublishCacheInit()
    {
        // Loads every row that has a scheduled time, whatever its status; the approval check only
        // happens at publish time. Any runs one query, and the foreach then enumerates the query
        // again.
        IQueryable<T> contentModelIQueryable = Logic.GetAll().Where(x => x.TimedPublishTime != null);
        if (contentModelIQueryable.Any())
        {
            TimedPublishCacheLogic itemsToArchive = timedPublishCacheLogic;
            foreach (T model in contentModelIQueryable)
            {
                // Each entry is tagged with T's name, which is what TimedPublishContents reads
                // back.
                itemsToArchive.AddCache(model);
            }
        }
    }

    /// <summary>
    /// 定时发布方法
    /// </summary>
    /// <param name="model"></param>
    /// <param name="nodeCollectRelationLogic"></param>
    private void TimedPublishContent(T model, NodeCollectRelationLogic nodeCollectRelationLogic)
    {
        //修改模型状态
        model.Status = Status.Approve;
        // The history version is created while TimedPublishTime holds the actual publish moment.
        // The time is cleared straight afterwards so the saved row no longer counts as scheduled.
        model.TimedPublishTime = DateTime.Now;
        //创建历史版本
        CreateHistoryArticle(model);
        //将定时发布时间设为null
        model.TimedPublishTime = null;
        //修改缓存
        timedPublishCacheLogic.DeleteCache(model);
        //更新
        Logic.Update(model);
        Logic.UpdateContentRouteUrl(model);
        Logic.TimedContentManageNotify(model);
        //删除内容缓存
        baseContentLogicHelper.DeleteContentCache<T>(model);
        //创建静态化
        staticHtmlContentHelper.Add(model, "创建{MoldName}");
        //载入已开启更新还需采集内容时自动采集的采集节点
        nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, null, Administrator.AdministratorId, Administrator.AdministratorName);
        // Queues an update for this content id under the index provider name that Logic reports.
        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
    }

    /// <summary>
    /// 获取已到定时发布时间的已审核内容
    /// </summary>
    private IQueryable<T> GetContents()
    {
        return Logic.GetAll().Where(Expression);
    }



    /// <summary>
    /// 创建历史版本
    /// </summary>
    /// <param name="model"></param>
    private void CreateHistoryArticle(T model)
    {
        string adminName = Administrator.AdministratorName;
        // Uses the history logic SetAllLogic chose for T and records the administrator's name with
        // the version.
        HistoryLogic.CreateByAsync(model, adminName);
    }

    /// <summary>
    /// 设置所有逻辑类
    /// </summary>
    private void SetAllLogic()
    {
        // Types are matched by simple name, not by identity. Each match casts with as, which
        // leaves the property null when the injected object is not of the required generic type; a
        // T that matches no branch leaves both properties null.
        string theType = typeof(T).Name;

        if (theType == typeof(Article).Name)
        {
            Logic = articleLogic as BaseContentLogic<T>;
            HistoryLogic = articleHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }

        if (theType == typeof(Photo).Name)
        {
            Logic = photoLogic as BaseContentLogic<T>;
            HistoryLogic = photoHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }

        if (theType == typeof(Video).Name)
        {
            Logic = videoLogic as BaseContentLogic<T>;
            HistoryLogic = videoHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }

        if (theType == typeof(Content).Name)
        {
            Logic = contentLogic as BaseContentLogic<T>;
            HistoryLogic = contentHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }

        if (theType == typeof(PublicInformation).Name)
        {
            Logic = publicInformationLogic as BaseContentLogic<T>;
            HistoryLogic = publicInformationHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }

        if (theType == typeof(Archive).Name)
        {
            Logic = archiveLogic as BaseContentLogic<T>;
            HistoryLogic = archiveHistoryLogic as BaseHistoryLogic<THistory, T, ContentManageDbContext>;
        }
    }


}

/*
 * Reverts scheduled content of one content type from approved back to awaiting approval once its
 * scheduled time has passed. The constructor resolves the content logic and history logic for T by
 * type name, and the administrator used for history and static page removal is resolved on first
 * use. TimedApproveWaitCacheInit seeds the shared schedule cache from every record that has a
 * TimedApproveWaitTime. TimedApproveWaitContents then reads the due entries for T from that cache
 * on each call, processes each record and batch-deletes their static pages. Processing a record
 * removes its cache entry, so a later call does not pick it up again.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait
{
    /// <summary>
    /// 待审核发布逻辑
    /// </summary>
    public class TimedApproveWaitBusinessObject<T, THistory> where T : class, IContent, new()
        where THistory : Foundation.History.BaseHistory, new()
    {
        #region 字段

        /// <summary>
        /// 文章管理类
        /// </summary>
        private readonly ArticleLogic articleLogic;
        /// <summary>
        /// 文章历史管理类
        /// </summary>
        private readonly ArticleHistoryLogic articleHistoryLogic;
        /// <summary>
        /// 内容历史管理类
        /// </summary>
        private readonly ContentHistoryLogic contentHistoryLogic;
        /// <summary>
        /// 图片历史管理类
        /// </summary>
        private readonly PhotoHistoryLogic photoHistoryLogic;
        /// <summary>
        /// 视频历史管理类
        /// </summary>
        private readonly VideoHistoryLogic videoHistoryLogic;
        /// <summary>
        /// 通用信息历史管理类
        /// </summary>
        private readonly PublicInformationHistoryLogic publicInformationHistoryLogic;
        /// <summary>
        /// 归档资源历史管理类
        /// </summary>
        private readonly ArchiveHistoryLogic archiveHistoryLogic;
        /// <summary>
		/// 节点采集关系管理
		/// </summary>
		private readonly NodeCollectRelationLogic nodeCollectRelationLogic;

        /// <summary>
        /// 视频管理类
        /// </summary>
        private readonly VideoLogic videoLogic;
        /// <summary>
        /// 通用 信息管理类
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;
        /// <summary>
        /// 归档资源管理类
        /// </summary>
        private readonly ArchiveLogic archiveLogic;
        /// <summary>
        /// 内容管理类
        /// </summary>
        private readonly ContentLogic contentLogic;
        /// <summary>
        /// 图片管理类
        /// </summary>
        private readonly PhotoLogic photoLogic;
        private readonly IManagerProvider managerProvider;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ILogger<TimedApproveWaitBusinessObject<T, THistory>> logger;
        private readonly TimedApproveWaitCacheLogic timedApproveWaitCacheLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private IAdministrator administrator;
        #endregion

        #region 构造函数

        public TimedApproveWaitBusinessObject(ArticleLogic articleLogic, ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic, PhotoHistoryLogic photoHistoryLogic, VideoHistoryLogic videoHistoryLogic, PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic, NodeCollectRelationLogic nodeCollectRelationLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentLogic contentLogic, PhotoLogic photoLogic, IManagerProvider managerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, StaticHtmlContentHelper staticHtmlContentHelper, ILogger<TimedApproveWaitBusinessObject<T, THistory>> logger, TimedApproveWaitCacheLogic timedApproveWaitCacheLogic, BaseContentLogicHelper baseContentLogicHelper)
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
            // The index provider is created once here with the Database implementation, and every
            // full-text delete instruction from TimedApproveWaitContent goes through it.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.logger = logger;
            this.timedApproveWaitCacheLogic = timedApproveWaitCacheLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            // SetAllLogic must run after all logic fields are assigned, because it reads them to
            // fill Logic and HistoryLogic.
            SetAllLogic();
        }
        #endregion 构造函数

        #region 属性
        private IAdministrator Administrator
        {
            get
            {
                if (administrator == null)
                {
                    // Takes the first id returned by GetSupperAdminIds, so at least one must
                    // exist. The result is kept in the field and reused for the life of this
                    // object.
                    administrator = managerProvider.GetAdministratorByAdminId(managerProvider.GetSupperAdminIds()[0]);
                }
                return administrator;
            }
        }

        /// <summary>
        /// 逻辑类型
        /// </summary>
        private BaseContentLogic<T> Logic { get; set; }

        /// <summary>
        /// 历史的类型
        /// </summary>
        private BaseHistoryLogic<THistory, T, Data.ContentManageDbContext> HistoryLogic { get; set; }

        #endregion

        /// <summary>
        /// 初始化发布队列
        /// </summary>
        public void TimedApproveWaitCacheInit()
        {
            //设置了定时时间的内容
            var contents = Logic.GetAll().Where(a => a.TimedApproveWaitTime != null);
            if (contents.Any())
            {
                var cacheAdd = timedApproveWaitCacheLogic;
                foreach (var contentModel in contents)
                {
                    // AddCache upserts by content id and T's type name, so running this init again
                    // updates the stored times instead of adding duplicate entries.
                    cacheAdd.AddCache(contentModel);
                }
            }
        }

        /// <summary>
        /// 定时取消发布
        /// </summary>
        public void TimedApproveWaitContents()
        {
            IList<int> contentIdList = null;
            //读取缓存
            var dbList = timedApproveWaitCacheLogic.GetCaches(typeof(T).Name);
            if (dbList != null)
            {
                // Entries with a null Time compare false and are never due. For example, an entry
                // timed 10:00 is selected when this runs at 10:05 but not at 09:55. The comparison
                // uses local DateTime.Now.
                contentIdList = dbList.Where(x => x.Time <= System.DateTime.Now).Select(x => x.ContentId).ToList();
            }

            if (contentIdList == null || contentIdList.Count == 0)
            {
                return;
            }

            // Ids whose record is not returned by GetAll are skipped here, and their cache entries
            // are left in place.
            var contentModelList = Logic.GetAll().Where(x => contentIdList.Contains(x.ContentId));
            if (contentModelList.Any())
            {
                // The list is materialised once so that the loop and the batch delete below work
                // on the same set of records.
                var modelList = contentModelList.ToList();
                // The try wraps the whole loop, so one exception stops processing of the remaining
                // records. The exception is logged, and the batch delete below still runs.
                try
                {
                    foreach (var contentModel in modelList)
                    {
                        TimedApproveWaitContent(contentModel);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.AddFileLog(ex);
                }
                // Runs for every loaded id, including records the loop did not reach and records
                // that were not approved.
                staticHtmlContentHelper.BatchDelete<T>(1, Administrator.AdministratorName, modelList.Select(x => x.ContentId).ToList(), "定时取消发布{MoldName}", true);
            }
        }


        private void TimedApproveWaitContent(T model)
        {
            // Records that are no longer approved keep their status. Only the schedule is cleared,
            // in the model, in the cache and in storage.
            if (model.Status != Status.Approve)//非已审核状态时仅取消定时
            {
                model.TimedApproveWaitTime = null;
                timedApproveWaitCacheLogic.DeleteCache(model);
                Logic.Update(model);
                return;
            }

            //还原状态
            model.Status = Status.ApproveWait;
            //取消定时发布
            model.TimedApproveWaitTime = null;
            // Removing the cache entry is what keeps the next TimedApproveWaitContents call from
            // processing this record again.
            timedApproveWaitCacheLogic.DeleteCache(model);
            //更新节点ID
            model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
            //更新自动稿件类型标识
            model.AutoSync = Logic.SetAutoSync(model);
            // Virtual node ids and the auto-sync flag are set above, before the history record and
            // the update, so both carry the refreshed values.
            CreateHistory(model);

            Logic.Update(model);

            //删除全文索引
            indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), model.ContentId);

            // After the update, the content cache, the route URL and the static page are cleared,
            // so the reverted record stops being served from them.
            baseContentLogicHelper.DeleteContentCache(model);

            Logic.UpdateContentRouteUrl(model);
            staticHtmlContentHelper.Delete(model, "取消发布{MoldName}", true);
        }

        #region 获取记录对应的用户和模块名称

        /// <summary>
        /// 创建历史记录
        /// </summary>
        private void CreateHistory(T model)
        {
            // The lazily resolved administrator's name is recorded as the author of the history
            // entry.
            var admin = Administrator.AdministratorName;
            HistoryLogic.CreateByAsync(model, admin);
        }
        #endregion


        /// <summary>
        /// 设置逻辑类
        /// </summary>
        private void SetAllLogic()
        {

            // Matches on the simple type name only. The as casts give null when a logic's generic
            // arguments differ from T and THistory. If the name matches none of the six branches,
            // Logic and HistoryLogic stay null.
            string type = typeof(T).Name;
            if (type == typeof(Article).Name)
            {
                Logic = articleLogic as BaseContentLogic<T>;
                HistoryLogic = articleHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
            else if (type == typeof(Photo).Name)
            {
                Logic = photoLogic as BaseContentLogic<T>;
                HistoryLogic = photoHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
            else if (type == typeof(Video).Name)
            {
                Logic = videoLogic as BaseContentLogic<T>;
                HistoryLogic = videoHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
            else if (type == typeof(Content).Name)
            {
                Logic = contentLogic as BaseContentLogic<T>;
                HistoryLogic = contentHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
            else if (type == typeof(PublicInformation).Name)
            {
                Logic = publicInformationLogic as BaseContentLogic<T>;
                HistoryLogic = publicInformationHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
            else if (type == typeof(Archive).Name)
            {
                Logic = archiveLogic as BaseContentLogic<T>;
                HistoryLogic = archiveHistoryLogic as BaseHistoryLogic<THistory, T, Data.ContentManageDbContext>;
            }
        }
    }
}

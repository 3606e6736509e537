/*
 * Builds the copy of a content item that is pushed to another site or data-exchange interface, and
 * handles the bookkeeping around a push or submission. GetExternalModelForSend maps the item,
 * stamps it with its source, and can turn it into an Article or Content when the target node's
 * mold type differs. IsExistsPushOrSubmitContent detects earlier pushes, and also checks the
 * Content and Article stores to cover those conversions. The remaining methods set the
 * pushed/submitted flags on the sender, pick the name recorded as inputter, and update
 * pending-audit flags along a node's level directory. They share the injected logic objects held
 * by the rest of this partial class.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Principal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Data;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容推送公共逻辑
    /// </summary>
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// 获取外部内容对象
        /// </summary>
        /// <param name="mapper">AutoMap映射接口</param>
        /// <param name="mapperModel">映射对象</param>
        /// <param name="dbModel">入库对象中数据取出来的</param>
        /// <param name="model">外部发过来的对象</param>
        /// <param name="targetInfo">推送接受站点</param>
        /// <param name="dataExchangeInterface">数据交换对象</param>
        /// <param name="sourceNodeDirectory">栏目来源</param>
        /// <param name="currentSiteId">当前站点Id</param>
        /// <param name="pushSiteNodeViewModelList">栏目对应模型列表</param>
        /// <returns></returns>
        public IContent GetExternalModelForSend(IMapper mapper, T mapperModel, T dbModel, T model,
            PushTargetInfoModel.PushTargetInfoItemModel targetInfo, DataExchangeInterface dataExchangeInterface,
            string sourceNodeDirectory, int currentSiteId, List<PushSiteNodeViewModel> pushSiteNodeViewModelList = null)
        {
            //同一个模型推送，直接调映射，本地使用了void Mpper，远程调用获取的实体对象
            T externalArticleModel = mapper.Map<T, T>(mapperModel);

            // handledModel is the same reference as the freshly mapped copy, so the adjustments
            // below never touch mapperModel; the result of HandlePushExternalModel replaces
            // externalArticleModel.
            T handledModel = externalArticleModel;
            int targetNodeId = targetInfo.NodeId;
            int targetSiteId = targetInfo.SiteId;
            int sourceContentId = mapperModel.ContentId;
            // The owning site passed on is dbModel.BelongSiteId, falling back to currentSiteId
            // when that is null.
            int targetInterfaceId = dataExchangeInterface.TargetDataExchangeInterfaceId;
            //关键代码
            externalArticleModel = HandlePushExternalModel(handledModel,
                targetNodeId,
                targetSiteId,
                sourceContentId,
                targetInterfaceId,
                dbModel.BelongSiteId ?? currentSiteId);

            // These back-references come from model, the incoming object, not from mapperModel.
            externalArticleModel.ExternalSourceNodeId = model.NodeId;
            externalArticleModel.ExternalSourceContentId = model.ContentId;
            // The interface name is prefixed with " >> ", so a directory "News" on interface "Hub"
            // becomes "Hub >> News".
            sourceNodeDirectory = dataExchangeInterface.DataExchangeInterfaceName + " >> " + sourceNodeDirectory;
            externalArticleModel.SourceNodeDirectory = sourceNodeDirectory;

            // 设置栏目、组件类型
            var moldType =
                        ContentMoldLogic.GetEntity(
    contentNodeLogic.GetEntity(dbModel?.NodeId ?? default)?.MoldId ?? default)?.MoldType;
            // moldType is null when dbModel has no node, the node is missing or its mold is
            // missing; a missing NodeId is looked up as 0.
            externalArticleModel.SourceMoldType = moldType;

            //目标的组件类型 
            var targetMoldType = pushSiteNodeViewModelList
        ?.FirstOrDefault(x => x.NodeId == externalArticleModel.NodeId.ToString() && x.SiteGroupId == dataExchangeInterface.DataExchangeInterfaceId.ToString() )?.MoldType;

            // The target mold comes from the list entry whose NodeId and SiteGroupId strings match
            // the copy's node and the interface id, and is null for a null list or no match. A
            // value already on model takes precedence; the list only fills the gap.
            if (model.TargetMoldType == null && targetMoldType != null)
            {
                externalArticleModel.TargetMoldType = targetMoldType;
            }

            //如果远程模型有，本地目标站没有模型，则进行转换
            if (model.TargetMoldType != null && targetMoldType == null)
            {
                // When only the incoming object names a target mold, the value on the mapped copy
                // is reused so the conversion check below still runs.
                targetMoldType = externalArticleModel.TargetMoldType;
            }

            // A null source mold with a known target also counts as different. The return type is
            // IContent because the branches below hand back another concrete type than T.
            if (targetMoldType != null && moldType != targetMoldType)
            {
                if (dbModel is PublicInformation)
                {
                    var publicInformation = externalArticleModel as PublicInformation;
                    // Target values other than Article or Content fall through and return the
                    // unconverted copy.
                    switch (targetMoldType)
                    {
                        case MoldType.Article: return publicInformation.AutoMapTo<PublicInformation, Article>();

                        case MoldType.Content: return publicInformation.AutoMapTo<PublicInformation, Content>();
                    }
                }
                else if (dbModel is Article && targetMoldType == MoldType.Content)
                {
                    // An Article converts only to Content; any other target returns the copy
                    // unchanged.
                    var publicInformation = externalArticleModel as Article;
                    return publicInformation.AutoMapTo<Article, Content>();
                }
            }
            return externalArticleModel;
        }

        /// <summary>
        /// 修改推送和送审状态
        /// </summary>
        /// <param name="dbModel">发送端数据库中的model</param>
        /// <param name="sourceType">发送状态来源类型</param>
        public void UpdateIsPushOrSubmit(T dbModel, SourceType? sourceType)
        {
            //数据库出来的最新的数据
            var dbNewModel = GetEntity(dbModel.ContentId);

            // The entity is reloaded by ContentId, so the flag is set on current data rather than
            // on the caller's possibly stale object. A null sourceType, a missing row or any other
            // SourceType value changes nothing.
            if (sourceType != null && dbNewModel != null)
            {
                switch (sourceType)
                {
                    case SourceType.Push:
                        // The write and cache clear happen only when the flag is not yet true, so
                        // repeated pushes cause no extra update.
                        if (dbNewModel.IsPushed != true)
                        {
                            dbNewModel.IsPushed = true;
                            Modify(dbNewModel);
                            // The cache is cleared after Modify so later reads pick up the new
                            // flag.
                            ClearContentCache(dbNewModel);
                        }
                        break;
                    case SourceType.Submit:
                        if (dbNewModel.IsSubmited != true)
                        {
                            dbNewModel.IsSubmited = true;
                            Modify(dbNewModel);
                            ClearContentCache(dbNewModel);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 是否存在送审或者推送过的内容
        /// </summary>
        /// <param name="sourceId">来源Id</param>
        /// <param name="sourceSiteId">来源站点Id</param>
        /// <param name="targetSiteId">目标站点Id</param>
        /// <param name="dataExchangeInterfaceId">目标数据交换接口Id(可选)</param>
        /// <returns>是否存在送审或者推送过的内容</returns>
        public bool IsExistsPushOrSubmitContent(int sourceId, int sourceSiteId, int targetSiteId, int dataExchangeInterfaceId)
        {
            // A new scope resolves a repository separate from the one this logic holds; the using
            // declaration disposes it when the method returns.
            using var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;
            var locking = serviceProvider.GetService<GenericRepository<T, ContentManageDbContext>>();

            //不存在交换接口
            if (dataExchangeInterfaceId == default)
            {
                // Interface id 0 means a push inside this system, matched by source id, source
                // site and owning target site.
                var result = locking.Any(x => x.SourceId == sourceId && x.SourceSiteId == sourceSiteId && x.BelongSiteId == targetSiteId);

                // A pushed PublicInformation may have been stored as Content or Article, and an
                // Article as Content, so those stores are checked too.
                if (typeof(T) == typeof(Article) || typeof(T) == typeof(PublicInformation))
                {
                    result = result || contentLogic.Exists(x => x.SourceId == sourceId && x.SourceSiteId == sourceSiteId && x.BelongSiteId == targetSiteId);
                }
                if (typeof(T) == typeof(PublicInformation))
                {
                    result = result || ArticleLogic.Exists(x => x.SourceId == sourceId && x.SourceSiteId == sourceSiteId && x.BelongSiteId == targetSiteId);
                }
                return result;
            }

            // For an exchange interface, only records with no local node or site ids count,
            // matched on external source site, interface and interface target site; only T's own
            // store is checked here.
            return locking.Any(x => x.SourceId == sourceId && x.NodeId == null && x.ExternalSiteId == null
             && x.BelongSiteId == null && x.SourceSiteId == null
                && x.ExternalSourceSiteId == sourceSiteId
                && x.SiteInterfaceId == dataExchangeInterfaceId
                && x.SiteInterfaceTargetSiteId == targetSiteId);
        }

        /// <summary>
        /// 比较同一站点两篇文章(送审,推送时使用)
        /// </summary>
        /// <param name="newModel">新的投稿文章包括文章ZT，Title等值，其它为默认值</param>
        /// <param name="sourceModel">数据库中查出的实例对象</param>
        /// <returns>是否相同</returns>
        public virtual bool IsSameContent(T newModel, T sourceModel)
        {
            //虚栏目跟投稿模块投过来的默认为null
            newModel.Subheading = newModel.Subheading ?? string.Empty;
            // Null and empty strings are made equal on both objects before comparing. The objects
            // are changed in place, so callers see empty strings afterwards.
            newModel.TitleIntact = newModel.TitleIntact ?? string.Empty;
            newModel.Intro = newModel.Intro ?? string.Empty;
            newModel.LinkUrl = newModel.LinkUrl ?? string.Empty;

            //虚栏目本地新建的
            sourceModel.Subheading = sourceModel.Subheading ?? string.Empty;
            sourceModel.TitleIntact = sourceModel.TitleIntact ?? string.Empty;
            sourceModel.Intro = sourceModel.Intro ?? string.Empty;
            sourceModel.LinkUrl = sourceModel.LinkUrl ?? string.Empty;

            // Only Title, Subheading, TitleIntact and LinkUrl are compared, ordinally and
            // case-sensitively; Intro is normalized but not compared, and a null Title differs
            // from an empty one.
            return string.Equals(newModel.Title, sourceModel.Title) &&
                         string.Equals(newModel.Subheading, sourceModel.Subheading) &&
                         string.Equals(newModel.TitleIntact, sourceModel.TitleIntact) &&
                         string.Equals(newModel.LinkUrl, sourceModel.LinkUrl);
        }

        /// <summary>
        /// 根据站获取推送人
        /// </summary>
        /// <param name="siteId">站点Id</param>
        /// <param name="model">发送端数据库中的model</param>
        /// <returns></returns>
        public string GetPushInputter(int siteId, T model)
        {
            // The name is chosen in order: the site's administrator, then the site's first super
            // administrator, then the item's own Inputter.
            var pushInputter = string.Empty;

            //管理员的处理
            var administratorlogic = administratorLogic;
            var site = siteLogic.GetEntity(x => x.SiteId == siteId);
            // An AdministratorId of 0 or less means the site has no assigned administrator.
            if (site.AdministratorId > 0)
            {
                pushInputter = administratorlogic.GetEntity(site.AdministratorId)?.AdministratorName;
            }

            // 超级管理员处理
            if (string.IsNullOrEmpty(pushInputter))
            {
                // This step is reached only when the site administrator is unset, missing or has
                // an empty name.
                var supperAdminIds = siteProvider.GetSiteSupperAdminIds(siteId);
                if (supperAdminIds != null && supperAdminIds.Count() > 0)
                {
                    var fstId = supperAdminIds.FirstOrDefault();
                    pushInputter = administratorLogic.GetEntity(fstId)?.AdministratorName;
                }
            }

            // With neither administrator name found, the sender's Inputter is kept, which may
            // itself be null.
            if (string.IsNullOrEmpty(pushInputter))
            {
                pushInputter = model.Inputter;
            }

            return pushInputter;
        }

        /// <summary>
        /// 获取自动推送的录入人
        /// </summary>
        /// <returns>录入人</returns>
        public string GetAtuoPushInputter()
        {
            var supperAdminName = string.Empty;
            var administratorLogic = this.administratorLogic;
            // The first global super administrator is used; with none, an empty string is
            // returned.
            var adminIds = administratorLogic.GetSupperAdminIds();
            if (adminIds != null && adminIds.Count() > 0)
            {
                supperAdminName = administratorLogic.GetEntity(adminIds[0]).AdministratorName;
            }

            return supperAdminName;
        }

        /// <summary>
        /// 获取分割出的时分秒
        /// </summary>
        /// <param name="dataTime">时间类型</param>
        /// <param name="format">格式</param>
        /// <returns>格式化输出的前10个字符</returns>
        public string GetSubTime(DateTime dataTime, string format = null)
        {
            // Without a format the invariant culture is used, whose default output starts with the
            // month/day/year date, so the 10 characters are that date part. A format producing
            // fewer than 10 characters makes Substring throw ArgumentOutOfRangeException.
            if (format.IsEmpty()) { return dataTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Substring(0, 10); }
            return dataTime.ToString(format).Substring(0, 10);
        }

        /// <summary>
        /// ids 栏目中是否有 contentId 之外、状态为 0 的内容；ids 为空时为 false
        /// </summary>
        private bool GetisExists(List<int> ids, int contentId)
        {
            // ids.Contains becomes a membership test on NodeId, and excluding contentId keeps the
            // item being saved out of the check.
            return Exists(x => ids.Contains(x.NodeId.Value) && x.Status == 0 && x.ContentId != contentId);
        }

        /// <summary>
        /// 获取推送、投稿或采用的源内容；没有源时为 null
        /// </summary>
        public T GetSourceModel(T model)
        {
            // A SourceId of 0 or less returns null without querying.
            return model.SourceId > 0 ? GetEntity(model.SourceId) : null;
        }

        /// <summary>
        /// 站点推送时修改栏目是否有待审核内容
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="node">node</param>
        /// <param name="oldModel">oldModel内</param>
        public void SetNodeExistsPendingAudit(T model, Node node, T oldModel = null)
        {
            // The ids of the node's level directory are processed from highest to lowest.
            var nodeIds = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m=>m).ToList();

            //不存在
            if (oldModel == null)
            {
                // 如果推送进来的文章为待审
                if (model.Status == Status.PendingAudit)
                {
                    // Nodes without children are skipped. For the rest, the flag is set to true
                    // only when no other status-0 item already exists in their children. A new
                    // item that is not pending audit changes no flags.
                    foreach (var nodeId in nodeIds)
                    {
                        var childNodeIds = contentNodeLogic.GetChildNodeList(nodeId);
                        if (childNodeIds.Any())
                        {
                            var childIds = childNodeIds.Select(x => x.NodeId).ToList();
                            var isExists = GetisExists(childIds, model.ContentId);
                            if (!isExists)
                            {
                                // 更新栏目上级  
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(nodeId, model.BelongSiteId.Value);
                            }
                        }
                    }
                }
            }
            else
            {
                // An existing item that is pending audit follows the same rule as a new one.
                if (model.Status == Status.PendingAudit)
                {
                    foreach (var nodeId in nodeIds)
                    {
                        var childNodeIds = contentNodeLogic.GetChildNodeList(nodeId);
                        if (childNodeIds.Any())
                        {
                            var childIds = childNodeIds.Select(x => x.NodeId).ToList();
                            var isExists = GetisExists(childIds, model.ContentId);
                            if (!isExists)
                            {
                                // 更新栏目上级  
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(nodeId, model.BelongSiteId.Value);
                            }
                        }
                    }
                }
                else if (model.Status != Status.PendingAudit)
                {
                    // Otherwise the flag on each node is cleared when no other status-0 item
                    // remains in its children; this call takes no site id.
                    foreach (var nodeId in nodeIds)
                    {
                        var childNodeIds = contentNodeLogic.GetChildNodeList(nodeId);
                        if (childNodeIds.Any())
                        {
                            var childIds = childNodeIds.Select(x => x.NodeId).ToList();
                            var isExists = GetisExists(childIds, model.ContentId);
                            if (!isExists)
                            {
                                // 更新栏目上级  
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(nodeId);
                            }
                        }
                    }
                }
            }
        }
    }
}

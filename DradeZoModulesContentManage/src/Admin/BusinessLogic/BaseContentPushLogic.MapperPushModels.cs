/*
 * Fills a content entity as a push copy of an existing item. There are two variants that share
 * most steps but record the target in different places. The on-site variant clears the copy's own
 * node, site and department ids and writes the target into the SiteInterfaceTarget* fields. The
 * out-site variant places the copy directly in the target node and site, clears those fields, and
 * records the origin in the External* fields. Each takes the entity to fill, the stored item being
 * pushed (dbModel) and request values (paramModel); isRePush switches many fields to values
 * already stored on dbModel, and a non-null isAutoPush overrides the status. GetExternalModel can
 * then turn a filled entity into another content class when its target mold type differs from the
 * source node's.
 */
using System;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// Mutates model in place and returns the same instance. Subheading, full title and intro
        /// fall back to dbModel only when the request value is null, so an empty string from the
        /// request still wins. SourceId keeps dbModel's SourceId on a re-push and uses dbModel's
        /// ContentId on a first push. Counters, flags, schedules, archive data and UserId are reset
        /// and AutoSync is switched on, so the copy starts as a fresh item whatever model held
        /// before.
        /// </summary>
        public virtual T GetOnSiteMapperPushModel(T model, T dbModel, T paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool? isAutoPush = null)
        {

            #region 标题处理

            //特殊字符过滤等（不过滤标题带有的文本样式）
            model.Title = FilterTitleSpecialCharacters(paramModel.Title);

            #endregion

            #region 副标题，完整标题，内容简介处理

            //副标题处理
            model.Subheading = paramModel.Subheading ?? dbModel.Subheading;

            //完整标题处理
            model.TitleIntact = paramModel.TitleIntact ?? dbModel.TitleIntact;

            //简介处理
            model.Intro = paramModel.Intro ?? dbModel.Intro;

            #endregion

            #region 内容Id、序号源数据处理

            //源内容Id处理
            model.SourceId = (isRePush ? dbModel.SourceId : dbModel.ContentId);

            #endregion

            #region 栏目Id、部门Id处理

            //目标栏目Id处理
            model.NodeId = null;

            //目标部门Id处理
            model.DepartmentId = null;

            //部门字符串处理
            model.Department = string.Empty;

            #endregion

            #region 所属站点、发布站点Id处理

            //所属站点Id处理
            model.BelongSiteId = null;

            //发布站点Id处理
            model.SourceSiteId = null;

            #endregion

            #region 实际信息内容Id处理

            //实际信息内容Id处理
            model.ActualContentId = null;

            #endregion

            #region 文章标题颜色、标题样式的处理

            //重置文章标题颜色、标题样式
            model.TitleColor = null;
            model.TitleFontStyle = FontStyle.Normal;

            #endregion

            #region URL重定向处理

            //重定向处理（入参不为空，且和被推送内容的值不同，则以入参为准）
            if (!string.IsNullOrEmpty(dbModel.LinkUrl) && !string.IsNullOrEmpty(paramModel.LinkUrl) && dbModel.LinkUrl != paramModel.LinkUrl)
            {
                // The request URL wins only when both URLs are non-empty and differ; otherwise a
                // non-empty stored URL is kept. Example: stored empty and request "/a" give an
                // empty LinkUrl, because the first branch needs a stored URL too.
                model.LinkUrl = paramModel.LinkUrl;
            }
            else if (!string.IsNullOrEmpty(dbModel.LinkUrl))
            {
                model.LinkUrl = dbModel.LinkUrl;
            }
            else
            {
                model.LinkUrl = string.Empty;
            }

            #endregion

            #region 内容标识、关键词Id处理

            //内容标识处理
            model.Identifier = string.Empty;

            //关键词处理
            model.Keyword = null;

            #endregion

            #region 发布形式、信息采集来源、保密等级、点击数处理

            //发布形式处理
            model.PublicationForm = string.Empty;

            //信息采集来源处理
            model.SecretMatters = string.Empty;

            //点击数处理
            model.Hits = 0;

            #endregion

            #region 置顶日期处理

            //置顶日期处理
            model.TopPriorityDate = (isRePush ? dbModel.TopPriorityDate : paramModel.TopPriorityDate);

            #endregion

            #region 状态处理

            //状态处理
            if (isRePush)
            {
                // A re-push goes back to pending audit whatever the request status was; the
                // isAutoPush check below can still change it.
                model.Status = Status.PendingAudit;
            }
            else
            {
                // On a first push only submitted content is forced to pending audit; every other
                // source type carries the request's status over unchanged.
                if (paramModel.SourceType == SourceType.Submit)
                {
                    model.Status = Status.PendingAudit;
                }
                else
                {
                    model.Status = paramModel.Status;
                }
            }

            // A non-null isAutoPush overrides the status chosen above: true approves, false forces
            // pending audit, and null keeps it. Example: a first push with SourceType Submit and
            // isAutoPush true goes PendingAudit, then Approve.
            if (isAutoPush != null)
            {
                if (isAutoPush.Value)
                {
                    model.Status = Status.Approve;
                }
                else
                {
                    model.Status = Status.PendingAudit;
                }
            }

            #endregion

            #region 是否归档、归档时间处理

            //是否归档处理
            model.Archived = false;

            //归档时间处理
            model.ArchivedTime = null;

            #endregion

            #region 优先级处理

            //优先级处理
            if (isAutoPush != null)
            {
                // With isAutoPush set, a re-push or an automatic push keeps dbModel's priority. A
                // manual push (false) follows the same rules as the null branch below: the request
                // priority for Push sources, else 0. Example: isAutoPush false, not a re-push,
                // SourceType Submit gives priority 0.
                if (isRePush || isAutoPush.Value)
                {
                    model.Priority = dbModel.Priority;
                }
                else
                {
                    if (paramModel.SourceType == SourceType.Push)
                    {
                        model.Priority = paramModel.Priority;
                    }
                    else
                    {
                        model.Priority = 0;
                    }
                }
            }
            else
            {
                if (isRePush)
                {
                    model.Priority = dbModel.Priority;
                }
                else
                {
                    if (paramModel.SourceType == SourceType.Push)
                    {
                        model.Priority = paramModel.Priority;
                    }
                    else
                    {
                        model.Priority = 0;
                    }
                }
            }

            #endregion

            #region 定时发布时间、定时审核等待时间处理

            //定时发布时间处理
            model.TimedPublishTime = null;

            //定时审核等待时间处理
            model.TimedApproveWaitTime = null;

            #endregion

            #region 创建日期，更新日期，状态更新日期处理

            //创建日期处理
            model.CreateTime = DateTime.Now;

            //更新日期处理
            model.UpdateTime = DateTime.Now;

            //状态最后一次更新的时间
            if (isRePush)
            {
                // A re-push leaves the status update time null whatever status was set above.
                model.StatusUpdateTime = null;
            }
            else
            {
                // This reads model.Status as already set in the status section, so that section
                // must run first. Enum values of 98 and above get the current time; lower values
                // leave it null.
                if ((int)model.Status < 98)
                {
                    model.StatusUpdateTime = null;
                }
                else
                {
                    model.StatusUpdateTime = DateTime.Now;
                }
            }

            #endregion

            #region 信息来源、启动微博推送、已被推送、提交完成状态处理

            //信息来源处理
            model.SourceType = isRePush ? dbModel.SourceType : paramModel.SourceType;

            //重置启动微博推送
            model.PushToWeibo = false;

            //重置已被推送
            model.IsPushed = false;

            //重置提交完成状态
            model.IsSubmited = false;

            #endregion

            #region 已接受推送的栏目目录、原栏目目录处理

            //已接受推送的栏目目录
            model.SentToTargetNodeDirectory = (isRePush ? dbModel.SentToTargetNodeDirectory : targetInfo.NodeDirectory);

            //原栏目目录
            model.SourceNodeDirectory = (isRePush ? dbModel.SourceNodeDirectory : string.Empty);

            #endregion 

            #region 对接信息关联站点处理

            //接受推送的站点Id处理
            model.SiteInterfaceTargetSiteId = (isRePush ? dbModel.SiteInterfaceTargetSiteId : targetInfo.SiteId);

            //接受推送的站点名称处理
            model.SiteInterfaceTargetSiteName = (isRePush ? dbModel.SiteInterfaceTargetSiteName : targetInfo.SiteName);

            //接受推送的栏目Id处理
            model.SiteInterfaceTargetNodeId = (isRePush ? dbModel.SiteInterfaceTargetNodeId : targetInfo.NodeId);

            //接受推送的栏目名称处理
            model.SiteInterfaceTargetNodeName = (isRePush ? dbModel.SiteInterfaceTargetNodeName : targetInfo.NodeName);

            //接受推送后的内容Id处理
            model.SiteInterfaceTargetContentId = (isRePush ? dbModel.SiteInterfaceTargetContentId : default(int?));

            //拥有目标栏目的数据交换接口Id
            model.SiteInterfaceId = (isRePush ? dbModel.SiteInterfaceId : targetInfo.DataExchangeInterfaceId);

            //拥有目标栏目的第三方站点Id处理
            model.ExternalSiteId = (isRePush ? dbModel.ExternalSiteId : default(int?));

            //源内容发布的第三方站点的Id处理
            model.ExternalSourceSiteId = (isRePush ? dbModel.ExternalSourceSiteId : sourceNode.SiteId);

            //源内容所属栏目的第三方栏目Id处理
            model.ExternalSourceNodeId = (isRePush ? dbModel.ExternalSourceNodeId : default(int?));

            //源内容第三方Id处理
            model.ExternalSourceContentId = (isRePush ? dbModel.ExternalSourceContentId : default(int?));

            #endregion

            #region 录入员处理

            //录入员处理
            model.Inputter = administratorName;

            //编审人员主键Id处理
            model.UserId = 0;

            //提交时间处理
            model.SubmissionTime = null;

            //内容视图路径处理
            model.ContentViewPath = string.Empty;

            #endregion

            #region 自动推送、自动采集、IP限制、审核流程、流程步骤状态处理

            //启用自动推送
            model.AutoSync = true;

            //IP限制
            model.IPLimit = string.Empty;

            //审核步骤状态
            model.AuditProcessStepStatus = 0;

            #endregion

            #region 信息拒绝修改状态重置处理

            //重置信息拒绝修改状态
            model.IsNotApprove = false;

            #endregion

            #region 关联度、推荐数、收藏数、评论数处理

            //关联度
            model.RelationCount = 0;

            //推荐数
            model.Likes = 0;

            //收藏数
            model.Favorites = 0;

            //评论数
            model.CommentCount = 0;

            #endregion

            #region 外部同步

            // The copy starts as NotSync whatever sync state the source item had.
            model.ExternalSyncStatus = ExternalSyncStatus.NotSync;

            #endregion

            #region 敏感信息过滤

            // The closing flag is set false so filtering stays on for the copy, even if the source
            // had it turned off.
            model.IsCloseSensitiveInformationFiltering = false;

            #endregion

            #region 信息源模型类型、拓展内容处理

            // On a first push the mold type is read straight from sourceNode.Mold, so sourceNode
            // and its Mold must be non-null on that path; a re-push reuses the value stored on
            // dbModel. ExtendContent is carried over only on a re-push.
            model.SourceMoldType = (isRePush ? dbModel.SourceMoldType : (MoldType?)sourceNode.Mold.MoldType);
            model.ExtendContent = (isRePush ? dbModel.ExtendContent : null);

            #endregion

            #region 导航子属性重置

            // Navigation references are cleared so the copy holds only the scalar fields set
            // above, with no related objects loaded for another item.
            model.Node = null;
            model.GlobalDepartment = null;

            #endregion

            return model;

        }

        /// <summary>
        /// Same in-place mutation as the on-site variant, but the copy is placed straight into the
        /// target: NodeId and BelongSiteId come from targetInfo, or on a re-push from the
        /// SiteInterfaceTarget* values stored on dbModel. SourceId is dbModel's ContentId on a
        /// re-push and model's own ContentId otherwise. All SiteInterface* fields are cleared. The
        /// External* fields record the origin: the source node's site and node ids, and dbModel's
        /// SourceId on a re-push or its ContentId otherwise. ExternalSiteId takes
        /// targetDataExchangeInterfaceId on a re-push, else targetInfo.DataExchangeInterfaceId.
        /// </summary>
        public virtual T GetOutSitePushModel(T model, T dbModel, T paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, int targetDataExchangeInterfaceId = 0, bool? isAutoPush = null)
        {

            #region 标题处理

            //特殊字符过滤等（不过滤标题带有的文本样式）
            model.Title = FilterTitleSpecialCharacters(paramModel.Title);

            #endregion

            #region 副标题，完整标题，内容简介处理

            //副标题处理
            model.Subheading = paramModel.Subheading ?? dbModel.Subheading;

            //完整标题处理
            model.TitleIntact = paramModel.TitleIntact ?? dbModel.TitleIntact;

            //简介处理
            model.Intro = paramModel.Intro ?? dbModel.Intro;

            #endregion

            #region 内容Id、序号源数据处理

            //源内容Id处理
            model.SourceId = (isRePush ? dbModel.ContentId : model.ContentId);

            #endregion

            #region 栏目Id、部门Id处理

            //目标栏目Id处理
            model.NodeId = (isRePush ? dbModel.SiteInterfaceTargetNodeId : targetInfo.NodeId);

            //目标部门Id处理
            model.DepartmentId = null;

            //部门字符串处理
            model.Department = string.Empty;

            #endregion

            #region 所属站点、发布站点Id处理

            //所属站点Id处理
            model.BelongSiteId = (isRePush ? dbModel.SiteInterfaceTargetSiteId : targetInfo.SiteId);

            //发布站点Id处理
            model.SourceSiteId = null;

            #endregion

            #region 实际信息内容Id处理

            //实际信息内容Id处理
            model.ActualContentId = null;

            #endregion

            #region 文章标题颜色、标题样式的处理

            //重置文章标题颜色、标题样式
            model.TitleColor = null;
            model.TitleFontStyle = FontStyle.Normal;

            #endregion

            #region URL重定向处理

            //重定向处理（入参不为空，且和被推送内容的值不同，则以入参为准）
            if (!string.IsNullOrEmpty(dbModel.LinkUrl) && !string.IsNullOrEmpty(paramModel.LinkUrl) && dbModel.LinkUrl != paramModel.LinkUrl)
            {
                // Unlike the on-site variant, there is no fallback to the stored URL: unless a
                // stored URL exists and the request supplies a different non-empty one, LinkUrl is
                // emptied. Example: stored "/a" and request "/a" give an empty LinkUrl.
                model.LinkUrl = paramModel.LinkUrl;
            }
            else
            {
                model.LinkUrl = string.Empty;
            }

            #endregion

            #region 内容标识、关键词Id处理

            //关键词处理
            model.Keyword = null;

            #endregion

            #region 发布形式、信息采集来源、保密等级、点击数处理

            //发布形式处理
            model.PublicationForm = string.Empty;

            //信息采集来源处理
            model.SecretMatters = string.Empty;

            //点击数处理
            model.Hits = 0;

            #endregion

            #region 置顶日期处理

            //置顶日期处理
            model.TopPriorityDate = (isRePush ? dbModel.TopPriorityDate : paramModel.TopPriorityDate);

            #endregion

            #region 状态处理

            //状态处理
            if (isRePush)
            {
                model.Status = Status.PendingAudit;
            }
            else
            {
                // This rule is narrower than the on-site one: on a first push only Push sources
                // keep the request status, and every other source type goes to pending audit.
                if (paramModel.SourceType == SourceType.Push)
                {
                    model.Status = paramModel.Status;
                }
                else
                {
                    model.Status = Status.PendingAudit;
                }
            }

            // As on-site, a non-null isAutoPush then overrides the status. Here StatusUpdateTime
            // is later set to null in every case, with no threshold check on the status.
            if (isAutoPush != null)
            {
                if (isAutoPush.Value)
                {
                    model.Status = Status.Approve;
                }
                else
                {
                    model.Status = Status.PendingAudit;
                }
            }

            #endregion

            #region 是否归档、归档时间处理

            //是否归档处理
            model.Archived = false;

            //归档时间处理
            model.ArchivedTime = null;

            #endregion

            #region 优先级处理

            //优先级处理
            if (isAutoPush != null)
            {
                // The priority rules match the on-site variant: dbModel's priority on a re-push or
                // automatic push, otherwise the request priority for Push sources and 0 for the
                // rest.
                if (isRePush || isAutoPush.Value)
                {
                    model.Priority = dbModel.Priority;
                }
                else
                {
                    if (paramModel.SourceType == SourceType.Push)
                    {
                        model.Priority = paramModel.Priority;
                    }
                    else
                    {
                        model.Priority = 0;
                    }
                }
            }
            else
            {
                if (isRePush)
                {
                    model.Priority = dbModel.Priority;
                }
                else
                {
                    if (paramModel.SourceType == SourceType.Push)
                    {
                        model.Priority = paramModel.Priority;
                    }
                    else
                    {
                        model.Priority = 0;
                    }
                }
            }

            #endregion

            #region 定时发布时间、定时审核等待时间处理

            //定时发布时间处理
            model.TimedPublishTime = null;

            //定时审核等待时间处理
            model.TimedApproveWaitTime = null;

            #endregion

            #region 创建日期，更新日期，状态更新日期处理

            //创建日期处理
            model.CreateTime = DateTime.Now;

            //更新日期处理
            model.UpdateTime = DateTime.Now;

            //状态最后一次更新的时间
            model.StatusUpdateTime = null;

            #endregion

            #region 信息来源、启动微博推送、已被推送、提交完成状态处理

            //信息来源处理
            model.SourceType = isRePush ? dbModel.SourceType : paramModel.SourceType;

            //重置启动微博推送
            model.PushToWeibo = false;

            //重置已被推送
            model.IsPushed = false;

            //重置提交完成状态
            model.IsSubmited = false;

            #endregion

            #region 已接受推送的栏目目录、原栏目目录处理

            //已接受推送的栏目目录
            model.SentToTargetNodeDirectory = string.Empty;

            //原栏目目录
            model.SourceNodeDirectory = sourceNodeDirectory;

            #endregion 

            #region 对接信息关联站点处理

            //接受推送的站点Id处理
            model.SiteInterfaceTargetSiteId = null;

            //接受推送的站点名称处理
            model.SiteInterfaceTargetSiteName = null;

            //接受推送的栏目Id处理
            model.SiteInterfaceTargetNodeId = null;

            //接受推送的栏目名称处理
            model.SiteInterfaceTargetNodeName = null;

            //接受推送后的内容Id处理
            model.SiteInterfaceTargetContentId = null;

            //拥有目标栏目的数据交换接口Id
            model.SiteInterfaceId = null;

            //拥有目标栏目的第三方站点Id处理
            model.ExternalSiteId = (isRePush ? targetDataExchangeInterfaceId : targetInfo.DataExchangeInterfaceId);

            //源内容发布的第三方站点的Id处理
            model.ExternalSourceSiteId = sourceNode.SiteId;

            //源内容所属栏目的第三方栏目Id处理
            model.ExternalSourceNodeId = sourceNode.NodeId;

            //源内容第三方Id处理
            model.ExternalSourceContentId = (isRePush ? dbModel.SourceId : dbModel.ContentId);

            #endregion

            #region 录入员处理

            //录入员处理
            model.Inputter = administratorName;

            //编审人员主键Id处理
            model.UserId = 0;

            //提交时间处理
            model.SubmissionTime = null;

            //内容视图路径处理
            model.ContentViewPath = string.Empty;

            #endregion

            #region 自动推送、自动采集、IP限制、审核流程、流程步骤状态处理

            //保留自动推送
            model.AutoSync = model.AutoSync;

            //IP限制
            model.IPLimit = string.Empty;

            //审核步骤状态
            model.AuditProcessStepStatus = 0;

            #endregion

            #region 信息拒绝修改状态重置处理

            //重置信息拒绝修改状态
            model.IsNotApprove = false;

            #endregion

            #region 关联度、推荐数、收藏数、评论数处理

            //关联度
            model.RelationCount = 0;

            //推荐数
            model.Likes = 0;

            //收藏数
            model.Favorites = 0;

            //评论数
            model.CommentCount = 0;

            #endregion

            #region 外部同步

            model.ExternalSyncStatus = ExternalSyncStatus.NotSync;

            #endregion

            #region 敏感信息过滤

            model.IsCloseSensitiveInformationFiltering = false;

            #endregion

            #region 信息源模型类型、拓展内容处理

            // Mold type handling matches on-site, but ExtendContent is always cleared, even on a
            // re-push.
            model.SourceMoldType = (isRePush ? dbModel.SourceMoldType : (MoldType?)sourceNode.Mold.MoldType);
            model.ExtendContent = null;

            #endregion

            #region 导航子属性重置

            model.Node = null;
            model.GlobalDepartment = null;

            #endregion

            return model;

        }

        /// <summary>
        /// 获取跨站推送的内容模型信息
        /// </summary>
        /// <param name="model">传入的实际模型</param>
        /// <param name="dbModel">被推送的实际模型信息</param>
        /// <param name="sourceNode">源内容所属栏目</param>
        /// <returns>按目标模型类型转换后的内容模型</returns>
        public IContent GetExternalModel(T model, T dbModel, Node sourceNode)
        {
            // Mold is read with a null-conditional, so a node without a mold yields a null source
            // type, which counts as different from any non-null target type.
            var sourceMoldType = sourceNode.Mold?.MoldType;
            var modelTargetType = model.TargetMoldType;

            // Conversion is attempted only when the model names a target mold type that differs
            // from the source node's; otherwise the same instance comes back as IContent.
            if (modelTargetType != null && sourceMoldType != modelTargetType)
            {
                // The branch is chosen by dbModel's runtime type, but the object converted is
                // model, cast with as.
                if (dbModel is PublicInformation)
                {
                    var publicInformation = model as PublicInformation;

                    // For PublicInformation only Article and Content targets are handled; any
                    // other target type leaves the switch and falls through to return model
                    // unconverted.
                    switch (modelTargetType)
                    {
                        case MoldType.Article:
                            return AutoMapperHelper.AutoMapTo<PublicInformation, Article>(publicInformation);
                        case MoldType.Content:
                            return AutoMapperHelper.AutoMapTo<PublicInformation, Content>(publicInformation);
                    }
                }
                else if (dbModel is Article && modelTargetType == MoldType.Content)
                {
                    // An Article is converted only toward Content. An Article with any other
                    // differing target, or a source of another class, is returned as is.
                    return AutoMapperHelper.AutoMapTo<Article, Content>(model as Article);
                }
            }

            return model;
        }
    }
}

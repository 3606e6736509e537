/*
 * Builds department submission statistics, rewrites a content item's route URL and renders status
 * and audit-progress icons as HTML for content in the current site. A caller builds a predicate
 * with DispatchDepartmentStatisticsFilter and passes it, together with a pre-filled list of
 * department view models, to GetDispatchDepartmentStatisticsList, which adds counts into that
 * list. GetStatusIconElement combines the content row, its node and the site's audit steps from
 * GetAuditProcessStepData into one icon bar. Several methods scope queries by
 * SiteContext.Current.SiteId, so a current site must be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using Microsoft.AspNetCore.Html;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.ViewModel;
using System.Linq.Expressions;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Infrastructure;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManage.Data.ContentManageDbContext>> where T : class, IContent, new()
    {
        #region 部门投稿量统计

        /// <summary>
        /// 部门投稿量统计
        /// </summary>
        /// <param name="statisticsList">部门统计列表</param>
        /// <param name="where">过滤器</param>
        /// <returns></returns>
        public List<DispatchDepartmentStatisticsViewModel> GetDispatchDepartmentStatisticsList(List<DispatchDepartmentStatisticsViewModel> statisticsList, Expression<Func<T, bool>> where)
        {
            // Counts matching content per department and status pair and materializes the groups
            // before the loop, so the view models are updated in memory rather than through the
            // query.
            var groupList = GetMany(where).GroupBy(list => new { list.DepartmentId, list.Status }).Select(d => new { d.Key.DepartmentId, d.Key.Status, count = d.Count() }).ToList();
            foreach (var item in groupList)
            {
                // Only departments already present in the caller's list receive counts; the list
                // is mutated in place and returned, not rebuilt.
                var model = statisticsList.FirstOrDefault(d => d.DepartmentId == item.DepartmentId);
                if (model == null)
                {
                    continue;
                }

                // Total counts every status except Deleted, Draft and NotApprove. For example, 3
                // Approve, 2 Draft and 1 ApproveWait give Total 4.
                if (item.Status != Status.Deleted && item.Status != Status.Draft && item.Status != Status.NotApprove)
                {
                    model.Total += item.count;
                }

                // Only Approve and Filing feed ApproveCount, so in the example above ApproveCount
                // becomes 3.
                if (item.Status == Status.Approve || item.Status == Status.Filing)
                {
                    model.ApproveCount += item.count;
                }
            }

            return statisticsList;
        }

        /// <summary>
        /// 部门投稿量统计过滤器
        /// </summary>
        /// <param name="nodeId">栏目Id(0则为全站部门统计)</param>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="isIncludeVirtualContent">是否包含虚拟文章(因为投稿量包含虚拟文章，所以默认为包含)</param>
        /// <returns></returns>
        public Expression<Func<T, bool>> DispatchDepartmentStatisticsFilter(int nodeId, DateTime beginTime, DateTime endTime, bool isIncludeVirtualContent = true)
        {
            // Department ids come from the dispatch departments of the current site. They are
            // loaded into a list first, so the predicate below checks Contains against in-memory
            // values.
            var departmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == SiteContext.Current.SiteId).ToList()
                .Select(d => d.DepartmentId);
            // Content with no department or a department id of zero or less is excluded before the
            // id list is consulted.
            Expression<Func<T, bool>> filter = a => a.DepartmentId.HasValue && a.DepartmentId.Value > 0 && departmentIds.Contains(a.DepartmentId.Value);
            // Both bounds are exclusive: content published exactly at beginTime or endTime is not
            // counted.
            filter = filter
                .And(a => a.PublishTime > beginTime)
                .And(a => a.PublishTime < endTime);

            // A nodeId of zero or less skips node filtering and covers the whole site.
            if (nodeId > 0)
            {
                Node node = nodeService.GetEntity(nodeId);
                // The node's subtree is added only when the node belongs to the current site;
                // otherwise no node condition is applied.
                if (node.SiteId == SiteContext.Current.SiteId)
                {
                    // Nested-set query: a node whose Left and Right lie within this node's range
                    // is the node itself or one of its descendants.
                    var nodeIds = nodeService.GetMany(n => n.Left >= node.Left && n.Right <= node.Right && n.SiteId == node.SiteId).Select(n => n.NodeId).ToList();
                    filter = filter.And(a => nodeIds.Contains(a.NodeId.Value));
                }
            }

            //虚拟文章
            if (!isIncludeVirtualContent)
            {
                // Keeps only content whose ActualContentId is null, so rows pointing at another
                // content item drop out when virtual content is excluded.
                filter = filter.And(a => a.ActualContentId == default(int?));
            }

            return filter;
        }

        #endregion 部门投稿量统计

        /// <summary>
        /// 更新文章路由Url
        /// </summary>
        /// <param name="content"></param>
        public void UpdateContentRouteUrl(T content)
        {
            // Requires NodeId to have a value; the node supplies the content page route rule.
            var node = nodeService.GetEntity(content.NodeId.Value);
            var pattern = ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, false));
            // The placeholder {id} is replaced with the content id and the whole URL is
            // lowercased, so a pattern "/News/{id}.html" with id 42 gives "/news/42.html".
            var contentRouteUrl = pattern.Replace("{id}", content.ContentId.ToString()).ToLower();
            // Updates only the ContentRouteUrl column of rows with this ContentId; the passed
            // content object itself is not changed here.
            Repository.DbSet.Where(x => x.ContentId == content.ContentId).Update(n => new T() { ContentRouteUrl = contentRouteUrl });
        }

        /// <summary>
        /// 获取文章状态
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string GetStatusDisplayText(T content)
        {
            // Delegates to the content logic object, so the display text rules live there.
            return baseContentLogicT.GetStatusDisplayText(content);
        }

        public IHtmlContent GetStatusIconElement(int contentId)
        {
            // A missing content id yields empty HTML instead of an icon bar.
            var model = GetEntity(contentId);
            if (model == null)
            {
                return HtmlString.Empty;
            }

            // Loads every audit step of the current site on each call; the loop below picks the
            // steps of this node's process.
            var auditProcessStepData = GetAuditProcessStepData();

            string auditProcessStepStatusDisplayText_wait = "<i class='fa fa-power-newDaiShen' style='color:#E6E6E6'></i>&nbsp;";
            string auditProcessStepStatusDisplayText_pass = "<i class='fa fa-power-newTongGuo' style='color:#73C44B'></i>&nbsp;";
            string auditProcessStepStatusDisplayText_rejection = "<i class='fa fa-power-rejection'></i>&nbsp;";
            string auditProcessStepStatusDisplayText_draft = "<i class='fa fa-power-draft'></i>&nbsp;";

            //是否已经发布
            string startStatusHref = "&nbsp;<i class=\"fa fa-file-text-o\" title=\"未发布\"></i>";
            // The trailing published marker depends only on Approve; ApproveWait still shows the
            // unpublished icon.
            if (model.Status == Status.Approve)
            {
                startStatusHref = "&nbsp;<i class=\"fa fa-power-shenhetongguo status-type4\" title=\"已发布\"></i>";
            }

            var node = nodeService.GetEntity(model.NodeId.Value);
            //如果栏目存在审核流程则进度条显示审核进度
            if (node.AuditProcessId > 0)
            {
                string message = string.Empty;
                string showType = "wait";
                string pathDoc = string.Empty;
                int auditProcessLevel = 0;
                // auditProcessLevel is taken from each step of the node's process that is visited,
                // so it stays 0 if the site has no steps for that process.
                foreach (var item in auditProcessStepData)
                {
                    if (item.AuditProcessId == node.AuditProcessId)
                    {
                        auditProcessLevel = item.AuditProcess.AuditProcessLevel;
                        // The step whose status equals the content's current step decides the
                        // message; breaking here stops further steps from overwriting it.
                        if (model.AuditProcessStepStatus == item.AuditProcessStepStatus)
                        {
                            //审核不通过是标识不通过
                            if (model.IsNotApprove)
                            {
                                message = item.AuditProcessStepName + "不通过";
                                showType = "notpass";
                                break;
                            }
                            //审核中是显示进度走到的步骤
                            message = "等待" + item.AuditProcessStepName;
                            //循环得到已经通过的小方块
                            for (int s = 0; s < item.AuditProcessStepStatus; s++)
                            {
                                pathDoc += auditProcessStepStatusDisplayText_pass;
                            }
                            //循环得到剩余的小方块
                            for (int s = item.AuditProcessStepStatus; s < item.AuditProcess.AuditProcessLevel; s++)
                            {
                                pathDoc += auditProcessStepStatusDisplayText_wait;
                            }

                            pathDoc = "<span title='" + message + "'>" + pathDoc + "</span>";
                            break;
                        }
                    }
                }

                string pathDocDefault = string.Empty;
                // An unsubmitted draft (step 0, not rejected) shows one wait icon per level, even
                // if a step message was built above.
                if (model.Status == Status.Draft && model.AuditProcessStepStatus == 0 && !model.IsNotApprove)
                {
                    for (int i = 1; i <= auditProcessLevel; i++)
                    {
                        pathDocDefault += auditProcessStepStatusDisplayText_wait;
                    }

                    return new HtmlString(string.Format("<span title ='等待一审'>{0}</span> {1}", pathDocDefault, startStatusHref));
                }

                string approveData = string.Empty;
                //终审通过,最后全是通过的小方块
                if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
                {
                    for (int i = 1; i <= auditProcessLevel; i++)
                    {
                        approveData += auditProcessStepStatusDisplayText_pass;
                    }

                    return new HtmlString(string.Format("<span title ='终审通过'>{0}</span> {1}", approveData, startStatusHref));
                }

                string noPassData = string.Empty;
                //待终终审，传过来进度走到哪一步，从哪步开始
                if (!string.IsNullOrEmpty(message))
                {
                    if (showType == "notpass")
                    {
                        // For a rejection at step 2 of a four-level process the bar becomes pass,
                        // redo, rejected, wait: earlier steps pass, the current one is marked for
                        // rework and the next one is shown as rejected.
                        for (int i = 1; i <= auditProcessLevel; i++)
                        {
                            if (i < model.AuditProcessStepStatus)
                            {
                                noPassData += auditProcessStepStatusDisplayText_pass;
                            }
                            else if (i == model.AuditProcessStepStatus)
                            {
                                noPassData += "<i class='fa fa-power-newChongXin' style='color:#A5A5A5'></i>&nbsp;";
                            }
                            else if (i == model.AuditProcessStepStatus + 1)
                            {
                                noPassData += "<i class='fa fa-power-newBuTongGuo' style='color:#FC4B39'></i>&nbsp;";
                            }
                            else if (i > model.AuditProcessStepStatus + 1)
                            {
                                noPassData += auditProcessStepStatusDisplayText_wait;
                            }
                        }
                        return new HtmlString(string.Format("<span title ={0}>{1}</span> {2}", message, noPassData, startStatusHref));
                    }
                    // An in-progress item returns the bar built in the loop, already wrapped in a
                    // span titled with the waiting step.
                    return new HtmlString(pathDoc + startStatusHref);
                }
            }

            //如果栏目不存在审核流程则进度条显示审核状态
            string text = string.Empty;
            // Used for nodes without an audit process and for audited content that matched no
            // step; one icon reflects the status alone.
            switch (model.Status)
            {
                case Status.Draft:
                    text = "<span title='草稿'>" + auditProcessStepStatusDisplayText_draft + "</span> " + startStatusHref;
                    break;
                case Status.Approve:
                case Status.ApproveWait:
                    text = "<span title='审核通过'>" + auditProcessStepStatusDisplayText_pass + "</span> " + startStatusHref;
                    break;
                case Status.NotApprove:
                    text = "<span title='退稿'>" + auditProcessStepStatusDisplayText_rejection + "</span> " + startStatusHref;
                    break;
                // Every other status, including Deleted and Filing, shows the wait icon.
                default:
                    text = "<span title='待审核'>" + auditProcessStepStatusDisplayText_wait + "</span> " + startStatusHref;
                    break;
            }

            return new HtmlString(text);
        }

        /// <summary>
        /// 获取当前站点的审核步骤
        /// </summary>
        /// <returns></returns>
        public List<AuditProcessStep> GetAuditProcessStepData()
        {
            // Process ids are materialized into an array so the step query filters on a fixed set
            // of ids from the current site.
            var auditProcessIds = auditProcessService.GetMany(o => o.SiteId == SiteContext.Current.SiteId).Select(o => o.AuditProcessId).ToArray();
            return auditProcessStepService.GetMany(x => auditProcessIds.Contains(x.AuditProcessId)).ToList();
        }
    }
}

/*
 * Provides the article signing-notification, sign-off progress, batch-edit, duplicate-check and
 * remuneration-statistics logic. The two SendSigninMessage overloads load the article and check it
 * is approved. They then collect recipient user ids from signin log records and pass them to a
 * list-based overload. UpdateArticleSigninSchedule derives an article's sign-off progress from its
 * signin logs, saves it and evicts its cache. GetRemunerationStatistics filters user-contributed
 * articles of the current site. It totals them per user and payment status into the caller's list,
 * then hands the list to GetAdminRemunerationStatistics.
 */
using AutoMapper;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章信息业务逻辑层
    /// </summary>
    public partial class ArticleLogic : BaseContentLogic<Article>, IAutomaticMatchingFilterConstraint<Article>
    {
        /// <summary>
        /// 发送签收短信通知
        /// </summary>
        /// <param name="contentId">文章id</param>
        /// <param name="ids">要发送消息的记录ID列表（null则向全部发送）</param>
        /// <returns></returns>
        public string SendSigninMessage(int contentId, ICollection<int> ids = null)
        {
            // A missing article skips both branches below, so the caller gets an empty string
            // rather than an error.
            var model = GetEntity(contentId);
            string msg = string.Empty;
            if (model != null && model.Status != Status.Approve)
            {
                msg = "只有已发布文章才能发送签收短信通知！";
                return msg;
            }

            if (model != null && model.Status == Status.Approve)
            {
                var predicate = PredicateBuilder.True<SigninLog>();
                predicate = predicate.And(v => v.ContentId == contentId);
                // A null or empty id list leaves only the content filter, so every signin log of
                // the article is targeted.
                if (ids != null && ids.Any())
                {
                    predicate = predicate.And(v => ids.Contains(v.SigninLogId));
                }

                // Recipients come from the matching logs' UserId values; if no log matches, no
                // message is sent and the empty string is returned.
                var userIds = signinLogLogic.GetMany(predicate).Select(u => u.UserId).ToList();
                if (userIds.Any())
                {
                    msg = SendSigninMessage(userIds, model);
                }
            }

            return msg;
        }

        /// <summary>
        /// 批量修改文章
        /// </summary>
        /// <param name="pushModels">要修改的文章Model集合</param>
        /// <param name="newModel">修改后的值</param>
        public override void BatchModifyContent(List<Article> pushModels, Article newModel)
        {
            // Every target article takes the new body before the base batch update runs; the base
            // call still happens when the list or new model is missing.
            if (pushModels != null && pushModels.Any() && newModel != null)
            {
                pushModels.ForEach(x => x.Content = newModel.Content);
            }
            base.BatchModifyContent(pushModels, newModel);
        }


        /// <summary>
        /// 是否是相同的文章。
        ///  判断依据是“新Model和源Model的值比较，内容是否相同 ” 和 “是否是相同频道下的内容” 和 “是否是用户投稿的内容”。
        /// </summary>
        /// <param name="newModel">新文章。</param>
        /// <param name="sourceModel">源文章。</param>
        /// <returns>
        /// 如果文章相同，返回True，否则返回False。
        /// </returns>
        public override bool IsSameContent(Article newModel, Article sourceModel)
        {
            // Both models are changed in place, so callers see a null Content replaced by an empty
            // string after the check.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;

            // A positive UserId marks a user contribution, whose bodies are compared only after
            // RemoveHtml is applied to both.
            if (sourceModel.UserId > 0)//是否是用户投稿
            {
                return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());
                //用户投稿的内容，因为被包裹<pe:fragment>的数据不是源数据，所以判断是否是重复数据时，应去除影响数据判断的 <pe:fragment>标签，.backup数据。
            }

            // Other content needs the base comparison plus an exact, case-sensitive match of the
            // raw bodies.
            return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content, sourceModel.Content);
        }
        /// <summary>
        /// 发送签收短信通知
        /// </summary>
        /// <param name="contentId">文章id</param>
        /// <param name="userId">接收短信用户Id</param>
        /// <returns></returns>
        public string SendSigninMessage(int contentId, int userId)
        {
            var model = GetEntity(contentId);
            string msg = string.Empty;
            // Same approval gate as the list overload; a missing article also yields an empty
            // string.
            if (model != null && model.Status != Status.Approve)
            {
                msg = "只有已发布文章才能发送签收短信通知！";
                return msg;
            }

            if (model != null && model.Status == Status.Approve)
            {
                // Only a log for this user that has not yet been notified triggers a message, so
                // repeat calls for a notified user return an empty string.
                var log = signinLogLogic.GetEntity(v => v.ContentId == contentId && v.UserId == userId && !v.IsNotification);
                if (log != null)
                {
                    msg = SendSigninMessage(new List<int> { log.UserId }, model);
                }
            }

            return msg;
        }

        /// <summary>
        /// 更新文章签收状态
        /// </summary>
        /// <param name="contentId">文章id</param>
        public void UpdateArticleSigninSchedule(int contentId)
        {
            // A fresh scope supplies the cache helper used after the update.
            var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;
            var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>();
            var bizLogic = signinLogLogic;
            var model = GetEntity(contentId);
            if (model != null)
            {
                // The two flags test opposite IsSignin values: the first is true when any log of
                // the article is signed, the second when any log is unsigned.
                var has未签收 = bizLogic.Exists(v => v.ContentId == model.ContentId && v.IsSignin);
                var has签收 = bizLogic.Exists(v => v.ContentId == model.ContentId && !v.IsSignin);
                // Taken by the predicates, only unsigned logs gives BeginSignin, only signed logs
                // gives CompleteSignin, a mix gives PortionSignin, and no logs at all gives
                // NotSignin.
                if (has签收 && !has未签收)
                {
                    model.SigninSchedule = SigninSchedule.BeginSignin;
                }
                else if (!has签收 && has未签收)
                {
                    model.SigninSchedule = SigninSchedule.CompleteSignin;
                }
                else if (has未签收 && has签收)
                {
                    model.SigninSchedule = SigninSchedule.PortionSignin;
                }
                else
                {
                    model.SigninSchedule = SigninSchedule.NotSignin;
                }
                // The cache entry is removed after the save, so the next read reloads the new
                // schedule.
                Update(model);
                baseContentLogicHelper.DeleteContentCache(model);
            }
        }



        /// <summary>
        /// 获取稿费统计
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <param name="searchParameters">查询参数</param>
        /// <param name="statistics">稿费统计</param>
        /// <returns></returns>
        public List<RemunerationStatisticsViewModel> GetRemunerationStatistics(int nodeId, PageSearchParameters searchParameters, List<RemunerationStatisticsViewModel> statistics)
        {
            // Rows already in the caller's list are kept, and totals below are added onto them
            // rather than replacing them.
            if (statistics == null)
            {
                statistics = new List<RemunerationStatisticsViewModel>();
            }
            var predicate = PredicateBuilder.True<Article>();
            // A zero or negative node id skips both the permission check and the node filter, so
            // all nodes are included.
            if (nodeId > 0)
            {
                var authorizeByNodeId_Manage = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Manage");
                if (!authorizeByNodeId_Manage)
                {
                    // Without Manage rights on the node the caller gets null, not an empty list.
                    return null;
                }
                // The filter covers the node itself plus every node returned by GetChildrenNodes.
                var nodeIds = contentNodeLogic.GetChildrenNodes(nodeId).Select(n => n.NodeId).ToArray();
                predicate = predicate.And(n => n.NodeId == nodeId || nodeIds.Contains(n.NodeId.Value));
            }
            var siteId = SiteContext.Current.SiteId;
            // Only user-contributed articles (UserId > 0) of the current site are counted.
            predicate = predicate.And(n => n.UserId > 0).And(o => o.BelongSiteId == siteId);
            // Search and sort constraints come from the page parameters; they are combined with
            // the predicate above in one repository query.
            Seeker<Article> seeker = new Seeker<Article>(searchParameters, this);
            var whereLambda = seeker.GetSimpleFilterConstraint(out object[] containStrings);
            var orderLambda = seeker.GetOrderConstraint();
            var contents = Repository.GetMany(whereLambda, containStrings, predicate, orderLambda);
            // Grouping by user and payment status gives one row per pair. For example, user 5 with
            // two paid articles totalling 100 and one unpaid article of 40 yields two rows.
            var sta = contents.GroupBy(l => new { l.UserId, l.RemunerationStatus })
                .Select(m => new
                {
                    m.Key.UserId,
                    m.Key.RemunerationStatus,
                    Words = m.Sum(o => o.WordQuantity),
                    Photos = m.Sum(o => o.PhotoQuantity),
                    Remuneration = m.Sum(o => o.Remuneration),
                    InfoCount = m.Count()
                }).ToList();
            // The first pass only ensures a row exists per user id, so the second pass can use
            // First without failing.
            foreach (var item in sta)
            {
                if (item.UserId > 0 && !statistics.Any(x => x.UserId == item.UserId))
                    statistics.Add(new RemunerationStatisticsViewModel
                    {
                        UserId = item.UserId,
                        IsUser = true
                    });
            }
            // Continuing the example, user 5 ends with InfoCount 3, TotalRemuneration 140,
            // PaidRemuneration 100 and UnPaidRemuneration 40.
            foreach (var item in sta)
            {
                var model = statistics.First(x => x.UserId == item.UserId);
                model.InfoCount += item.InfoCount;
                model.TotalRemuneration += item.Remuneration;
                model.Words += item.Words.Value;
                model.Photos += item.Photos;
                // A status outside these three cases still counts toward the totals but adds to no
                // paid or unpaid bucket.
                switch (item.RemunerationStatus)
                {
                    case RemunerationStatus.Paid:
                        model.PaidRemuneration += item.Remuneration;
                        break;
                    case RemunerationStatus.UnPaid:
                        model.UnPaidRemuneration += item.Remuneration;
                        break;
                    case RemunerationStatus.WithoutPay:
                        model.WithoutPaidRemuneration += item.Remuneration;
                        break;
                }
            }
            // The combined list is passed to GetAdminRemunerationStatistics, and whatever that
            // method returns is what the caller receives.
            statistics = GetAdminRemunerationStatistics(nodeId, searchParameters, statistics);
            return statistics;
        }
    }
}

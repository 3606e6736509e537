using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using AutoMapper;
using DradeZo.Foundation.Search;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 控制器：内容管理基类(BaseContentController)。
    /// </summary>
    /// <typeparam name="TModel">TModel</typeparam>
    /// <typeparam name="TLogic">TLogic</typeparam>
    /// <typeparam name="THistory">THistory</typeparam>
    /// <typeparam name="THistoryLogic">THistoryLogic</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 列表
        /// <summary>
        /// 设置列表页查询规则
        /// </summary>
        /// <param name="searchParameters">查询参数</param>
        /// <returns>查询规则</returns>
        protected override Expression<Func<TModel, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            // The MoldId rule is taken out of the Where rules so it is never applied as a field
            // filter on the content model.
            searchParameters.Where.Rules.Remove(searchParameters.ShiftQueryRule("MoldId"));
            var nodeRule = searchParameters.ShiftQueryRule("NodeId");
            // Throws if the NodeId rule data is not an integer; zero or below falls through to the
            // base rules.
            var nodeId = int.Parse(nodeRule.Data);
            if (nodeId > 0)
            {
                // On this path only the returned expression applies; the remaining Where rules are
                // not combined into it.
                searchParameters.Where.Rules.Remove(nodeRule);
                var permissionNodeIds = contentNodeLogic.GetNodeIds(nodeId);
                var includeStatus = new[] { Status.Approve, Status.ApproveWait, Status.PendingAudit, Status.Audit };
                // Lists content in the node's subtree at the four approval or review stages only.
                return x => permissionNodeIds.Contains(x.NodeId.Value) && includeStatus.Contains(x.Status);
            }
            return base.SetListRules(searchParameters);
        }

        /// <summary>
        /// 设置查询规则
        /// </summary>
        /// <param name="searchParameters">查询参数</param>
        /// <returns>查询规则</returns>
        protected virtual Expression<Func<TModel, bool>> SetMoldContentListRules(PageSearchParameters searchParameters)
        {
            return null;
        }
        #endregion

        #region 重排优先级
        /// <summary>
        /// 获取重排优先级结果
        /// </summary>
        /// <param name="ids">要重排优先级的id集合</param>
        /// <param name="selector">筛选表达式</param>
        /// <returns>重排优先级结果</returns>
        protected virtual ActionResult GetManuallyAdjustPriorities(ICollection<int> ids,
            Func<TModel, PrioritiesViweModel> selector)
        {
            // An empty selection returns an error before any query runs.
            if (!ids.Any())
            {
                return Error("请先选择需要重排优先级的文章。");
            }

            var logic = (BaseLogic<TModel, GenericRepository<TModel, ContentManageDbContext>>)Logic;
            // Sorting runs in memory: newest publish day first, then higher Priority within that
            // day, then later time. Two items on one day with priorities 5 and 3 give 5 first.
            var prioritiesData = logic.GetMany(t => ids.Contains(t.ContentId)).AsEnumerable().OrderByDescending(u => u.PublishTime.Date).ThenByDescending(u => u.Priority).ThenByDescending(u => u.PublishTime)
                .Select(selector).ToList();
            ViewBag.EditState = EditState.Modify;
            ViewBag.PageTitle = "调整优先级";
            ViewBag.PrioritiesData = JsonConvert.SerializeObject(prioritiesData);
            // Ids follow the sorted order, not the order passed in; ids with no matching row are
            // dropped.
            ViewBag.Ids = prioritiesData.Select(u => u.Id);
            ViewBag.IdList = JsonConvert.SerializeObject(ViewBag.Ids);

            return View();
        }
        #endregion
    }
}

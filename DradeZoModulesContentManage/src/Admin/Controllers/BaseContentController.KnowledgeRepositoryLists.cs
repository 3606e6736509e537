/*
 * Two admin list actions return approved knowledge-repository content as grid results of
 * KnowledgeRepositorySelectedViewModel. One filters by node through the posted search rules, and
 * the other turns a full-text keyword search into content ids and then queries the database. Both
 * run the same tail: each Article's Content is filled through articleExtend, the rows are mapped
 * with a per-call AutoMapper configuration, and paging fields are reset when NotPage is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

using System.Text.RegularExpressions;
using AutoMapper;
using HtmlAgilityPack;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.ContentManage.Services;
using ArticleViewModel = DradeZo.Modules.ContentManage.Admin.ViewModels.KnowledgeRepositorySelectedViewModel;
using DradeZo.Modules.Common.PetitionPush;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器基类
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, DradeZo.Modules.ContentManage.Models.IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>

    {
        /// <summary>
        /// 获取知识库内容
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetListForKnowledgeRepositoryContent(PageSearchParameters searchParameters)
        {
            // The MoldId rule is dropped, so the mold is never filtered through the generic rules.
            // The NodeId rule must be present with numeric Data, or int.Parse throws.
            FormatsearchParameters(searchParameters);
            searchParameters.Where.Rules.Remove(searchParameters.ShiftQueryRule("MoldId"));
            var nodeIdRule = searchParameters.ShiftQueryRule("NodeId");
            int nodeId = int.Parse(nodeIdRule.Data);
            Expression<Func<TModel, bool>> predicate;

            predicate = m => m.Status == Status.Approve;

            // The NodeId rule is removed from the rules only when nodeId is positive. If no
            // repository ids come back, only the approval filter applies.
            if (nodeId > 0)
            {
                searchParameters.Where.Rules.Remove(nodeIdRule);
                var permissionNodeIds = contentNodeLogic.GetKnowledgeRepositoryIds(nodeId);
                if (permissionNodeIds.Any())
                {
                    // Restricts rows to the returned nodes and skips rows whose LinkUrl is null or
                    // empty-string free, meaning only rows without a link are kept.
                    predicate = predicate.And(c => permissionNodeIds.Contains(c.NodeId.Value) && (c.LinkUrl == null || c.LinkUrl == string.Empty));
                }
            }

            var pager = Logic.GetPagedListByComplexFilter(searchParameters,predicate);

            // The page items are loaded again as full entities by ContentId, and each item's
            // Content is then built from its reloaded match.
            var articleIds = pager.Select(n => n.ContentId);
            var articles = Logic.GetMany(n => articleIds.Contains(n.ContentId)).ToList();
            foreach (TModel item in pager)
            {
                TModel article = articles.Find(n => n.ContentId == item.ContentId);
                ((item as Article)!).Content = articleExtend.Content(article as Article) !.ToString();
            }
            IMapper mapper = new MapperConfiguration(x =>
            {
                x.CreateMap<TModel, KnowledgeRepositorySelectedViewModel>();

            }).CreateMapper();
            // DataSource is cast to IEnumerable<Article>, so the mapping assumes TModel is
            // Article.
            var result = GridResult.Create(pager);
            result.DataSource = (result.DataSource as IEnumerable<Article>).Select(mapper.Map<KnowledgeRepositorySelectedViewModel>);
            // For an unpaged request, the grid reports page 1 with a page count of 0.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }
            return result;
        }

        /// <summary>
        /// 获取知识库推荐
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetListForRecommendKnowledgeRepository(PageSearchParameters searchParameters)
        {
            // The keyword comes from the request itself, not from searchParameters.
            var query = Request.Get("keyword");
            // The full-text search returns all hits in one page; the database query below
            // applies searchParameters paging over them.
            var searchInfo = new SearchInfo()
            {
                PageSize = int.MaxValue,
                Keyword = query,
                PageIndex = 1

            };
            // A search failure is logged to file, and its message is returned as an error result
            // instead of a grid.
            try
            {
                knowledgeRepositorySearchProvider.SearchContent(searchInfo);
            }
            catch (Exception ex)
            {
                logger.AddFileLog(ex);
                return Error(ex.Message);
            }
            List<int> articleIds = new List<int>();
            foreach (IndexContentModel model in searchInfo.IndexContentModelList)
            {
                // The regex removes every character except digits, '.' and '$'. For example, a key
                // "c42" becomes "42", which parses to 42.
                articleIds.Add(int.Parse(Regex.Replace(model.Key, @"[^\d.\d$]", string.Empty)));
            }
            // The mold condition keeps hits from other content types out of the result.
            var moldId = knowledgeRepositoryHelper.GetKnowledgeRepositoryMoldId();
          
            Expression<Func<TModel, bool>> predicate = m =>
                m.Status == Status.Approve
                && articleIds.Contains(m.ContentId)
                && m.Node.MoldId == moldId;
            // The database page is applied over all hit ids, so its size and index bound the
            // result.
            var pager = Logic.GetPagedList(searchParameters, predicate);
            // Unlike the node-filtered list, Content is built from the paged item itself without
            // reloading it.
            foreach (var item in pager)
            {
                ((item as Article)!).Content = articleExtend.Content(item as Article)!.ToString();
            }
            IMapper mapper = new MapperConfiguration(x =>
            {
                x.CreateMap<TModel, KnowledgeRepositorySelectedViewModel>();

            }).CreateMapper();
            var result = GridResult.Create(pager);
            result.DataSource = (result.DataSource as IEnumerable<Article>).Select(mapper.Map<KnowledgeRepositorySelectedViewModel>);
            // Same result shape and NotPage handling as the node-filtered list.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }
            return result;
        }
    }
}

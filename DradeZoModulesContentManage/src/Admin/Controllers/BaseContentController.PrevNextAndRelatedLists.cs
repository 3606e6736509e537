/*
 * Two admin endpoints for one content type build lambda filters step by step with And and pass
 * them to the business logic. GetPrevAndNextList loads the filtered, ordered list of content IDs
 * and finds the current item's position. It returns that item and its immediate neighbours, each
 * with a cover image. GetListForRelatedContent returns a paged grid of candidate related items,
 * limited to a node taken from the search rules and optionally excluding the item being edited.
 * Both call FormatsearchParameters first and resolve node IDs through
 * contentNodeLogic.GetOpenNodeIds.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Web;
using System.Linq.Expressions;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容控制器基类
    /// </summary>
    /// <typeparam name="TModel">业务数据类型</typeparam>
    /// <typeparam name="TLogic">业务逻辑类型</typeparam>
    /// <typeparam name="THistory">行为记录数据类型</typeparam>
    /// <typeparam name="THistoryLogic">行为记录业务逻辑类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic,THistory,THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory:BaseHistory,new()
        where THistoryLogic: BaseHistoryLogic<THistory,TModel, ContentManageDbContext>
    {

        #region 同级页面

        /// <summary>
        ///  获取内容的上一条、下一条关联数据
        /// </summary>
        [AdminAuthorize("BaseContent", "Manage")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public virtual IList<PrevAndNextSimpleViewModel> GetPrevAndNextList(PageSearchParameters searchParameters, int contentId, int? nodeId, int? moldId)
        {

            FormatsearchParameters(searchParameters);
            var contenpermissionNodeIds = (List<int>)null;//List<int>内容管理范围（栏目）对应的ID集合
            // A given node takes precedence: moldId is cleared so GetOpenNodeIds looks up by node
            // only.
            if (nodeId > 0 || moldId > 0)
            {
                if (nodeId > 0)
                {
                    moldId = 0;
                }


                contenpermissionNodeIds = (contentNodeLogic.GetOpenNodeIds(nodeId, moldId).ToList());

            }
            else
            {
                // With neither node nor mold given, the MoldType member whose name equals the
                // TModel class name is used; Enum.Parse throws if no such member exists.
                var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                contenpermissionNodeIds = (contentNodeLogic.GetOpenNodeIds(nodeId, null, moldType).ToList());
            }



            Expression<Func<TModel, bool>> exp;

            //过滤内容状态
            Status[] includeStatus = {Status.Approve,
                    Status.ApproveWait,Status.PendingAudit,Status.Audit
                      };

            // Only these four statuses take part, so an item in any other status is not found in
            // the list and gets no neighbours.
            exp = it => includeStatus.Contains(it.Status);

            //内容管理范围()
            exp = exp.And(it => contenpermissionNodeIds.Contains(it.NodeId.Value));

            // The range expression is added only when at least one node ID exists; a single ID
            // uses the single-node overload, several use the array overload.
            if (contenpermissionNodeIds.Any())
            {
                exp = exp.And(contenpermissionNodeIds.Count == 1
                    ? Logic.ContentRangeExpression(contenpermissionNodeIds.First())
                    : Logic.ContentRangeExpression(contenpermissionNodeIds.ToArray()));
            }

            //设置模型内容列表规则
            var modelContentListRules = SetMoldContentListRules(searchParameters);
            // The model list rules, status bar rule and inputter rule are each added only when
            // their builder returns an expression; SetInputterRule takes searchParameters by ref
            // and may change it before the query runs.
            if (modelContentListRules != null)
            {
                exp = exp.And(modelContentListRules);
            }


            //状态筛选

            var typeExpress = Logic.SetStatusBarTypeRule(searchParameters);
            if (typeExpress != null)
            {
                exp = exp.And(typeExpress);
            }

            //录入员筛选
            var inputterExpress = Logic.SetInputterRule(ref searchParameters);
            if (inputterExpress != null)
            {
                exp = exp.And(inputterExpress);
            }

            var returnData = new List<PrevAndNextSimpleViewModel>();

            // Only IDs are fetched, in the query's order, and numbered 0, 1, 2 and so on; this
            // position, not the ID value, decides which items are neighbours.
            var dataQuery = Logic.GetManyWithSelector(searchParameters, exp, it=> new { it.ContentId })
                .ToList().Select((it, index) => new { it.ContentId, Index = index }).ToArray();

            // An empty result, or a contentId outside the filtered list, yields an empty list
            // rather than an error.
            if (!dataQuery.Any() || dataQuery.All(it => it.ContentId != contentId))
            {
                return returnData;
            }

            var baseIndex = dataQuery.First(it => it.ContentId == contentId).Index;
            // Keeps positions baseIndex-1 through baseIndex+1: with baseIndex 5 that is 4, 5 and
            // 6. At index 0 only 0 and 1 remain. The current item itself is always included.
            var dtatQuery2 = dataQuery
                .Where(it => it.Index >= baseIndex - 1 && it.Index < baseIndex + 2).ToArray();
            var linkContentIds = dtatQuery2.Select(it => it.ContentId).ToArray();

            // Full entities are reloaded by ID. Order carries each item's list position, so
            // callers can tell previous (lower) from next (higher).
            var dataList = Logic.GetMany(it => linkContentIds.Contains(it.ContentId)).ToList();

            #region

            foreach (var content in dataList)
            {
                var index = dtatQuery2.FirstOrDefault(it => it.ContentId == content.ContentId);
                if (index == null)
                    continue;
                var data = new PrevAndNextSimpleViewModel
                {
                    ContentId = content.ContentId,
                    Title = content.Title,
                    Order = index.Index,
                    Cover = content.FeaturedImage
                };

                // When the featured image is empty, the cover falls back by type: the first photo
                // of a Photo or Article, or the Photos value of a Video. MoldType is set only on
                // this fallback path.
                if (data.Cover.IsNullOrWhiteSpace())
                {
                    if (content is Photo photo)
                    {
                        data.MoldType = MoldType.Photo;
                        data.Cover = photo.PhotosListAsync?.FirstOrDefault()?.PhotoUrl;
                    }
                    else if (content is Article article)
                    {
                        data.MoldType = MoldType.Article;
                        data.Cover = article.PhotosList?.FirstOrDefault()?.PhotoUrl;
                    }
                    else if (content is Video video)
                    {
                        data.MoldType = MoldType.Video;
                        data.Cover = video.Photos;
                    }
                }

                returnData.Add(data);

            }

            #endregion

            return returnData;
        }

        #endregion

        /// <summary>
        /// 获取关联内容列表
        /// </summary>

        [AdminAuthorize("BaseContent", "Manage")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult GetListForRelatedContent(PageSearchParameters searchParameters)
        {
            FormatsearchParameters(searchParameters);

            //模型过滤
            searchParameters.Where.Rules.Remove(searchParameters.ShiftQueryRule("MoldId"));

            #region  获取栏目规则
            
            var noticeNode = searchParameters.ShiftQueryRule("NodeId");
            // The NodeId rule's Data is read with int.Parse, so a non-numeric value throws.
            var noticeNodeId = int.Parse(noticeNode.Data);

            #endregion

            Expression<Func<TModel, bool>> exp;

            // Candidates have status Approve, ApproveWait, or raw value 0 or 1, and have no
            // non-zero ActualContentId.
            exp = it => (it.Status == Status.Approve ||
                       it.Status == Status.ApproveWait ||
                       it.Status == 0 ||
                       (int)it.Status == 1) &&
                       (!it.ActualContentId.HasValue || it.ActualContentId == 0);

            //不显示本身
            var modelid = Convert.ToInt32(string.IsNullOrEmpty(Request.Get("noDisplayBaseMoldId")) ? "-1" : Request.Get("noDisplayBaseMoldId"));
            // A missing request value becomes -1, which turns the self-exclusion off.
            var contendId = Convert.ToInt32(string.IsNullOrEmpty(Request.Get("noDisplayContentId")) ? "-1" : Request.Get("noDisplayContentId"));
            if (modelid >= 0)
            {
                // Self-exclusion applies only when the MoldType named by noDisplayBaseMoldId
                // matches this controller's TModel. For example, the Article value on an Article
                // controller removes contendId from the results.
                if (((MoldType)modelid).ToString() == typeof(TModel).Name)
                {
                    exp = exp.And(it => it.ContentId != contendId);
                }
            }
           
            //如果没有栏目条件，直接忽略
            if (noticeNodeId > 0)
            {
                // The NodeId rule is taken out of the rule list; the node-set filter below stands
                // in for it.
                searchParameters.Where.Rules.Remove(noticeNode);

                //检索栏目
                var permissionNodeIds = contentNodeLogic.GetOpenNodeIds(noticeNodeId);

                if (permissionNodeIds.Any())
                {
                    exp = exp.And(it => permissionNodeIds.Contains(it.NodeId.Value));
                    exp = exp.And(permissionNodeIds.Length == 1
                        ? Logic.ContentRangeExpression(permissionNodeIds.First())
                        : Logic.ContentRangeExpression(permissionNodeIds));
                }
            }

            //ViewModel搜索

            var data = Logic.GetPagedListByComplexFilter(searchParameters, exp);

            data =Logic.ModifyInputterOfList(data);

            var result = GridResult.Create(data);

            // For unpaged requests the grid's paging data is reset to PageIndex 1 and PageCount 0.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }

            return result;
        }

    }
}

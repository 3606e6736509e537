/*
 * Two endpoints on the generic content controller. CleanSourceContent looks up an exchange
 * interface, finds the matching outbound copy of an article and deletes it; first, if no other
 * copies remain, it resets the original article's submitted and pushed flags. It logs every early
 * exit to file and still answers 200 OK. GetUserBrowseRecordList joins the current mini-program
 * user's browse records for this content type with approved articles, pages the result in memory
 * and returns it as JSON.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Logging;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 根据外站群接口Id和文章Id修改源数据的字段，使其变成普通文章
        /// </summary>
        /// <param name="contentId">文章Id</param>
        /// <param name="externalSiteId">外站群接口Id</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public OkResult CleanSourceContent([FromQuery] int contentId, [FromQuery] int externalSiteId)
        {
            // Non-positive ids are rejected before any lookup; like every exit here, this returns
            // an empty OK rather than an error status.
            if (contentId <= 0)
            {
                logger.AddFileLog($"根据外站群接口Id和文章Id修改源数据的字段，使其变成普通文章失败。数据id无效！\r\n contentId:{contentId}");
                return Ok();
            }
            if (externalSiteId <= 0)
            {
                logger.AddFileLog($"根据外站群接口Id和文章Id修改源数据的字段，使其变成普通文章失败。报送出去的外站群接口Id无效！\r\n externalSiteId:{externalSiteId}");
                return Ok();
            }
            var siteInterface = DataExchangeInterfaceLogic.GetEntity(x=>x.DataExchangeInterfaceId == externalSiteId);
            if (siteInterface == null)
            {
                logger.AddFileLog($"更新报送外站群数据节点相关字段失败,未找到数据！\r\n externalSiteId:{externalSiteId}");
                return Ok();
            }
            // A record qualifies only if its SiteInterfaceId equals the interface's id and NodeId,
            // ExternalSiteId, BelongSiteId and SourceSiteId are all null.
            var item = Logic.GetEntity(x => x.NodeId == null && x.SiteInterfaceId == siteInterface.DataExchangeInterfaceId && x.ExternalSiteId == null && x.ContentId == contentId && x.BelongSiteId==null && x.SourceSiteId==null);
           
            
            // No qualifying copy means nothing is deleted and nothing is logged.
            if (item == null)
            {
                return Ok();
            }

            //设置回原文章的是否报送和已提交状态
            var sourceEntity = Logic.GetEntity(x => x.ContentId == item.SourceId);
            if (sourceEntity!=null)
            {
                // Both flags must end up true before the source is reset: flagget checks records
                // pushed in from other site groups, signget checks other outbound copies.
                var flagget = false;
                var signget = false;
                //检查是否有其他站群报送文章，如果有跳过更新状态
                var others = Logic.GetMany(x => x.SourceId == sourceEntity.ContentId && !string.IsNullOrEmpty(x.SourceNodeDirectory) && x.SourceSiteId>0);

                // The check tolerates one such record, so 0 or 1 sets flagget and 2 or more leaves
                // it false.
                if (others == null || others.Count() <= 1)
                {
                    flagget = true;
                }

                // Runs before the delete below, so the copy being removed is excluded here.
                var list = Logic.GetMany(x => x.SourceId == sourceEntity.ContentId && x.ContentId != item.ContentId && x.NodeId == null && x.BelongSiteId == null && x.SourceSiteId == null && !string.IsNullOrEmpty(x.SentToTargetNodeDirectory) && x.SiteInterfaceId>0).ToList();

                if (!list.Any())
                {
                    signget = true;
                }

                if (flagget && signget)
                {
                    // The flags are cleared to null, not false.
                    sourceEntity.IsSubmited = null;
                    sourceEntity.IsPushed = null;
                    Logic.Update(sourceEntity);
                }
            }
            
            //最后删除
            Logic.Delete(item.ContentId);
            return Ok();
        }


        /// <summary>
        /// This action requires a mini-program user, whose id scopes the browse records below.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetUserBrowseRecordList(int pageIndex,
            int pageSize,
            string title = "",
            string keyword = "",
            int siteId=1,
            string orderBy = "CreateTime Desc")
        {
            int userId = WeixinMiniProgramContext.Current.User.UserId;
            var TypeName = typeof(TModel).Name;
            var method = new Func<UserBrowseRecord, TModel, ContentRecordViewModel>((r,x) => new ContentRecordViewModel
            {
                ContentId = x.ContentId,
                Title = x.Title,
                CreateTime = r.CreateTime
            });

            MoldType? type = null;
            // If the model type's name is not a MoldType member, TryParse leaves TypeVal at the
            // enum's default value, and the filter then uses that value.
            Enum.TryParse<MoldType>(TypeName,out var TypeVal);
            type = TypeVal;
            Expression<Func<UserBrowseRecord, bool>> predicate = PredicateBuilder.True<UserBrowseRecord>();
            predicate = predicate.And(x =>  x.SiteId == siteId && x.UserId == userId&& x.MoldType == type);
            var articlePredicate = PredicateBuilder.True<TModel>();
            articlePredicate = articlePredicate.And(x => x.Status == Status.Approve);
            if (!string.IsNullOrEmpty(title))
            {
                articlePredicate = articlePredicate.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                articlePredicate = articlePredicate.And(r => r.Keyword.Contains(keyword));
            }
            // All approved articles matching title and keyword are loaded into memory before the
            // join.
            var articles = Logic.GetMany(articlePredicate).ToList();
            // orderBy is passed straight to the service as a string, e.g. "CreateTime Desc".
            var userContents = UserBrowseRecordService.GetMany(predicate, orderBy)
                .AsEnumerable();
            // This is an inner join on ContentId. It drops records with no matching approved
            // article, gives one row per record when an article was viewed more than once, and
            // keeps the browse records' order.
            var recordJoin = userContents.Join(articles, records => records.ContentId,
                articles => articles.ContentId, method);
            // Paging runs over the in-memory join, and its full count is passed as the total.
            var list = new PagedList<ContentRecordViewModel>(recordJoin.AsQueryable(), pageIndex, pageSize, recordJoin.Count());
            // ContentRouteUrl, LinkUrl, MoldId, NodeName and FeaturedImage are never assigned by
            // the join selector, so they keep the view model's initial values.
            var pageList = list.Select(r => new
            {
                 r.ContentId,
                 r.Title,
                 r.CreateTime,
                 r.ContentRouteUrl,
                 r.LinkUrl,
                 r.MoldId,
                 r.NodeName,
                 r.FeaturedImage
            }).ToList();
            return JsonSuccessPageResult(pageList, list.PageCount, list.TotalItemCount);
        }

        
    }
}

/*
 * Handles mini-program user actions on content of the controller's content type. It toggles a
 * favorite and keeps the content's Favorites counter in step, reports whether the current user has
 * liked or favorited an item, and draws a random article list from the user's subscribed nodes
 * that prefers items published in the last three days. In the favorite and like lookups, the
 * content type's class name is parsed into a MoldType so that records stay separate per content
 * type. It also offers helpers that load approved content from a comma-separated id list, resolve
 * a node's mold type and read whether a data exchange interface allows pushing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using static DradeZo.Modules.ContentManage.Business.ContentApiValidationHelper;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>

    {
        #region 文章收藏      
        /// <summary>
        /// 文章收藏
        /// </summary>
        /// <param name="userRecord"></param>
        /// <returns></returns>
        [HttpPost]
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult AddFavoritesRecord(UserRecordViewModel userRecord)
        {
            // A missing request body is rejected before any lookup, so the later ContentId and
            // SiteId reads never see null.
            if (userRecord == null)
            {
                return JsonFailedResult(WebApiStatusCode.FavoritesArticleInvalid);//文章相关信息没有获得
            }
            // The user id comes from the authenticated mini-program context, not from the request,
            // so a caller can only toggle their own favorites; the user must still exist in the
            // user provider.
            int userId = WeixinMiniProgramContext.Current.User.UserId;
            IUser userInfo =userProvider.GetUserByUserId(userId);
            if (userInfo == null)
            {
                return JsonFailedResult(WebApiStatusCode.UserInvalidId);//未找到对应的用户信息
            }
            string moldName = typeof(TModel).Name;
            // Enum parsing by type name; if the name does not match a MoldType member, moldType
            // keeps the enum's default value and records are keyed with that.
            MoldType.TryParse(moldName,out MoldType moldType);
            // The content must exist before a record is added or removed, so the counter update
            // below always finds an entity to modify.
            if (!contentBaseService.Exists(r => r.ContentId== userRecord.ContentId))
            {
                return JsonFailedResult(WebApiStatusCode.ContentInvalidId);//文章不存在
            }
            UserFavoritesRecordService userFavoritesRecordService = UserFavoritesRecordService;
            // The key is user, content, site and mold type together; an existing match means this
            // call is an "unfavorite", otherwise it is a new favorite.
            UserFavoritesRecord favoritesRecord = userFavoritesRecordService.GetEntity(r => r.UserId == userId && r.ContentId == userRecord.ContentId && r.SiteId == userRecord.SiteId && r.MoldType == moldType);
            if (favoritesRecord!=null)
            {
                userFavoritesRecordService.DeleteFavoritesRecord(favoritesRecord.Id);
                //删除后把收藏数量-1 
                TModel content=contentBaseService.GetEntity(x => x.ContentId == userRecord.ContentId);
                // The decrement is clamped at zero: Favorites 5 becomes 4, 1 becomes 0, and 0
                // stays 0 instead of going negative.
                content.Favorites = content.Favorites > 1 ? content.Favorites - 1 : 0;
                contentBaseService.Modify(content);
                return JsonSuccessResult(new
                {
                    isfavorites=false
                }, "取消收藏成功。");//取消收藏成功
            }
            // No existing record was found, so a new one is built with the same four key fields
            // used in the lookup above, so that the next call finds it and toggles it off.
            UserFavoritesRecord post = new UserFavoritesRecord()
            {
                ContentId = userRecord.ContentId,
                MoldType = moldType,
                SiteId = userRecord.SiteId,
                UserId = userId,
                CreateTime=DateTime.Now
            };
            userFavoritesRecordService.Add(post);
            //添加数据后把收藏数量+1
            TModel tModel = contentBaseService.GetEntity(x => x.ContentId == userRecord.ContentId);
            // The counter is re-read after the record is added and then incremented by one, so
            // each successful add raises Favorites by exactly one.
            tModel.Favorites = tModel.Favorites+ 1;
            contentBaseService.Modify(tModel);
            return JsonSuccessResult(new
            {
                isfavorites = true
            }, "收藏成功。");//收藏成功
        }
        #endregion

        #region 获取文章点赞和收藏记录       
        /// <summary>
        /// 获取文章点赞和收藏记录
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetUserLikeAndFavorite(int contentId, int siteId = 1)
        {
            // Both flags start false and are only set by the existence checks, so the response
            // always carries both keys.
            bool isLike = false;
            bool isFavorites = false;
            // Content id is validated before site id, and the first failing check's status code
            // and message are returned unchanged.
            var contentIdResult = CheckContentId(contentId);
            if (!contentIdResult.Result)
            {
                return JsonFailedResult(contentIdResult.StatusCode, contentIdResult.Message);
            }
            var siteIdResult = CheckSiteId(siteId);
            if (!siteIdResult.Result)
            {
                return JsonFailedResult(siteIdResult.StatusCode, siteIdResult.Message);
            }
            int userId = WeixinMiniProgramContext.Current.User.UserId;
            AesHelper aesHelper = new AesHelper();
            string moldName = typeof(TModel).Name;
            MoldType.TryParse(moldName, out MoldType moldType);
            UserLikesRecordService userLikesRecordService = UserLikesRecordService;
            // Likes and favorites are checked with the same user, content, site and mold type key
            // used when favorites are toggled.
            isLike = userLikesRecordService.Exists(r => r.UserId == userId && r.ContentId == contentId && r.SiteId == siteId && r.MoldType == moldType);
            UserFavoritesRecordService userFavoritesRecordService = UserFavoritesRecordService;
            isFavorites = userFavoritesRecordService.Exists(r => r.UserId == userId && r.ContentId == contentId && r.SiteId == siteId && r.MoldType == moldType);

            return JsonSuccessResult(new
            {
                isLike = isLike,
                isFavorites = isFavorites,               
            });
        }
        #endregion

        #region 获取文章随机记录        
        /// <summary>
        /// 获取订阅中的随机的文章记录
        /// </summary>
        /// <param name="count">随机条数</param>
        /// <returns></returns>
        [HttpGet]
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetRandomArticleList(int count)
        {
            // Zero or negative counts are rejected up front; positive counts go on to the
            // pool-and-split logic below.
            if (!(count > 0))
            {
                return JsonFailedResult(WebApiStatusCode.ContentInvalidCount);//数量参数无效
            }
            int userId = WeixinMiniProgramContext.Current.User.UserId;
           UserNodeSubscribeService userNodeSubscribeService= UserNodeSubscribeService;
           // The identifiers of every node the user subscribes to are joined with commas to form
           // the node filter for the content query.
           var result = userNodeSubscribeService.GetUserSubscribeList(userId).Select(x => x.Node.Identifier);
           string nodeIdentifier  = string.Join(",", result);
            // Candidates from the subscribed nodes are fetched ordered by PublishTime descending,
            // so the pool holds the newest matching items.
            var contentList = contentBaseService.WeiXinGetList(nodeIdentifier,10, true, false,"PublishTime desc");

            #region 获取随机记录 暂时为10条
            var articles = contentList.ToList();
            #endregion

            #region 加权随机，越是新发布的生成随机的机率越大
            var list = new List<TModel>();
            var olderArticles = new List<TModel>();
            var dateTime = DateTime.Now;
            // Each candidate goes into exactly one bucket: recent if now is no later than
            // PublishTime plus three days (published 2 days ago is recent, 4 days ago is older).
            foreach (var item in articles)
            {
                if (dateTime <= item.PublishTime.AddDays(3))
                {
                    list.Add(item);
                }
                else
                {
                    olderArticles.Add(item);
                }
            }
            // With enough recent items, only recent ones are returned: the list is shuffled by
            // ordering on a fresh Guid per item, then the first count are taken.
            if (list.Count() >= count)
            {
                // Image paths are turned into absolute URLs and stay null when missing, Intro is
                // stripped of HTML, and an empty ExtendContent becomes an empty JObject instead of
                // being parsed.
                var randomArticles = list.OrderBy(r => Guid.NewGuid()).Take(count).Select(r => new
                {
                    ContentId = r.ContentId,
                    NodeId = r.NodeId,
                    FeaturedImage = r.Node.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.Node.FeaturedImage)),//节点缩略图
                    Title = r.Title,
                    NodeName = r.Node.NodeName,
                    MoldId = r.Node.MoldId,
                    LinkUrl = r.LinkUrl,
                    Intro = r.Intro.RemoveHtml(),
                    ContentFeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),//内容缩略图
                    Hits = r.Hits,
                    PublishTime = r.PublishTime,
                    ExtendContent = r.ExtendContent== string.Empty? new JObject() : ConverJson(r.ExtendContent)
                }).ToList<object>();
                return JsonSuccessResult(randomArticles);
            }
            else
            {
                //加权随机取3天内发布的文章，与第三天前发布的文章
                var items = olderArticles.OrderBy(r => Guid.NewGuid()).Take(count - list.Count()).ToList();
                // All recent items are kept and padded with randomly chosen older ones: count 5
                // with 2 recent and 8 older gives 2 recent plus 3 older, with the recent ones
                // first and unshuffled.
                foreach (var entity in items)
                {
                    list.Add(entity);
                }
                // If the pool holds fewer than count items in total, Take just returns what is
                // left, so the response can be shorter than requested.
                var randomArticles = list.Select(r => new
                {
                    ContentId = r.ContentId,
                    NodeId = r.NodeId,
                    FeaturedImage = r.Node.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.Node.FeaturedImage)),//节点缩略图
                    Title = r.Title,
                    NodeName = r.Node.NodeName,
                    MoldId = r.Node.MoldId,
                    LinkUrl = r.LinkUrl,
                    Intro = r.Intro.RemoveHtml(),
                    ContentFeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),//内容缩略图
                    Hits = r.Hits,
                    PublishTime = r.PublishTime,
                    ExtendContent = r.ExtendContent == string.Empty ? new JObject() : ConverJson(r.ExtendContent)
                }).ToList<object>();
                // Both branches project to the same anonymous shape, so clients see one format
                // however the list was filled.
                return JsonSuccessResult(randomArticles);
            }
            #endregion
        }
        #endregion

        #region 获取相关内容系列
        /// <summary>
        /// 根据相关内容系列获取相关内容列表
        /// </summary>
        /// <param name="generalIds"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public List<TModel> GetRelatedContentListByGeneralIds(string generalIds)
        {
            // Every comma-separated entry must be an integer; an empty or non-numeric entry makes
            // int.Parse throw, and a null string fails at Split.
            var generalIdlist = Array.ConvertAll<string, int>(generalIds.Split(','), s => int.Parse(s)).ToList();
            // Only content with Approve status is returned, so listed ids that are unapproved or
            // absent are silently left out.
            return Logic.GetMany(c => generalIdlist.Contains(c.ContentId) && c.Status == Status.Approve).ToList();
        }
        #endregion

        #region 获取数据交换接口对应的栏目信息
        /// <summary>
        /// 获取数据交换接口对应的栏目信息
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <returns></returns>
        [WebApiAuthorizeAttribute]
        [DisableValidateAntiForgeryToken]
        public MoldType? GetContentMoldType(int dataExchangeInterfaceId, int nodeId)
        {
            // A non-positive node id returns null without touching the database.
            if (!(nodeId > 0))
            {
                return null;
            }
           Node node = nodeLogic.GetEntity(nodeId);
            if (node == null)
            {
                return null;
            }
            // A node with no MoldId is looked up with 0; if no mold matches, the null-conditional
            // access returns null instead of throwing.
            var mold = contentMoldService.GetEntity(node.MoldId.GetValueOrDefault());
            return mold?.MoldType; 
        }
        #endregion

        #region 是否推送到信息中心
        /// <summary>
        /// 是否推送到信息中心
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <returns></returns>
        [WebApiAuthorizeAttribute]
        [DisableValidateAntiForgeryToken]
        public bool GetDataExchangeInterfaceAllowPush(int dataExchangeInterfaceId)
        {
            // A non-positive interface id is treated as "push not allowed".
            if (!(dataExchangeInterfaceId > 0))
            {
                return false;
            }
            var result = DataExchangeInterfaceLogic.GetEntity(x=>x.DataExchangeInterfaceId== dataExchangeInterfaceId);
            // A missing interface also yields false, so callers only get true when the stored
            // AllowPush flag is set.
            return result?.AllowPush ?? false;
        }
        #endregion
    }
}

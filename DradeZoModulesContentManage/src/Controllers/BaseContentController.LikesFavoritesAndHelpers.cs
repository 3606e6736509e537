/*
 * Implements the front-end like and favorite toggles for one content type, plus helpers that
 * derived content controllers use to prepare views and check permissions. AjaxAddLike and
 * AjaxAddFavorite share one sequence: confirm the content exists, derive a MoldType from the
 * model's class name, find the user's record by user, content, site and MoldType, then add or
 * delete that record and adjust the matching counter on the content entity. AjaxGetLikeAndFavorite
 * reads the same records without changing them. The remaining helpers put data sources, metadata
 * and extend fields where views can read them, and resolve page numbers, thumbnail URLs and edit
 * rights.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using NodeStatus = DradeZo.Modules.ContentManage.Models.NodeStatus;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 内容模块基础控制类。
    /// </summary>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
        where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        #region Public：前台

        /// <summary>
        /// 获取Ajax点赞的结果
        /// </summary>
        [UserLoginAuthentication]
        [DisableValidateAntiForgeryToken]
        public virtual ActionResult AjaxAddLike(int contentId, bool removeLike = false)
        {
            // Callers get JSON with Status 0 on success and Status 1 with a message otherwise;
            // every branch below follows that convention.
            var currentUserId = userProvider.GetCurrentUserId();
            var isExists = contentBaseService.Exists(r => r.ContentId == contentId);

            if (!isExists)
            {
                return Json(new { Status = 1, Message = "该内容未发布，无法点赞。" });
            }

            MoldType moldType;
            var classname = typeof(TModel).Name;
            // MoldType is matched to TModel's class name. If the name is not a MoldType member,
            // TryParse leaves moldType at the enum's default value, and records are still stored
            // and queried with that value.
            Enum.TryParse(classname, out moldType);
            // A record is scoped by user, content, site and MoldType, so the same content id under
            // another site or mold counts as a separate like.
            var myRecord = UserLikesRecordService.GetEntity(r => r.UserId == currentUserId && r.ContentId == contentId && r.SiteId == SiteContext.Current.SiteId && r.MoldType == moldType);

            if (removeLike)
            {
                if (myRecord == null)
                {
                    return Json(new { Status = 1, Message = "您没有点赞过这篇内容。" });
                }
                // The record is deleted first, then the counter is changed through a separate
                // read-modify-write of the content entity.
                UserLikesRecordService.Delete(myRecord.Id);
                var model = this.contentBaseService.GetEntity(contentId);
                // The decrement has no lower bound here, unlike the favorite counter.
                model.Likes -= 1;
                this.contentBaseService.Modify(model);

                return Json(new { Status = 0, Message = "取消点赞成功。" });
            }

            // A like is only added when no record exists, so calling the action twice gives
            // "already liked" the second time and the counter rises once.
            if (myRecord == null)
            {
                var record = new UserLikesRecord()
                {
                    ContentId = contentId,
                    MoldType = moldType,
                    SiteId = SiteContext.Current.SiteId,
                    UserId = currentUserId,
                    CreateTime = DateTime.Now
                };
                this.UserLikesRecordService.Add(record);
                var model = this.contentBaseService.GetEntity(contentId);
                model.Likes += 1;
                this.contentBaseService.Modify(model);

                return Json(new { Status = 0, Message = "点赞成功。" });
            }

            return Json(new { Status = 1, Message = "您已点赞过这篇内容。" });
        }

        /// <summary>
        /// 获取Ajax收藏的结果
        /// </summary>
        [UserLoginAuthentication]
        [DisableValidateAntiForgeryToken]
        public virtual ActionResult AjaxAddFavorite(int contentId, string isFavorite)
        {
            var currentUserId = userProvider.GetCurrentUserId();

            var isExists = contentBaseService.Exists(r => r.ContentId == contentId);
            if (isExists == false)
            {
                return Json(new { Status = 1, Message = "该内容未发布，无法收藏。" });
            }

            MoldType moldType;
            var classname = typeof(TModel).Name;
            Enum.TryParse(classname, out moldType);

            var resultService = UserFavoritesRecordService;
            // The flag is compared as the exact string "true"; any other value, including null or
            // "True", takes the add branch below.
            if (isFavorite == "true")
            {
                var record = resultService.GetEntity(r => r.UserId == currentUserId && r.ContentId == contentId && r.SiteId == SiteContext.Current.SiteId && r.MoldType == moldType);
                if (record != null)
                {
                    resultService.DeleteFavoritesRecord(record.Id);
                    var model = contentBaseService.GetEntity(contentId);
                    // The decrement is floored at zero: a stored count of 0 stays 0, while 5
                    // becomes 4.
                    model.Favorites = model.Favorites > 0 ? (model.Favorites - 1) : 0;
                    contentBaseService.Modify(model);

                    return Json(new { Status = 0, Message = "取消收藏成功。" });
                }

                return Json(new { Status = 1, Message = "您没有收藏过这篇内容。" });
            }

            // Same scoped lookup as the removal branch; a missing record means the user has not
            // favorited this content yet.
            var myRecord = resultService.GetEntity(r => r.UserId == currentUserId && r.ContentId == contentId && r.SiteId == SiteContext.Current.SiteId && r.MoldType == moldType);
            if (myRecord == null)
            {
                var record = new UserFavoritesRecord()
                {
                    ContentId = contentId,
                    MoldType = moldType,
                    SiteId = SiteContext.Current.SiteId,
                    UserId = currentUserId,
                    CreateTime = DateTime.Now
                };
                resultService.Add(record);
                var model = contentBaseService.GetEntity(contentId);
                model.Favorites += 1;
                contentBaseService.Modify(model);

                return Json(new { Status = 0, Message = "收藏成功。" });
            }

            return Json(new { Status = 1, Message = "您已收藏过这篇内容。" });
        }

        /// <summary>
        /// 获取内容的点赞和收藏情况
        /// </summary>
        [HttpGet]
        public JsonResult AjaxGetLikeAndFavorite(int contentId)
        {
            var currentUserId = userProvider.GetCurrentUserId();
            bool isLike = false;
            bool isFavorite = false;
            // Users without a positive id skip both queries, so the result is IsLike false and
            // IsFavorite false.
            if (currentUserId > 0)
            {
                MoldType moldType;
                var classname = typeof(TModel).Name;
                // The mold is derived the same way as in the toggle actions, so this read matches
                // the records they write.
                Enum.TryParse(classname, out moldType);

                var likesService = UserLikesRecordService;
                var isLikeRecord = likesService.Exists(r => r.UserId == currentUserId && r.ContentId == contentId && r.SiteId == SiteContext.Current.SiteId && r.MoldType == moldType);
                if (isLikeRecord)
                {
                    isLike = true;
                }

                var favoriteService = UserFavoritesRecordService;
                var isFavoriteRecord = favoriteService.Exists(r => r.UserId == currentUserId && r.ContentId == contentId && r.SiteId == SiteContext.Current.SiteId && r.MoldType == moldType);
                if (isFavoriteRecord)
                {
                    isFavorite = true;
                }
            }

            var result = new { IsLike = isLike, IsFavorite = isFavorite };
            return Json(result);
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        /// <param name="contentId"></param>
        [HttpGet]
        public JsonResult DeleteViewCache(int contentId)
        {
            //访问删除缓存api 的 
            string ip = Foundation.Web.IPHelper.GetClientIP();
            // The whole configured value is compared with the client IP as one string. An empty
            // setting rejects every caller, and a value holding several addresses would only match
            // a client IP equal to that entire text.
            string whiteIP = Foundation.Config.BaseConfig<IPLimitDeleteContentViewCacheApiConfig>.Instance.IPWhiteList;
            if (string.IsNullOrEmpty(whiteIP) || ip != whiteIP)//如果IP为NULL 或 请求的IP不等于 配置 的IP
            {
                return Json(new { error = "此IP被限定访问。" });
            }

            // The cache is cleared for TModel's content type and the given id only after the IP
            // check passes.
            baseContentLogicHelper.DeleteContentCache<TModel>(contentId);
            return Json(new { status = "success" });
        }
        #endregion Public：前台

        #region Internal

        /// <summary>
        /// 创建模型的实例。
        /// </summary>
        internal virtual TModel InitModel()
        {
            // Because of the new() constraint, this is the same as calling the parameterless
            // constructor. Derived controllers can override it to pre-fill defaults.
            return Activator.CreateInstance<TModel>();
        }

        #endregion Internal

        #region Protected Members

        /// <summary>
        /// 作用Insert、Update页，设置数据源，供模块化系列自定义标签（Input）调用。
        /// </summary>
        protected void InjectDataSource<TProperty>(
            Expression<Func<TModel, TProperty>> expression,
            System.Collections.IEnumerable dataSource)
        {
            // The key is derived from the property expression, so the Input tag can look up the
            // same key from its own expression for that property.
            string key = DataSourceHelper.GetDataSourceViewDataKey<TModel, TProperty>(expression);
            ViewData[key] = dataSource;
        }

        /// <summary>
        /// 作用Insert、Update页，设置动态的属性选项，供模块化系列自定义标签（Input）调用。
        /// </summary>
        protected void InjectPropertyDynamicMetadata<TProperty>(
            Expression<Func<TModel, TProperty>> expression,
            DynamicPropertySetting dynamicPropertySetting)
        {
            string key = DynamicMetadataHelper
                .GetMetadataKeyForProperty<TModel, TProperty>(expression);
            // HttpContext.Items lives only for the current request, so this setting must be
            // injected on each request that renders the page.
            HttpContext.Items[key] = dynamicPropertySetting;
        }

        /// <summary>
        /// 获取<typeparamref name="type"/>类型的显示名称。
        /// </summary>
        protected string GetModelDisplayName(Type type)
        {
            // Metadata is requested for the type itself, with no model instance.
            var modelMetadata = DradeZo.Foundation.Compatible.ModelMetadataProviders.Current.GetMetadataForType(null, type);
            if (modelMetadata == null)
            {
                return string.Empty;
            }
            // If the type declares no display name, this can still return null rather than the
            // empty string.
            return modelMetadata.DisplayName;
        }

        /// <summary>
        /// 详细页前置操作。
        /// </summary>
        protected void OnDetailsExecuting(TModel model)
        {
            // model.NodeId and the node's MoldId must have values; Value throws
            // InvalidOperationException if either is null.
            Node node = nodeLogic.GetEntity(model.NodeId.Value);
            var extendFieldList = contentManageExtendFieldService.GetContentExtendFields(node.MoldId.Value).ToList();
            // The extend field definitions come from the node's mold. They are injected into the
            // request, then used to fill model.ExtendContentObject from the stored ExtendContent.
            contentExtendFieldLogic.InjectExtendFieldList(extendFieldList, HttpContext);
            model.ExtendContentObject.InitExtendContent(extendFieldList, model.ExtendContent);
            InjectDataSource("ExtendFieldList", extendFieldList);
        }

        /// <summary>
        /// 获取当前页码。
        /// <para>
        /// 后台管理页面为“列表页”时，可使用该方法，按URL 路径数据段中的pageid(Key)获取当前页码；
        /// 非后台管理页面为“列表页”时，由于TagLib 没有传递pageid 参数，该方法会从querystring 中读取。
        /// </para>
        /// </summary>
        /// <returns></returns>
        protected int GetPageId()
        {
            // The query string wins over route data. For example, ?pageid=3 gives 3, while a route
            // value of "2" is used only when the query value is null or empty.
            var pageIdStr = HttpRequestBaseExtension.Query(HttpContext.Request, "pageid");
            if (string.IsNullOrEmpty(pageIdStr))
            {
                pageIdStr = Microsoft.AspNetCore.Routing.RoutingHttpContextExtensions.GetRouteData(HttpContext).Values["pageid"]?.ToString();
            }
            // With no value in either place the result is 1. A non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            return pageIdStr == null ? 1 : Convert.ToInt32(pageIdStr);
        }

        /// <summary>
        /// 获取缩略图路径Url。
        /// </summary>
        protected string GetFeaturedImageUrl(TModel model)
        {

            // The URL is built first and only replaced when FeaturedImage is empty. In that case
            // external-link content gets the link icon and all other content gets the default 16x9
            // picture.
            string thumbnailUrl = PathHelper.GetContentUrlAsync(model.FeaturedImage);
            if (string.IsNullOrEmpty(model.FeaturedImage))
            {
                if (!string.IsNullOrEmpty(model.LinkUrl))
                {
                    thumbnailUrl = "/Admin/Content/ContentManage/img/icon-link.jpg";
                }
                else
                {
                    thumbnailUrl = "/Admin/Content/Base/img/default_pic_16x9.jpg";
                }
            }
            return thumbnailUrl;
        }

        /// <summary>
        /// 修改、删除内容的权限
        /// </summary>
        /// <param name="model">当前内容对象。</param>
        /// <param name="checkOwner">是否检查发布会员与当前会员的一致性。如用于创建副本的判断，则不检查。</param>
        /// <returns></returns>
        protected bool HasEditPermission(TModel model, bool checkOwner = true)
        {
            // && binds tighter than ||, so editing is refused when the model is null, when
            // checkOwner is set and the owner differs from the current user, when ActualContentId
            // is above 0, or when the content is archived.
            if (model == null || checkOwner && model.UserId != userProvider.GetCurrentUserId() || model.ActualContentId.HasValue && model.ActualContentId > 0 || model.Archived)
            {
                return false;
            }

            #region 栏目判断
            var siteId = SiteContext.Current.SiteId;
            // The node is looked up within the current site, so a node id from another site counts
            // as missing and denies permission.
            Node node = nodeService.GetEntity(n => n.SiteId == siteId && n.NodeId == model.NodeId);
            if (node == null)
            {
                return false;
            }

            // The node must be Open, not archived, and must not have IsParentAndContentChangeless
            // set before the user group's submission right is checked.
            if (node.NodeStatus != NodeStatus.Open || node.Archived || node.IsParentAndContentChangeless)
            {
                return false;
            }
            //内容栏目用户组投稿权限判断
            if (!CheckUserGroupSubmission(node))
            {
                return false;
            }
            #endregion

            return true;
        }
        #endregion Protected Members
    }
}

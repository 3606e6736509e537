/*
 * Serves the member-centre pages of content management. The like, favourite, browse-record and
 * comment list actions load no records themselves: they set ViewBag values (node identifier,
 * filter values, a paging URL pattern and page metas) and return a named view. The home and
 * subscription pages take their view path from UserManageConfig and fall back to a built-in
 * template path when the configured one is null or empty. Saving subscriptions goes through
 * UserNodeSubscribeService and answers with JSON. Advanced search is marked AllowAnonymous and
 * takes its view path from the content mold record.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using MediatR;
using DradeZo.Foundation.Config;
using Microsoft.Extensions.Caching.Memory;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 内容管理 会员中心控制器
    /// </summary>
    [LicensedModule("ContentManage")]//控制器级别授权检查
    [Area("ContentManage")]
    [UserLoginAuthentication]
    public class HomeController : FrontController
    {
        private readonly UserNodeSubscribeService userNodeSubscribeService;
        private readonly ContentMoldService contentMoldService;
        private readonly ArticleExtend articleExtend;
        /// <summary>
        /// The power cache and logger are passed only to the FrontController base; the three
        /// services are kept in fields for the actions below.
        /// </summary>
        public HomeController(UserNodeSubscribeService userNodeSubscribeService, ContentMoldService contentMoldService, IPowerCache powerCache, ILogger<HomeController> logger, ArticleExtend articleExtend)
            : base(powerCache, logger)
        {
            this.userNodeSubscribeService = userNodeSubscribeService;
            this.contentMoldService = contentMoldService;
            this.articleExtend = articleExtend;
        }


        /// <summary>
        /// 会员中心点赞列表。
        /// </summary>
        [HttpGet]
        public ActionResult MyLikeList(string mold = "Article", string title = null)
        {
            ViewBag.NodeIdentifier = "MyLikeList";
            ViewBag.Title = title;
            ViewBag.Mold = mold;
            // Builds the pager link from the current action name in lower case, so MyLikeList
            // gives "/user/mylikelist?pageid={pageid}"; the "{pageid}" token stays literal in the
            // string.
            ViewBag.PagingUrl = "/user/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            
            return View("会员中心点赞列表");
        }

        /// <summary>
        /// 会员中心收藏列表。
        /// </summary>
        [HttpGet]
        public ActionResult MyFavoriteList(string mold = "Article", string title = null)
        {
            ViewBag.NodeIdentifier = "MyFavoriteList";
            ViewBag.Title = title;
            ViewBag.Mold = mold;
            ViewBag.PagingUrl = "/user/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            
            return View("会员中心收藏列表");
        }

        /// <summary>
        /// 会员中心浏览记录列表。
        /// </summary>
        [HttpGet]
        public ActionResult MyBrowseRecordList(string mold = "Article", string title = null)
        {
            ViewBag.NodeIdentifier = "MyBrowseRecordList";
            ViewBag.Title = title;
            ViewBag.Mold = mold;
            ViewBag.PagingUrl = "/user/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            
            return View("会员中心浏览记录列表");
        }

        /// <summary>
        /// 会员中心评论列表。
        /// </summary>
        [HttpGet]
        public ActionResult MyCommentList(string content = null)
        {
            // Unlike the other list actions, this one takes a content filter instead of mold and
            // title, and its view name does not follow the action name.
            ViewBag.NodeIdentifier = "MyCommentList";
            ViewBag.Content = content;
            ViewBag.PagingUrl = "/user/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            
            return View("会员中心评论记录列表");
        }

        /// <summary>
        /// 会员管理-》会员中心首页。
        /// </summary>
        [HttpGet]
        public ActionResult MyHome()
        {
            ViewBag.NodeIdentifier = "MyHome";

            // Both null and empty config values fall back to the built-in personalised home
            // template; any other value is used unchanged as the template path.
            var path = string.IsNullOrEmpty(UserManageConfig.Instance.UserCustomPageViewPath) ?
                "_Common/ContentManage/Home/我的个性化首页.cshtml" :
                UserManageConfig.Instance.UserCustomPageViewPath;
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            return TemplateView(path);
        }
        /// <summary>
        /// 会员管理-》微信小程序会员中心首页。
        /// </summary>
        [WeixinMiniProgramUserCommonAuthorize]
        [HttpGet]
        public ActionResult WeiXinMyHome()
        {
            ViewBag.NodeIdentifier = "WeiXinMyHome";
            // Same view choice as MyHome, but no page metas are put in ViewBag, and access goes
            // through the mini program authorize attribute as well as the class-level login check.
            var path = string.IsNullOrEmpty(UserManageConfig.Instance.UserCustomPageViewPath) ?
                "_Common/ContentManage/Home/我的个性化首页.cshtml" :
                UserManageConfig.Instance.UserCustomPageViewPath;
            return TemplateView(path);
        }


        /// <summary>
        /// 订阅栏目管理。
        /// </summary>
        [HttpGet]
        public ActionResult SubscribeManage()
        {
            // Uses its own config setting, UserNodeSubscribeViewPath, with the same fallback rule
            // as the home pages.
            var path = string.IsNullOrEmpty(UserManageConfig.Instance.UserNodeSubscribeViewPath) ?
                "_Common/ContentManage/Home/订阅栏目管理.cshtml" :
                UserManageConfig.Instance.UserNodeSubscribeViewPath;
            return TemplateView(path);
        }

        /// <summary>
        /// 保存栏目订阅。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxSubscribeManage(string nodeIds, int sId)
        {
            string msg;
            // nodeIds and sId go to the service unchanged; msg is filled by the service and sent
            // back only when the save fails.
            var flag = userNodeSubscribeService.SaveUserNodeSubscribe(nodeIds, sId, out msg);
            if (flag)
            {
                // Status 0 means success with an empty obj; status -1 means failure and puts the
                // service message in obj.
                return Json(new { status = 0, msg = "保存成功", obj = string.Empty });
            }
            return Json(new { status = -1, msg = "保存失败", obj = msg });
        }

        /// <summary>
        /// 高级搜索选择模型。
        /// </summary>
        /// <param name="modelId">模型id</param>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult AdvancedSearch(int modelId)
        {
            var item = contentMoldService.GetEntity(m => m.MoldId == modelId);
            // Both a missing mold and a mold whose AdvancedSearchViewPath is null, empty or
            // whitespace end in 404, so a mold only gets a search page once that path is set.
            if (item != null && !string.IsNullOrWhiteSpace(item.AdvancedSearchViewPath))
            {
                ViewBag.DefaultPageTitle = "高级搜索";
                return TemplateView(item.AdvancedSearchViewPath);
            }
            else
            {
                return NotFound();
            }
        }
    }
}

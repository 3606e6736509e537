/*
 * Partial part of the article service that builds slide-show JSON for picture articles, decides
 * whether the signed-in user still has articles to sign for, and provides query filters and paging
 * helpers. The signin part reads the current user and site from SiteContext.Current and the
 * request and response cookies from HttpContextTemp.Current. GetSigninArticleNum first checks a
 * PowerCache list built by InitAllUserIdHasNotSigninArticle, then keeps its count in cookies for
 * one minute. AnalyzeIllustrated and AnalyzeKeyword return null when their parameter does not
 * apply, while AnalyzeDepartment and GetSelectorByTagNames return the selector unchanged, so
 * callers must handle both conventions.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.EntityFrameworkCore;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;


namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文档/文章模块数据层
    /// </summary>
    public partial class ArticleService : ContentBaseService<Models.Article>
    {
        /// <summary>
        /// 获得指定文章的上下张图片的显示Html
        /// </summary>        
        /// <returns></returns>
        public IHtmlContent GetSlideDataHtml(Article model, string defaultImgUrl)
        {
            // PrevAndNext gives a list whose index 0 is taken as the previous article and index 1
            // as the next. Either may be null, and then its button stays hidden and keeps the
            // default image.
            var list = PrevAndNext(model);
            var prveArticle = list[0];
            var nextArticle = list[1];
            var prveImgUrl = defaultImgUrl;
            var nextImgUrl = defaultImgUrl;
            var prvShow = false;
            var nextShow = false;
            // The article at index 1 drives PreButton (prvShow, prveImgUrl) and the one at index 0
            // drives NextButton. Only the first photo of each neighbour is used.
            if (nextArticle != null)
            {
                if (nextArticle.PhotosList != null && nextArticle.PhotosList.Count > 0)
                {
                    prveImgUrl = pathHelper.GetContentUrl(nextArticle.PhotosList[0].PhotoUrl);
                }
                prvShow = true;
            }
            if (prveArticle != null)
            {
                if (prveArticle.PhotosList != null && prveArticle.PhotosList.Count > 0)
                {
                    nextImgUrl = pathHelper.GetContentUrl(prveArticle.PhotosList[0].PhotoUrl);
                }
                nextShow = true;
            }
            // With no photo list, a single slide showing defaultImgUrl is used. A non-null but
            // empty list gives an empty List in the JSON.
            IList<PhotoParameters> photosList = model.PhotosList;
            if (photosList == null)
            {
                photosList = new List<PhotoParameters>();
                photosList.Add(new PhotoParameters()
                {
                    PhotoUrl = defaultImgUrl
                });
            }
            // Windows line breaks are removed from the intro, and a null intro becomes an empty
            // string.
            var intro = model.Intro?.Replace("\r\n", string.Empty) ?? string.Empty;
            // All six photo size URLs come from the same content URL, and both buttons carry an
            // empty Url, so the client only gets image URLs for the neighbours.
            var jsonData = new
            {
                Article = new
                {
                    Title = model.Title().ToString(),
                    Time = model.CreateTime.ToString("yyyy-MM-dd"),
                    Url = contentRouteUrlHelperExtend.ContentUrl(model),
                    Source = string.Empty,
                    Content = intro
                },
                List = photosList.Select(c => new
                {
                    Title = model.Title().ToString(),
                    PhotoTitle = c.PhotoTitle,
                    PhotoIntrol = c.PhotoIntro,
                    Color = string.Empty,
                    PhotoUrlAll = pathHelper.GetContentUrl(c.PhotoUrl),
                    PhotoUrlOriginal = pathHelper.GetContentUrl(c.PhotoUrl),
                    PhotoUrlBig = pathHelper.GetContentUrl(c.PhotoUrl),
                    PhotoUrlMiddle = pathHelper.GetContentUrl(c.PhotoUrl),
                    PhotoUrlSmall = pathHelper.GetContentUrl(c.PhotoUrl),
                    PhotoUrlDefault = pathHelper.GetContentUrl(c.PhotoUrl),
                    Time = model.PublishTime.ToString("yyyy-MM-dd HH:mm"),
                    From = model.CopyFrom,
                    ContentId = model.ContentId
                }).ToList(),
                PreButton = new { Show = prvShow, Url = string.Empty, PhotoUrlDefault = prveImgUrl, PhotoUrlOriginal = prveImgUrl },
                NextButton = new { Show = nextShow, Url = string.Empty, PhotoUrlDefault = nextImgUrl, PhotoUrlOriginal = nextImgUrl }
            };

            // HtmlString stops Razor from HTML-encoding the JSON when it is written into the page.
            return new HtmlString(JsonConvert.SerializeObject(jsonData));
        }

        /// <summary>
        /// 生成列字符串
        /// </summary>
        /// <returns></returns>
        public override string SetColumns()
        {
            // Column names are wrapped in double quotes only for the Kdbndp and Npgsql providers,
            // because PostgreSQL folds unquoted identifiers to lower case. Other providers get
            // bare names.
            string doubleQuote = string.Empty;

            if (Repository.DbContext.Database.IsKdbndp() || Repository.DbContext.Database.IsNpgsql())
                doubleQuote = "\"";

            // On Npgsql this yields ` "ContentId", "Title", ..., "PublishTime", null AS Photos`.
            // Photos is never read from the table.
            return $" {doubleQuote}ContentId{doubleQuote}, {doubleQuote}Title{doubleQuote}, {doubleQuote}LinkUrl{doubleQuote}, {doubleQuote}ContentRouteUrl{doubleQuote}, {doubleQuote}NodeId{doubleQuote}, {doubleQuote}PublishTime{doubleQuote}, null AS Photos";
        }


        #region 获得随机文章列表

        /// <summary>
        /// 获得随机文章列表
        /// </summary>
        public override List<Models.Article> RandomArticleList(string nodeIdentifier, int count)
        {
            // Delegates unchanged to the base implementation.
            return base.RandomArticleList(nodeIdentifier, count);
        }

        #endregion

        #region 检查当前登录用户能否签收文章

        /// <summary>
        /// 检查当前登录用户能否签收文章
        /// </summary>
        /// <param name="contentId">文章Id</param>
        /// <returns>true可以签收,false不能签收或未开启签收</returns>
        public bool CheckArticleSignin(int contentId)
        {
            //判断模块是否开启签收功能
            var user = SiteContext.Current.User;
            // Captured once so the deadline comparison in the query uses a single instant.
            var nowTime = DateTime.Now;
            var config = siteContentManageConfigService.GetEntity(v => v.SiteId == SiteContext.Current.SiteId);//站点模块配置

            // Both the global module switch and the current site's config must enable signin. A
            // missing site config counts as disabled.
            if (ContentManageConfig.Instance.EnableSignin && config?.EnableSignin == true)
            {
                if (user != null)
                {
                    // True only for an enabled, not yet signed log of this user and article whose
                    // deadline is unset or not yet passed.
                    if (signinLogService.Exists(pi => pi.ContentId == contentId && pi.UserId == user.Id && pi.IsSignin == false &&
                                                      (pi.SigninDeadlines >= nowTime || pi.SigninDeadlines == null) && pi.Enabled))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region 获取当前用户可签收文章数量

        /// <summary>
        /// 获取当前用户可签收文章数量,-1模块未开启签收
        /// </summary>
        public int GetSigninArticleNum()
        {
            // Returns -1 when nobody is signed in, 0 when the user has no pending logs, and
            // otherwise the count of approved articles in the current site still awaiting the
            // user's signin.
            var mCount = 0;
            var user = SiteContext.Current.User; //获取当前用户
            if (user != null)
            {

                // One cached list of user ids that have pending signin logs is shared by all
                // users, so most users return 0 here without querying their own logs.
                var users = PowerCache.Get<List<int>>("Power::InitAllUserIdHasNotSigninArticle", () => InitAllUserIdHasNotSigninArticle());

                if (!users.Contains(user.Id))
                {
                    return 0;//尚且没有划定文档签收数量
                }

                var cookieKey = "Power::Article::SigninArticle";
                var cookieKeyTime = "Power::Article::SigninArticleTime";
                // One cookie holds the count and the other the time it was computed. The time is
                // written with now.ToString() and read back with DateTime.Parse.
                var cookie = HttpContextTemp.Current.Request.Cookies[cookieKeyTime];
                var now = DateTime.Now;
                var diff = false;
                if (cookie != null)
                {
                    // Example: stored 10:00:00, now 10:00:59 gives 0.98 minutes, so the cookie is
                    // reused. At 10:01:00 it is 1.0 and the count is recomputed.
                    diff = (now - DateTime.Parse(cookie)).TotalMinutes >= 1;
                }
                if (HttpContextTemp.Current.Request.Cookies[cookieKey] == null || cookie == null || diff)//为空或者超过一分钟
                {
                    var nowTime = DateTime.Now;
                    // Pending content ids for this user. The same deadline rule as
                    // CheckArticleSignin applies, but the Enabled flag is not checked here.
                    var contentIds = signinLogService.GetAll()
                        .Where(pi => pi.UserId == user.Id && pi.IsSignin == false && pi.ContentId > 0 && (pi.SigninDeadlines >= nowTime || pi.SigninDeadlines == null))
                        .Select(pi => pi.ContentId).ToList();
                    // Only approved articles of the current site count, so logs pointing at drafts
                    // or other sites are ignored.
                    mCount = Count(v => contentIds.Contains(v.ContentId) && v.Status == Status.Approve && v.BelongSiteId == SiteContext.Current.SiteId);
                    // Both cookies are rewritten together, so the next request within a minute
                    // takes the else branch.
                    HttpContextTemp.Current.Response.Cookies.Append(cookieKey, mCount.ToString());
                    HttpContextTemp.Current.Response.Cookies.Append(cookieKeyTime, now.ToString());
                }
                else
                {
                    if (!string.IsNullOrEmpty(HttpContextTemp.Current.Request.Cookies[cookieKey]))
                    {
                        // A cookie that does not parse leaves mCount at 0, because TryParse sets
                        // its out value to 0 on failure.
                        int.TryParse(HttpContextTemp.Current.Request.Cookies[cookieKey], out mCount);
                    }
                }

            }
            else
            {
                return -1;
            }
            return mCount;
        }

        /// <summary>
        /// Distinct user ids (the GroupBy keys) with at least one unsigned log whose deadline is
        /// unset or not yet passed. This is the loader behind the cached list above.
        /// </summary>
        public List<int> InitAllUserIdHasNotSigninArticle()
        {
            var nowTime = DateTime.Now;
            return signinLogService.GetAll().Where(pi => pi.IsSignin == false && pi.ContentId > 0 && (pi.SigninDeadlines >= nowTime || pi.SigninDeadlines == null)).GroupBy(n => n.UserId).Select(n => n.Key).ToList();
        }

        #endregion

        #region 获得可按TagName筛选的查询链(v3.97)

        /// <summary>
        /// 获得可按TagName筛选的查询链(v3.97)
        /// </summary>
        protected override IQueryable<Article> GetSelectorByTagNames(List<string> tagNames, IQueryable<Article> selector, List<int> siteIds)
        {
            //增加Tag查询以支持查询系统node中设置的Tag(v3.97)
            if (tagNames != null && tagNames.Any())
            {
                // An article matches when any of its tags belongs to one of siteIds and has one of
                // the given names. A null or empty tagNames leaves the query unchanged.
                selector = selector.Where(x => x.Tags.Any(t => siteIds.Contains(t.Tag.SiteId) && tagNames.Contains(t.Tag.TagName)));
            }

            return selector;
        }
        #endregion

        #region  AnalyzeIllustrated 解析图片新闻参数

        /// <summary>
        /// 解析图片新闻参数
        /// </summary>        
        /// <param name="parameterDictionary">参数字典</param>
        /// <param name="selector">当前Iqueryable</param>
        /// <returns>返回最新的IQueryable</returns>
        private IQueryable<Article> AnalyzeIllustrated(Dictionary<string, object> parameterDictionary, IQueryable<Article> selector)
        {
            // Filters only when the key exists and its text parses as true. bool.TryParse accepts
            // "true" in any case, but "1" fails, so that case returns null.
            if (parameterDictionary.ContainsKey("illustrated"))
            {
                bool.TryParse(parameterDictionary["illustrated"].ToString(), out bool illustratedParameter);
                if (illustratedParameter)
                    return selector.Where(x => x.FeaturedImage.Length > 0);
            }
            return null;
        }
        #endregion

        #region  AnalyzeKeyword 解析关键词查询参数

        /// <summary>
        /// 解析关键词查询参数
        /// </summary>        
        /// <param name="parameterDictionary">参数字典</param>
        /// <param name="selector">当前Iqueryable</param>
        /// <returns>返回最新的IQueryable</returns>
        private IQueryable<Article> AnalyzeKeyword(Dictionary<string, object> parameterDictionary, IQueryable<Article> selector)
        {
            // A missing key or an empty keyword returns null. Otherwise titles must contain the
            // keyword as a substring.
            if (parameterDictionary.ContainsKey("keyword"))
            {
                string keywordParameterString = parameterDictionary["keyword"].ToString();
                if (!string.IsNullOrEmpty(keywordParameterString))
                    return selector.Where(x => x.Title.Contains(keywordParameterString));
            }
            return null;
        }
        #endregion

        #region  AnalyzeDepartment 解析归员管理部门编号和站点编号参数

        /// <summary>
        /// 解析归员管理部门编号和站点编号参数
        /// </summary>        
        /// <param name="parameterDictionary">参数字典</param>
        /// <param name="selector">当前Iqueryable</param>
        /// <returns>返回最新的IQueryable</returns>
        private IQueryable<Article> AnalyzeDepartment(Dictionary<string, object> parameterDictionary, IQueryable<Article> selector)
        {
            // Both values are read by a direct cast, so the dictionary must hold boxed ints. A
            // string such as "5" would throw InvalidCastException.
            int departmentSiteId = 0; //用于筛选出由指定站点的部门发出的稿件
            int departmentId = 0; //用于筛选出由指定部门发出的稿件

            if (parameterDictionary.ContainsKey("departmentid"))
                departmentId = (int)parameterDictionary["departmentid"];

            if (parameterDictionary.ContainsKey("departmentsiteid"))
                departmentSiteId = (int)parameterDictionary["departmentsiteid"];

            if ((departmentSiteId > 0) || (departmentId > 0))
            {
                // Site-only case: articles from any department of that site, or articles with no
                // department that belong to that site.
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    List<int> siteDepartmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == departmentSiteId)
                        .Select(d => d.DepartmentId).ToList();

                    selector = selector.Where
                    (
                        m => (m.DepartmentId.HasValue && siteDepartmentIds.Contains(m.DepartmentId.Value)) || (!m.DepartmentId.HasValue && m.BelongSiteId == departmentSiteId)
                    );
                }

                // When a department id is given, only that department's articles remain and the
                // site-wide branch above is skipped. When neither id is positive, the selector
                // comes back unchanged.
                if (departmentId > 0)
                    selector = selector.Where
                    (//出自指定的部门
                        m => m.DepartmentId.HasValue && m.DepartmentId.Value == departmentId
                    );
            }

            return selector;
        }
        #endregion

        #region  GetArticlesByTag 根据Tag标记及站点标识获取文章列表

        /// <summary>
        /// 根据Tag标记及站点标识获取文章列表
        /// </summary>
        /// <param name="siteIdentifier">站点标识</param>
        /// <param name="tagName">Tag标记</param>
        /// <returns>返回文章列表</returns>
        private IEnumerable<Article> GetArticlesByTag(string siteIdentifier, string tagName)
        {
            // 如果没有输入站点标识则获取当前站点相关的tag
            if (siteIdentifier.IsEmpty())
                siteIdentifier = SiteContext.Current.SiteIdentifier;

            // Starts from an always-true predicate, so an empty tagName returns every article.
            Expression<Func<Article, bool>> where = x => true;
            if (!string.IsNullOrEmpty(tagName))
            {
                // The tag is looked up by name within the site identifier. If it is not found, an
                // empty list is returned rather than all articles.
                var tag = articleTagService.GetEntity(x => x.TagName == tagName && x.Site.Identifier == siteIdentifier);

                if (tag != null)
                {
                    where = where.And(x => x.Tags.Select(t => t.TagId).Contains(tag.TagId));
                }
                else
                {
                    return new List<Article>();
                }
            }
            // The result is materialized, oldest first by PublishTime.
            return GetMany(where).OrderBy(x => x.PublishTime).ToList();
        }
        #endregion

        #region GetPageId 获得分页

        /// <summary>
        /// 获得分页
        /// </summary>        
        /// <returns></returns>
        private int GetPageId()
        {
            // Uses the "pageid" route value and defaults to 1 when it is missing. Convert.ToInt32
            // throws on non-numeric text.
            var value = HttpContextTemp.Current.GetRouteData().Values["pageid"];
            return value != null ? Convert.ToInt32(value) : 1;
        }
        #endregion


        #region 设置PageModel信息

        /// <summary>
        /// 设置PageModel信息
        /// </summary>
        private void SetPageModel(int dataCount, int pageSize, int pageIndex)
        {
            var pageModel = new PageModel
            {
                DataCount = dataCount,
                PageSize = pageSize,
                PageIndex = pageIndex
            };

            // Stores the page model on the current HttpContext for the pager to read.
            PagerHelper.AddPageModelToHttpContext(pageModel);
        }
        #endregion

        #region 获取用户投稿分页列表

        /// <summary>
        /// 获取用户投稿分页列表
        /// </summary>
        /// <param name="outputCount"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        private IPagedList<Article> GetUserSubmissionPagedList(int outputCount, int pageIndex, Expression<Func<Article, bool>> where, string sortColumn, string sortOrder)//分页列表
        {
            // Defaults are no filter and "CreateTime desc". Column and order are joined with a
            // space into the sort string the repository receives.
            if (@where == null) @where = PredicateBuilder.True<Article>();
            if (string.IsNullOrEmpty(sortColumn)) sortColumn = "CreateTime";
            if (string.IsNullOrEmpty(sortOrder)) sortOrder = "desc";
            IPagedList<Article> list = Repository.GetPagedList(pageIndex, outputCount, @where, sortColumn + " " + sortOrder);
            // Registers the paged list so the pager for this request can be rendered from it.
            PagerHelper.RegisterPager(list);
            return list;
        }
        #endregion
    }
}

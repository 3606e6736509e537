/*
 * Builds filtered article lists for templates and pages: picture articles, recent submissions,
 * special-section items, tag-filtered and keyword matches, and a node's latest article. Most
 * methods compose an Expression<Func<Article,bool>> step by step with And and hand it to shared
 * query helpers such as GetList, GetMany or GetSearchPagedList. The filters read the current site
 * from SiteContext.Current and, when asked, the current user from userProvider. ArticleContentPage
 * splits an article body into pages and reads the request query. AppendQueryCondition chains three
 * query analyzers, each applied to the result of the one before.
 */
using Microsoft.AspNetCore.Http;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;


using HtmlAgilityPack;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章服务
    /// </summary>
    public partial class ArticleService : ContentBaseService<Models.Article>
    {
        #region 增加了新的操作
        #region GetPicArticle 获取图片文章列表
        /// <summary>
        /// 获取图片文章列表
        /// </summary>
        /// <param name="count">获取的数量</param>
        /// <param name="identifier">栏目标识</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="dispatchDepartmentIdentifier">所属部门标识</param>
        /// <param name="tagName">标签名称</param>
        /// <param name="useSimpleModelList">是否使用简单模型集合</param>
        /// <param name="currentUserInfo">是否使用当前会话中的用户信息，如果没有用户则为空</param>
        /// <returns>图片文章列表</returns>
        public IEnumerable<Article> GetPicArticle(int count, string identifier, bool includeChildNodes, string orderBy = "", string dispatchDepartmentIdentifier = null, string tagName = "", bool useSimpleModelList = true, bool currentUserInfo = false)
        {
            // The base filter keeps only articles whose FeaturedImage string is non-empty; every
            // later filter is added to it with And.
            Expression<Func<Article, bool>> funcWhere = x => x.FeaturedImage.Length > 0;

            if (!string.IsNullOrEmpty(tagName))
            {
                // The tag is looked up by name within the current site only, so a tag with the
                // same name on another site is not matched.
                ArticleTag tag = articleTagService.GetEntity(x => x.TagName == tagName && x.SiteId == SiteContext.Current.SiteId);
                if (tag != null)
                {
                    funcWhere = funcWhere.And(x => x.Tags.Select(t => t.TagId).Contains(tag.TagId));
                }
                else
                {
                    // An unknown tag name returns an empty list right away instead of dropping the
                    // tag filter, so callers never get unfiltered results for a misspelled tag.
                    return new List<Article>();
                }

            }

            if (!string.IsNullOrEmpty(dispatchDepartmentIdentifier))
            {
                funcWhere = funcWhere.And(x => x.GlobalDepartment.Identifier == dispatchDepartmentIdentifier);
            }

            if (currentUserInfo)
            {
                int userId = userProvider.GetCurrentUserId();
                // userId is copied into a local first, so the expression compares against a fixed
                // value rather than calling the provider again.
                funcWhere = funcWhere.And(n => n.UserId == userId);
            }

            // Both false arguments and orderBy are passed through as given; identifier is resolved
            // by GetList against the current site.
            return GetList(identifier, SiteContext.Current.SiteId, count, includeChildNodes, false, orderBy, false, funcWhere, useSimpleModelList);
        }
        #endregion

        #region GetRecentlyArticle 获取最近一周的内容列表
        /// <summary>
        /// 获取最近一周的内容列表
        /// </summary>
        /// <param name="count">获取的数量</param>
        /// <param name="identifier">栏目标识</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="dispatchDepartmentIdentifier">所属部门标识</param>
        /// <param name="tagName">标签名称</param>
        /// <param name="useSimpleModelList">是否使用简单模型集合</param>
        /// <param name="currentUserInfo">是否使用当前会话中的用户信息，如果没有用户则为空</param>
        /// <returns>最近一周的内容列表</returns>
        public IEnumerable<Article> GetRecentlyArticle(int count, string identifier, bool includeChildNodes, string orderBy = "", string dispatchDepartmentIdentifier = null, string tagName = "", bool useSimpleModelList = true, bool currentUserInfo = false)
        {

            // The base filter keeps articles of the current site that are not Deleted and whose
            // ActualContentId is null or 0.
            Expression<Func<Article, bool>> funcWhere = x => x.BelongSiteId == SiteContext.Current.SiteId && x.Status != Status.Deleted && (x.ActualContentId == null || x.ActualContentId == 0);

            // The cutoff is taken once from local time. For example, a call at noon on a given day
            // keeps items created after noon seven days earlier.
            DateTime startTime = DateTime.Now.AddDays(-7);
            funcWhere = funcWhere.And(n => n.CreateTime > startTime);

            if (currentUserInfo)
            {
                int userId = userProvider.GetCurrentUserId();
                funcWhere = funcWhere.And(n => n.UserId == userId);
            }

            // The page size is 10 and the page index is 1, sorted by SubmissionTime descending.
            return GetUserSubmissionPagedList(10, 1, funcWhere, "SubmissionTime", "desc");
        }
        #endregion

        #region GetCachedPicArticle 获取图片文章列表
        /// <summary>
        /// 获取图片文章列表
        /// </summary>
        /// <param name="count">获取的数量</param>
        /// <param name="identifier">栏目标识，多个栏目使用逗号分隔</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="useSimpleModelList">是否使用简单模型集合</param>
        /// <returns>图片文章列表</returns>
        public IEnumerable<Article> GetCachedPicArticle(int count, string identifier,
            bool includeChildNodes, string orderBy = "", bool useSimpleModelList = true)
        {
            // Items are not trimmed, so "a, b" looks up " b" with its leading space.
            string[] identifiers = identifier.Split(',');
            List<Node> nodes = new List<Node>();
            NodeService nService = nodeService;
            foreach (string item in identifiers)
            {
                Node node = nService.GetNodeByIdentifier(item);
                // Identifiers that match no node are skipped silently rather than causing an
                // error.
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            // Unlike GetPicArticle, the fixed flag sent here is true and a list of nodes is passed
            // instead of a single identifier.
            return GetList(nodes, count, includeChildNodes, false, orderBy, true, x => x.FeaturedImage.Length > 0, useSimpleModelList);
        }
        #endregion

        #region GetPicArticleBySpecialSection 获取专题的列表
        /// <summary>
        /// 获取专题的列表
        /// </summary>
        /// <param name="count">获取的数量</param>
        /// <param name="specialSectionIdentifiers">专题标识数组</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="useSimpleModelList">是否使用简单模型集合</param>
        /// <returns>文章列表</returns>
        public IEnumerable<Article> GetPicArticleBySpecialSection(int count, string specialSectionIdentifiers, string orderBy = "", bool useSimpleModelList = true)
        {
            string[] identifiers = specialSectionIdentifiers.Split(',');
            List<Article> articlesReply = new List<Article>();

            if (identifiers.Any())
            {
                List<int> siteIds = new List<int>();
                siteIds.Add(SiteContext.Current.SiteId);
                // Special-section lookup is limited to the current site's id.
                List<int> contentIds = GetContentIdBySpecialSection(siteIds, identifiers.ToList());


                if (contentIds != null && contentIds.Count > 0)
                {
                    // Articles must be approved, belong to one of the found content ids and have a
                    // non-empty FeaturedImage; orderBy is applied by GetMany before Take(count)
                    // trims the result.
                    articlesReply = this.GetMany(x => x.Status == Status.Approve && contentIds.Contains(x.ContentId) && x.FeaturedImage.Length > 0, orderBy).Take(count).ToList();
                }
            }
            return articlesReply;
        }


        #endregion

        #region GetSpecialReportList 获取专题列表
        /// <summary>
        /// 获取专题列表
        /// </summary>
        /// <param name="node">专题节点</param>
        /// <param name="outputCount">输出数量</param>
        /// <returns>专题列表</returns>
        public IEnumerable<Article> GetSpecialReportList(Node node, int outputCount)
        {
            // This checks FeaturedImage only for null, so an article with an empty image string
            // still qualifies; the newest by CreateTime come first, and Node is passed as an
            // include.
            return this.GetList(outputCount, x => x.NodeId == node.NodeId && x.Status == Status.Approve && x.FeaturedImage != null, "CreateTime Desc", x => x.Node).ToList();
        }
        #endregion

        #region ArticleContentPage 生成文章分页内容

        /// <summary>
        /// 生成文章分页内容
        /// </summary>
        /// <returns>分页内容</returns>
        public string ArticleContentPage(Article article, string pageId)
        {
            // Null or empty content is returned unchanged.
            if (string.IsNullOrEmpty(article.Content))
            {
                return article.Content;
            }
            string content = article.Content;
            // Content without the page-break marker is returned whole, and no pager model is
            // registered for it.
            if (content.IndexOf("_ueditor_page_break_tag_", StringComparison.Ordinal) < 0)
            {
                return content;
            }

            // Splitting removes the markers. For example,
            // "A_ueditor_page_break_tag_B_ueditor_page_break_tag_C" gives three pages: A, B and C.
            string[] pages = article.Content.Split(new string[] { "_ueditor_page_break_tag_" }, StringSplitOptions.None);
            // A missing or unparsable "all" query value leaves includeAllPages false.
            bool.TryParse(HttpContextTemp.Current.Request.Get("all"), out bool includeAllPages);
            // A non-numeric pageId leaves nowPageIndex at 0, which the lower clamp below turns
            // into page 1.
            int.TryParse(pageId, out int nowPageIndex);
            if (string.IsNullOrEmpty(pageId))
            {
                // Only when pageId is empty is the "page" query value used; int.Parse throws if
                // that value is present but not numeric.
                nowPageIndex = string.IsNullOrEmpty(HttpContextTemp.Current.Request.Get("page")) ? 1 : int.Parse(HttpContextTemp.Current.Request.Get("page"));
            }
            if (nowPageIndex < 1)
            {
                nowPageIndex = 1;
            }
            // With three pages, a request for page 5 is clamped to 3, so pages[2] is returned.
            if (nowPageIndex > pages.Length)
            {
                nowPageIndex = pages.Length;
            }
            if (includeAllPages)
            {
                //如果要显示全部内容，则要生成锚点，否则在页面的导航处无法正确定位文档
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < pages.Length; i++)
                {
                    if (i + 1 == nowPageIndex)
                    {
                        // The anchor is placed just before the segment of the current page, so a
                        // link to that anchor lands on the requested page inside the full text.
                        sb.Append("<a name='content_position'></a>");
                    }
                    sb.Append(pages[i]);
                }
                return sb.ToString();
            }
            // Pages are counted from 1 while the array is indexed from 0.
            content = pages[nowPageIndex - 1];
            // With PageSize 1, DataCount equals the page count. For example, three pages at index
            // 2 give DataCount 3 and PageIndex 2.
            PageModel pagerModel = new PageModel
            {
                DataCount = pages.Length,
                PageSize = 1,
                PageIndex = nowPageIndex
            };
            PagerHelper.AddPageModelToHttpContext(pagerModel);
            return content;
        }
        #endregion
        #region 模版文章分页
        /// <summary>
        /// 模版文章分页
        /// </summary>
        /// <param name="siteIdentifier"></param>
        /// <param name="tagName"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        public IEnumerable<Article> GetArticlesPageList(string siteIdentifier, string tagName, int pageCount)
        {
            // The whole tag-filtered list is loaded into memory before paging.
            List<Article> articles = GetArticlesByTag(siteIdentifier, tagName).ToList();
            int pageIndex = GetPageId();
            // The pager model is set from the full count before the page slice is taken.
            SetPageModel(articles.Count, pageCount, pageIndex);
            return articles.ToPagedList(pageIndex, pageCount);
        }
        #endregion
        #region GetArticlesByTag 根据文章栏目获取相应文章列表
        /// <summary>
        /// 根据文章栏目获取相应文章列表
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <param name="tagName">标签</param>
        /// <param name="count">获取的数量</param>
        /// <returns>相应的文章集合</returns>
        public IEnumerable<Article> GetArticlesByTag(string nodeIdentifier, string tagName, int count)
        {
            // The node is searched for only in the current site; if it is missing, an empty list
            // is returned.
            Node node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            if (node == null)
            {
                return new List<Article>();
            }
            // Child node ids are collected from nodeService so the filter covers the node and its
            // descendants.
            IEnumerable<int> childNodeIds = nodeService.GetAllChildNodeList(node).Select(n => n.NodeId);
            // A null NodeId is mapped to 0 so that Contains receives an int; only approved
            // articles are kept.
            Expression<Func<Article, bool>> expression = x => (x.NodeId == node.NodeId || childNodeIds.Contains(x.NodeId ?? 0)) && x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(tagName))
            {
                ArticleTag tag = articleTagService.GetEntity(x => x.TagName == tagName && x.SiteId == SiteContext.Current.SiteId);
                if (tag != null)
                {
                    expression = expression.And(x => x.Tags.Select(t => t.TagId).Contains(tag.TagId));
                }
                else
                {
                    // As in GetPicArticle, an unknown tag gives an empty result instead of an
                    // untagged one.
                    return new List<Article>();
                }
            }


            // The newest by PublishTime come first, and ToList runs the query before the method
            // returns.
            return GetMany(expression).OrderByDescending(x => x.PublishTime).Take(count).ToList();
        }
        #endregion

        #region GetSearchPagedListByKeyword
        /// <summary>
        /// 根据关键字获取搜索的分页列表
        /// </summary>
        /// <param name="nodeIdentifier">栏目名称</param>
        /// <param name="keyword">关键词</param>
        /// <param name="preTag">关键词前缀标签</param>
        /// <param name="postTag">关键词后缀标签</param>
        /// <param name="count">输出数量</param>
        /// <param name="isSearchContent">是否检索文章内容</param>
        /// <param name="departmentSiteId">所属部门站点编号</param>
        /// <param name="departmentId">栏目编号</param>
        /// <returns></returns>
        public IEnumerable<Article> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag, string postTag, int count, bool isSearchContent = false, int departmentSiteId = 0, int departmentId = 0)
        {
            // The expression stays null unless body search is requested, so by default only what
            // GetSearchPagedList itself matches is used.
            Expression<Func<Article, bool>> keyWordExpression = null;
            if (isSearchContent)
            {
                // This matches the keyword anywhere in Content as a substring.
                keyWordExpression = x => x.Content.Contains(keyword);
            }
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, keyWordExpression, departmentSiteId, departmentId);
        }

        #endregion

        #region 根据关键字获取栏目内文章【适配PC端搜索，修改】
        /// <summary>
        /// 根据关键字获取栏目内文章
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <param name="keyword">关键字</param>
        /// <param name="siteId">站点编号</param>
        /// <returns>文章集合</returns>
        public List<Article> GetArticleByKeyword(string nodeIdentifier, string keyword, int siteId = 0)
        {

            NodeService nService = nodeService;
            List<Node> nodes = new List<Node>();
            List<Article> articleReply = new List<Article>();

            // A siteId of 0 collects every node that GetAllNodeByIdentifier returns for the
            // identifier; any other value looks up one node in that site.
            if (siteId == 0)
            {
                nodes = nService.GetAllNodeByIdentifier(nodeIdentifier);
            }
            else
            {
                Node node = nService.GetNodeByIdentifier(nodeIdentifier, siteId);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }

            //先把搜索条件赋值给articleReply这个文章集合
            if (nodes.Count() > 0)
            {

                foreach (Node node in nodes)
                {
                    // For each node, the filter from GetReferenceNodeIdsExpression is combined
                    // with approval and an exact title match; this is equality, not a substring
                    // search.
                    Expression<Func<Article, bool>> funcShow = GetReferenceNodeIdsExpression(node);
                    Article article = GetEntity(funcShow.And(x => x.Status == Status.Approve && x.Title == keyword));
                    // Extended field definitions are loaded only when the node has a MoldId;
                    // otherwise null is passed to InitExtendContent.
                    var contentExtendField = node.MoldId == null ? null : ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                    // The null-conditional skips setup when no article matched; the null check
                    // below then keeps it out of the list.
                    article?.ExtendContentObject.InitExtendContent(contentExtendField, article.ExtendContent);
                    if (article != null)
                    {
                        articleReply.Add(article);
                    }
                }

                //最后把List<Article>的相同记录去掉  title content 相同的为重复记录
                return articleReply.GroupBy(a => new { a.Title, a.Content })
                    .Select(a => a.OrderByDescending(x => x.ContentId).FirstOrDefault()).ToList();
            }
            else
            {
                return articleReply;
            }

        }
        #endregion

        #region  获取栏目下的默认内容【获取栏目下面第一盘最新发布的文章】
        /// <summary>
        /// 获取栏目下的默认内容
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <returns>栏目下的默认内容</returns>
        public Article GetNodeArticle(string nodeIdentifier)
        {
            // This returns null when the identifier has no node in the current site.
            Node node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            if (node == null)
            {
                return null;
            }

            DateTime time = DateTime.Now.AddDays(-7);
            // The query goes straight to DbContext and covers only the node itself, not its
            // children. It returns the newest approved article published in the last seven days
            // whose node belongs to the current site, or null if none exists.
            var article =
                Repository.DbContext.Articles.OrderByDescending(a => a.PublishTime).FirstOrDefault(
                    a => a.NodeId == node.NodeId && a.Status == Status.Approve && a.PublishTime >= time && a.Node.SiteId == SiteContext.Current.SiteId);
            return article;
        }
        #endregion
        #endregion
        #region 查询条件扩展

        /// <summary>
        /// 追加其他的查询条件
        /// </summary>
        /// <param name="parameterDictionary">参数字典</param>
        /// <param name="selector">查询条件</param>
        /// <returns>重新构造的查询条件</returns>
        public override IQueryable<Article> AppendQueryCondition(Dictionary<string, object> parameterDictionary, IQueryable<Article> selector)
        {
            // A null result from an analyzer means its parameter was absent, so the previous
            // selector is kept.
            var illustratedSelector = AnalyzeIllustrated(parameterDictionary, selector);//解析是否有图片
            selector = illustratedSelector ?? selector;

            // Each analyzer receives the selector already narrowed by the one before it, so the
            // filters add up in this order: image, then keyword, then department.
            var keywordSelector = AnalyzeKeyword(parameterDictionary, selector);//解析关键字
            selector = keywordSelector ?? selector;

            var departmentSelector = AnalyzeDepartment(parameterDictionary, selector);//解析发布部门
            selector = departmentSelector ?? selector;

            return selector;
        }
        #endregion
    }
}

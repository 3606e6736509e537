/*
 * Adds content-service members for content of type T: the latest rejection opinions on an item, a
 * random pick of recent items from a node, a wrapper over GetList, paged listing filtered by
 * extend fields, a quoted column list and a per-site contribution check. The opinion lookup picks
 * one of six opinion logic objects by type name and passes its query to an overload. The paged
 * listing reads the page number from the request, runs separate list and count queries with the
 * same filters, and stores a page model in the HTTP context for the pager.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Compatible;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>>
        where T : class, IContent, new()
    {

        public List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(T model)
        {
            List<ContentNotApproveOpinionViewModel> forecastList = new List<ContentNotApproveOpinionViewModel>();

            // Matching uses the lower-cased name of the direct base class of the model's runtime
            // type. Any name not listed below leaves the result as an empty list.
            switch (model.GetType().BaseType.Name.ToLower())
            {
                case "article":
                    // Only the three newest opinions by NotApproveTime for this ContentId are
                    // kept. The other cases below differ only in the logic object they query.
                    var articleList = articleNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(articleList);
                    break;
                case "photo":
                    var photoList = photoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(photoList);
                    break;
                case "video":
                    var videoList = videoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(videoList);
                    break;
                case "content":
                    var contentList = contentNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(contentList);
                    break;
                case "publicinformation":
                    var publicInformationList = publicInformationNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(publicInformationList);
                    break;
                case "archive":
                    var aarchiveList = archiveNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId)
                        .OrderByDescending(c => c.NotApproveTime)
                        .Take(3);
                    forecastList = GetContentNotApproveOpinionList(aarchiveList);
                    break;
            }

            return forecastList;
        }


        /// <summary>
        ///     随机获取指定栏目的文章。
        /// </summary>
        /// <param name="nodeIdentifier">栏目路由或编号</param>
        /// <param name="count">随机获取文章的数量</param>
        public virtual List<T> RandomArticleList(string nodeIdentifier, int count)
        {
            // Picks can only come from what this newest-first GetList call returns, not from the
            // whole node.
            var list = GetList(nodeIdentifier, 10, orderBy: "PublishTime desc").ToList();

            List<T> newList = new List<T>();
            List<T> forecastList = new List<T>();

            var currentTime = DateTime.Now;
            foreach (var item in list)
            {
                // An item counts as new while it is at most three days old: one published two days
                // ago has PublishTime plus 3 days still in the future.
                if (currentTime <= item.PublishTime.AddDays(3))
                {
                    newList.Add(item);
                }
                else
                {
                    forecastList.Add(item);
                }
            }

            // With enough new items, ordering by a fresh Guid per item shuffles them, and only
            // count of them are returned; older items are ignored. A count of zero or less returns
            // an empty list.
            if (newList.Count() >= count)
            {
                return newList.OrderBy(r => Guid.NewGuid()).Take(count).ToList();
            }
            else
            {
                // Older items fill the gap. With count 5 and 2 new items, num is 3 random older
                // items, appended after the new ones, which stay in newest-first order. If the
                // pool holds fewer than count items, the list comes back shorter.
                var num = count - newList.Count();
                foreach (var item in forecastList.OrderBy(r => Guid.NewGuid()).Take(num).ToList())
                {
                    newList.Add(item);
                }
                return newList;
            }



        }

        /// <summary>
        /// 获取指定栏目下指定数量的内容
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <param name="count">返回数量</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="initExtendContent">是否初始化绑定扩展内容</param>
        public IEnumerable<T> WeiXinGetList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", System.Linq.Expressions.Expression<Func<T, bool>> where = null)
        {
            // Passes 1 and count as the positional arguments after the node identifier and
            // forwards every option unchanged.
            return GetList(nodeIdentifier, 1, count, includeChildNodes: includeChildNodes, initExtendContent: initExtendContent, orderBy: orderBy, where: where);
        }
        #region GetPageListByExtendFieldsOr

        /// <summary>
        /// 获得扩展字段的值等于extendFieldFilters的指定栏目列表，只返回一个SqlParameter，extendFieldFilters的每项之间为Or关系
        /// </summary>
        public IPagedList<T> GetPageListByExtendFieldsOr(Node node, int pageSize, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false, bool convertToSimpleModelList = true)
        {
            // The node itself is added after its children, so content directly under it is
            // included.
            List<Node> nodes = nodeService.GetChildrenNodes(node.NodeId).ToList();
            nodes.Add(node);
            return GetPageListByExtendFieldsOr(nodes, pageSize, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, convertToSimpleModelList);
        }

        /// <summary>
        /// 获得扩展字段的值等于extendFieldFilters的指定栏目列表，只返回一个SqlParameter，extendFieldFilters的每项之间为Or关系
        /// </summary>
        public IPagedList<T> GetPageListByExtendFieldsOr(IEnumerable<Node> nodes, int pageSize, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false , bool convertToSimpleModelList = true)
        {

            // The page number comes from the "pageid" query value, then from route data. If
            // neither has it, page 1 is used. A value that is not numeric makes Convert.ToInt32
            // throw.
            string pageIdString = HttpContextTemp.Current.Request.Query("pageid");

            if (string.IsNullOrEmpty(pageIdString))
            {
                pageIdString = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            }
            // A page size below 1 falls back to 20.
            pageSize = pageSize < 1 ? 20 : pageSize;
            int pageIndex = pageIdString != null ? Convert.ToInt32(pageIdString) : 1;

            // The count query below takes the same nodes and filters, so the total matches the
            // listed rows.
            IQueryable<T> result = GetSqlQueryListByExtendFieldsOr(nodes, 0, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, convertToSimpleModelList);

            int totalCount = GetSqlQueryCountByExtendFieldsOr(nodes, 0, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue);

            PagedList<T> pagelist = new PagedList<T>(result.AsQueryable(), pageIndex, pageSize, totalCount, true, false);

            var pagemodel = new PageModel
            {
                DataCount = totalCount,
                PageSize = pageSize,
                PageIndex = pageIndex
            };
            // Records count, size and index for the current request so the pager can render from
            // them.
            PagerHelper.AddPageModelToHttpContext(pagemodel);

            // Extend content is set up only for the items in this page.
            InitListExtendContent(pagelist);

            return pagelist;
        }

        #endregion

        public virtual string SetColumns()
        {
            // Joins seven column names, each wrapped in quot and separated by commas, with a
            // leading space. If quot is a double quote, this yields  "ContentId", "Title", …
            // "Photos". The method is virtual, so subclasses can return other columns.
            return " " + quot + "ContentId" + quot + ", " + quot + "Title" + quot + ", " + quot + "LinkUrl" + quot + ", " + quot + "ContentRouteUrl" + quot + ", " + quot + "NodeId" + quot + ", "
           + quot + "PublishTime" + quot + ", " + quot + "Photos" + quot;
        }

        public bool CheckUserContributePermission()
        {
            // Returns false when the current site has no config entry or the flag comes back null.
            return siteContentManageConfigService.GetEntity(v => v.SiteId == SiteContext.Current.SiteId)?.EnableUserContribute ?? false;
        }
    }
}

/*
 * Builds submission statistics per department for the current site, and can also return them one
 * page at a time. GetStatisticsList selects the site's departments and creates one empty row for
 * each. It passes that list through the article, photo, video, content and public-information
 * services in turn; each service returns the list with its own counts added. The list is then
 * sorted. GetStatisticsPageList runs the same steps, reads the page number from the current
 * request, and stores a page model in the HTTP context before returning the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class DispatchDepartmentServiceHelper : IInjectedService
    {
        readonly DispatchDepartmentService dispatchDepartmentService;
        readonly ContentService contentService;
        private readonly ArticleService articleService;
        private readonly PhotoService photoService;
        private readonly VideoService videoService;
        private readonly PublicInformationService publicInformationService;


        public DispatchDepartmentServiceHelper(DispatchDepartmentService dispatchDepartmentService, ContentService contentService, ArticleService articleService, PhotoService photoService, VideoService videoService, PublicInformationService publicInformationService)
        {
            this.dispatchDepartmentService = dispatchDepartmentService;
            this.contentService = contentService;
            this.articleService = articleService;
            this.photoService = photoService;
            this.videoService = videoService;
            this.publicInformationService = publicInformationService;
        }


		/// <summary>
        /// 返回单位列表IEnumerable(DradeZo.Modules.Common.Models.GlobalDepartment)
        /// </summary>
        public IEnumerable<GlobalDepartment> GetSiteDepartmentsBySiteId(int siteId)
        {
            // Filters on site only, with no depth or category filter, so it returns every
            // department of the site rather than the subset used for statistics.
            return dispatchDepartmentService.GetMany(d => d.SiteId == siteId);
        }

        /// <summary>
        /// 投稿统计列表
        /// </summary>
        public IEnumerable<DispatchDepartmentStatisticsViewModel> GetStatisticsList(int nodeId, DateTime beginTime, DateTime endTime,
            string orderBy = "ApproveCount", int categoryId = 0, bool isIncludeVirtualContent = true)
        {
            // 投稿单位
            Expression<Func<GlobalDepartment, bool>> expressionDepartments = d => d.SiteId == SiteContext.Current.SiteId;
            // Site id 1 counts depth-1 departments, and every other site counts depth-2 ones. The
            // site id is read from SiteContext on each call.
            if (SiteContext.Current.SiteId == 1)
            {
                expressionDepartments = expressionDepartments.And(pi => pi.Depth == 1);
            }
            else
            {
                expressionDepartments = expressionDepartments.And(pi => pi.Depth == 2); // 副站投稿统计在单位查询为单位所属列表
            }
            // A categoryId of zero or below leaves the category unfiltered.
            if (categoryId > 0) expressionDepartments = expressionDepartments.And(pi => pi.CategoryId == categoryId);
            // ToList runs the query once, so the rows below are built from a fixed set.
            var departments = dispatchDepartmentService.GetMany(expressionDepartments).ToList();

            // 单位列表
            List<DispatchDepartmentStatisticsViewModel> dispatchDepartmentViewModel = new List<DispatchDepartmentStatisticsViewModel>();
            // Each row starts with only an id and a name; the counts are left to the five services
            // below.
            foreach (var m in departments)
            {
                var item = new DispatchDepartmentStatisticsViewModel
                {
                    DepartmentId = m.DepartmentId,
                    DepartmentName = m.DepartmentName
                };
                dispatchDepartmentViewModel.Add(item);
            }

            //获取文章投稿统计数据
            dispatchDepartmentViewModel = articleService.GetDispatchDepartmentStatisticsList(dispatchDepartmentViewModel, articleService.DispatchDepartmentStatisticsFilter(nodeId, beginTime, endTime, isIncludeVirtualContent));

            //获取图片投稿统计数据
            dispatchDepartmentViewModel = photoService.GetDispatchDepartmentStatisticsList(dispatchDepartmentViewModel, photoService.DispatchDepartmentStatisticsFilter(nodeId, beginTime, endTime, isIncludeVirtualContent));

            //获取视频投稿统计数据
            dispatchDepartmentViewModel = videoService.GetDispatchDepartmentStatisticsList(dispatchDepartmentViewModel, videoService.DispatchDepartmentStatisticsFilter(nodeId, beginTime, endTime, isIncludeVirtualContent));

            //获取下载投稿统计数据
            dispatchDepartmentViewModel = contentService.GetDispatchDepartmentStatisticsList(dispatchDepartmentViewModel, contentService.DispatchDepartmentStatisticsFilter(nodeId, beginTime, endTime, isIncludeVirtualContent));

            //获取信息投稿统计
            dispatchDepartmentViewModel = publicInformationService.GetDispatchDepartmentStatisticsList(dispatchDepartmentViewModel,
                publicInformationService.DispatchDepartmentStatisticsFilter(nodeId, beginTime, endTime, isIncludeVirtualContent));

            //排序
            IEnumerable<DispatchDepartmentStatisticsViewModel> result;
            // orderBy must not be null, because Equals is called on it. "DepartmentId" in any
            // letter case sorts ascending by id; any other value, including the default, sorts by
            // ApproveCount descending.
            if (orderBy.Equals("DepartmentId", StringComparison.OrdinalIgnoreCase))
            {
                result = dispatchDepartmentViewModel.OrderBy(d => d.DepartmentId);
            }
            else result = dispatchDepartmentViewModel.OrderByDescending(d => d.ApproveCount);

            // The result is a deferred OrderBy, so each enumeration sorts the list again.
            return result;
        }

        /// <summary>
        /// 投稿统计分页列表
        /// </summary>
        public IPagedList<DispatchDepartmentStatisticsViewModel> GetStatisticsPageList(int pageSize, int nodeId, DateTime beginTime, DateTime endTime, string orderBy = "ApproveCount",
            int categoryId = 0, bool isIncludeVirtualContent = true)
        {
            var list = GetStatisticsList(nodeId, beginTime, endTime, orderBy, categoryId, isIncludeVirtualContent);
            // The query string takes precedence. The route value is read only when the query value
            // is null or empty, and with neither the page is 1. A non-numeric value makes
            // Convert.ToInt32 throw.
            var pageid = HttpContextTemp.Current.Request.Query("pageid");
            if (string.IsNullOrEmpty(pageid)) pageid = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString(); //兼容urlrewrite
            var pageindex = pageid != null ? Convert.ToInt32(pageid) : 1;
            var pagedlist = list.ToPagedList(pageindex, pageSize);
            // DataCount comes from the whole sorted list, not the page. For example, with 45
            // departments, pageSize 20 and pageid "3", the page index is 3 and DataCount is 45.
            var pagemodel = new Foundation.Power.PageModel
            {
                DataCount = list.Count(),
                PageSize = pageSize,
                PageIndex = pageindex,
            };
            // Stores the page model on the current HTTP context, where code handling the same
            // request can read it for paging.
            Foundation.Power.PagerHelper.AddPageModelToHttpContext(pagemodel);
            return pagedlist;
        }
    }
}

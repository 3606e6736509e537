using System.Collections.Generic;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 把前台列表的分页信息放入当前请求（HttpContext.Items["PageModel"]、["PagedList"]），供模板中的分页标签读取
    /// </summary>
    public static class PagerHelper
    {
        /// <summary>
        /// 分页信息在 HttpContext.Items 中的键
        /// </summary>
        public const string PageModelKey = "PageModel";

        /// <summary>
        /// 分页列表在 HttpContext.Items 中的键
        /// </summary>
        public const string PagedListKey = "PagedList";

        public static void AddPageModelToHttpContext(PageModel pageModel)
        {
            var context = HttpContextTemp.Current;
            if (context != null)
            {
                context.Items[PageModelKey] = pageModel;
            }
        }

        /// <summary>
        /// 登记分页列表，并由它得出分页信息
        /// </summary>
        public static void RegisterPager<T>(IPagedList<T> pagedList)
        {
            var context = HttpContextTemp.Current;
            if (context == null || pagedList == null)
            {
                return;
            }
            context.Items[PagedListKey] = pagedList;
            AddPageModelToHttpContext(new PageModel { PageIndex = pagedList.PageIndex, PageSize = pagedList.PageSize, DataCount = pagedList.TotalItemCount });
        }

        /// <summary>
        /// 当前请求登记的分页信息
        /// </summary>
        public static PageModel GetPageModel()
        {
            return HttpContextTemp.Current?.Items[PageModelKey] as PageModel;
        }
    }
}

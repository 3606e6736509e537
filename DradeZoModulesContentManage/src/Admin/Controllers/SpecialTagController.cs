/*
 * Admin endpoints for special tags: the tag actions pass ids straight to SpecialTagLogic and
 * return a success message, and list queries are limited to the current site's tags. When
 * searchParameters.NotPage is set, the grid gets the whole filtered list; otherwise it gets one
 * page plus the paging figures. Before a tag is created, it is given a random display colour
 * written as "#rrggbb".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 专题标记控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SpecialTagController : AdminController<SpecialTag, SpecialTagLogic>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public SpecialTagController(SpecialTagLogic logic, ILogger<SpecialTagController> logger) : base(logic, logger)
        { }

        #region ---------- 操作专题标记的方法 ----------

        /// <summary>设置标记</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public virtual ActionResult SetTag(int id, int tagId)
        {
            Logic.SetTag(id, tagId);
            // After a single change, the success message also carries the Manage action's URL.
            return SuccessMessage("设置标记成功！", Url.AdminAction("Manage", true));
        }

        /// <summary>批量设置标记</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult BatchSetTag(ICollection<int> ids, int tagId)
        {
            Logic.BatchSetTag(ids, tagId);
            return SuccessMessage("批量设置标记成功！");
        }

        /// <summary>移除专题的某个标记</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult RemoveTag(int id, int tagId)
        {
            Logic.RemoveTag(id, tagId);
            return SuccessMessage("标记移除成功！");
        }

        /// <summary>批量取消专题的标记</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult BatchCancelTag(ICollection<int> ids)
        {
            Logic.BatchCancelTag(ids);
            return SuccessMessage("批量取消标记成功！");
        }

        #endregion

        /// <summary>获取列表</summary>
        [AdminAuthorize("Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            GridResult result = new GridResult();
            // The site id is read once and captured by both filter lambdas, so one site's grid
            // never shows another site's tags.
            int siteId = SiteContext.Current.SiteId;
            //是否翻页
            if (searchParameters.NotPage)
            {
                List<SpecialTag> list = Logic.GetListByComplexFilter(searchParameters, x => x.SiteId == siteId).ToList<SpecialTag>();
                result.SetDataSource(list);
                // There is no paging here, so the total is simply the number of rows loaded.
                result.TotalItemCount = list.Count;
                return result;
            }

            // Paging metadata is copied from the paged list so the grid can draw its pager.
            IPagedList<SpecialTag> pagedList = Logic.GetPagedListByComplexFilter(searchParameters, x => x.SiteId == siteId);
            result.SetDataSource(pagedList);
            result.PageCount = pagedList.PageCount;
            result.PageIndex = pagedList.PageIndex;
            result.TotalItemCount = pagedList.TotalItemCount;
            return result;
        }

        /// <summary>创建前生成标记颜色</summary>
        protected override void OnCreateExecuting(SpecialTag model)
        {
            // The colour comes only from GetColor, whatever the incoming model holds.
            model.Color = GetColor();
        }

        private string GetColor()
        {
            Random firstRandom = new Random((int)DateTime.Now.Ticks);
            // The sleep of 0–49 ms lets the tick count move before the second seed, so the two
            // generators usually differ.
            System.Threading.Thread.Sleep(firstRandom.Next(50));
            Random secondRandom = new Random((int)DateTime.Now.Ticks);
            int red = firstRandom.Next(256);
            int green = secondRandom.Next(256);
            // Blue brings the channel total toward 400, clamped to 0–255: red 100 and green 50
            // give 250; red 50 and green 40 give 310, so 255.
            int blue = (red + green > 400) ? 0 : 400 - red - green;
            blue = (blue > 255) ? 255 : blue;
            int argb = unchecked((int)0xff000000) | (red << 16) | (green << 8) | blue;
            // Alpha 0xff makes the number negative, so the hex text has eight digits; dropping the
            // first two leaves RGB, e.g. red 255, green 0, blue 145 gives "#ff0091".
            return "#" + Convert.ToString(argb, 16).PadLeft(8, '0').Substring(2, 6);
        }
    }
}

/*
 * Adds a history listing action for entity types derived from BaseHistory. The action loads no
 * rows itself: it only hands the source record's id to the view through ViewBag.
 */
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 查看数据的历史记录
    /// </summary>
    public abstract class AdminHistoryController<THistory, THistoryLogic> : AdminController<THistory, THistoryLogic>
        where THistory : BaseHistory, new()
        where THistoryLogic : IBaseLogic<THistory>
    {
        protected AdminHistoryController(THistoryLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }

        /// <summary>
        /// 数据（id）的历史记录列表
        /// </summary>
        [HttpGet]
        public virtual ActionResult HistoryList(int id)
        {
            return HistoryListView(id);
        }

        /// <summary>
        /// Derived controllers can pass their own view name; null or empty falls back to the shared
        /// HistoryList view. SourceId is set before View() is called so the view can read it.
        /// </summary>
        protected virtual ActionResult HistoryListView(int id, string viewName = "")
        {
            ViewBag.SourceId = id;
            return string.IsNullOrEmpty(viewName) ? View("HistoryList") : View(viewName);
        }
    }
}

/*
 * Admin controller for records that belong to a parent record. It reads the parent id from the
 * request and hands it to a hook before the inherited Manage action runs.
 */
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理从属于上级数据（如节点下的内容）的数据：上级Id取自请求的 superordinateId（或 nodeId）
    /// </summary>
    public abstract class AdminSubordinateController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, new()
        where TLogic : IBaseLogic<TModel>
    {
        protected AdminSubordinateController(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }

        /// <summary>
        /// 上级数据的Id；请求没有时为 0
        /// </summary>
        public virtual int SuperordinateId
        {
            // Lookup order is query superordinateId, then route value superordinateId, then query
            // nodeId. For example ?nodeId=7 gives 7, while a missing or non-numeric value such as
            // "abc" gives 0, as does a call outside a request.
            get
            {
                var value = HttpContext?.Request.Query["superordinateId"].ToString();
                if (string.IsNullOrEmpty(value))
                {
                    value = RouteData?.Values["superordinateId"] as string ?? HttpContext?.Request.Query["nodeId"].ToString();
                }
                return int.TryParse(value, out var id) ? id : 0;
            }
        }

        public override ActionResult Manage()
        {
            // The hook runs first, so anything an override sets up is in place before
            // base.Manage() runs.
            OnManageExecuting(SuperordinateId);
            return base.Manage();
        }

        protected virtual void OnManageExecuting(int superordinateId)
        {
        }
    }
}

using System.Collections.Generic;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理从属于上级数据的树形数据（如站点下的节点）的控制器：树形表格、在指定位置新建、移动排序、复制子树。
    /// 移动、复制与在指定位置新建依赖具体的树结构，由派生类实现；基类的这些操作返回不支持的提示
    /// </summary>
    public abstract class AdminTreeSubordinateController<TModel, TLogic> : AdminSubordinateController<TModel, TLogic>
        where TModel : class, new()
        where TLogic : IBaseLogic<TModel>
    {
        protected AdminTreeSubordinateController(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }

        /// <summary>
        /// 树形表格的数据（不分页）
        /// </summary>
        [HttpPost]
        public virtual ActionResult GetList(TreeGridParameters treeGridParameters)
        {
            treeGridParameters = treeGridParameters ?? new TreeGridParameters();
            treeGridParameters.NotPage = true;
            return GetList(treeGridParameters, null);
        }

        [HttpGet]
        public virtual ActionResult MoveAndSort()
        {
            return ErrorMessage("不支持移动和排序！");
        }

        [HttpPost]
        public virtual ActionResult MoveAndSort(string nodesJson)
        {
            return ErrorMessage("不支持移动和排序！");
        }

        /// <summary>
        /// 在 parentId 下（addType 指定位置，limitLevel 限制层级）新建
        /// </summary>
        [HttpPost]
        public virtual ActionResult Create(int? parentId, int? addType, int? limitLevel, TModel model)
        {
            return Create(model);
        }

        /// <summary>
        /// 在 parentId 下新建的表单：model 为预先填好的实体，viewName 为视图；parentId 由表单带回
        /// </summary>
        protected virtual ActionResult Create(int? parentId, TModel model, string viewName)
        {
            ViewBag.ParentId = parentId;
            OnCreateExecuting(model);
            OnEditExecuting(model);
            ViewBag.PageTitle = GetCreatePageTitle();
            return View(viewName, model);
        }

        [HttpPost]
        public virtual ActionResult CopySubTree(int id)
        {
            return ErrorMessage("不支持复制子树！");
        }
    }
}

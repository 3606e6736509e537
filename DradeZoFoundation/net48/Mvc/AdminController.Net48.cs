/*
 * Generic admin CRUD controller for one entity type, which passes storage work to a lazily created
 * business-logic object. GET actions build the entity, either new or loaded by id, set the ViewBag
 * state and page title, call the overridable hooks and render the view. POST actions check the
 * model state, fill defaults such as Order and [CurrentDateTime] values, call the logic and return
 * a message result that usually points back to Manage. Derived controllers feed the view helpers
 * per request through InjectDataSource and InjectPropertyDynamicMetadata. Import parses the export
 * format and adds rows one at a time, stopping at the first rejected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 实体的后台管理（.NET Framework 版）：列表（Manage，数据由 GetList 按页给出）、添加、修改、查看、删除、批量删除、
    /// 导出与导入。各步之前调用钩子（OnManageExecuting、OnEditExecuting ...），子类在其中注入下拉数据源与元数据设置。
    /// </summary>
    public abstract class AdminController<TModel, TLogic> : AdminBaseController, IModelLoader
        where TModel : class, new()
        where TLogic : class, IBaseLogic<TModel>, new()
    {
        private TLogic logic;

        /// <summary>
        /// 业务逻辑
        /// </summary>
        protected TLogic Logic
        {
            // Created on first use; the setter lets another instance be supplied.
            get => logic ?? (logic = new TLogic());
            set => logic = value;
        }

        /// <summary>
        /// 模型元数据的提供程序
        /// </summary>
        protected ModelMetadataProvider MetadataProvider => ModelMetadataProviders.Current;

        /// <summary>
        /// This overload feeds every page title and most messages, so overriding it renames all of
        /// them.
        /// </summary>
        protected virtual string GetModelDisplayName()
        {
            return GetModelDisplayName(typeof(TModel));
        }

        protected virtual string GetManagePageTitle()
        {
            return GetModelDisplayName() + "管理";
        }

        protected virtual string GetCreatePageTitle()
        {
            return "添加" + GetModelDisplayName();
        }

        protected virtual string GetModifyPageTitle(string name = null)
        {
            return "修改" + (name ?? GetModelDisplayName());
        }

        protected virtual string GetDetailsPageTitle()
        {
            return "查看" + GetModelDisplayName();
        }

        object IModelLoader.LoadModel(int id)
        {
            // 不跟踪：提交的值（含集合）写在副本上，业务逻辑的 Modify 再把它合到已存实体
            return Logic.GetEntityAsNoTracking(id);
        }

        #region 列表

        [HttpGet]
        public virtual ActionResult Manage()
        {
            ViewBag.ModelDisplayName = GetModelDisplayName();
            // The title is set before OnManageExecuting, so the hook can still replace it; a title
            // already in ViewBag is kept.
            ViewBag.PageTitle = ViewBag.PageTitle ?? GetManagePageTitle();
            OnManageExecuting();
            return View(new TModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult GetList(PageSearchParameters searchParameters)
        {
            // Along with the rows of the requested page, the grid result carries the page count,
            // page index and total item count.
            IPagedList<TModel> list = Logic.GetPagedList(searchParameters);
            var result = new GridResult { PageCount = list.PageCount, PageIndex = list.PageIndex, TotalItemCount = list.TotalItemCount };
            result.SetDataSource(list);
            return result;
        }

        #endregion

        #region 添加、修改、查看

        [HttpGet]
        public virtual ActionResult Create()
        {
            var model = new TModel();
            ViewBag.EditState = EditState.Create;
            // On create, OnEditExecuting runs before OnCreateExecuting, and the title is set after
            // both, so either hook can set ViewBag.PageTitle first.
            OnEditExecuting(model);
            OnCreateExecuting(model);
            ViewBag.PageTitle = ViewBag.PageTitle ?? GetCreatePageTitle();
            return View(model);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Create([ModelBinder(typeof(CreateStateModelBinder))] TModel model)
        {
            // Invalid input returns an error message that lists each field error, and nothing is
            // passed to the logic.
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            // Order is filled in only on create; Modify keeps the submitted value.
            SetOrder(model);
            BeforeModelSave(model);
            Logic.Add(model);
            return CreateSuccessMessage(GetModelDisplayName(), Url.AdminAction("Manage"));
        }

        [HttpGet]
        public virtual ActionResult Modify(int id)
        {
            TModel model = Logic.GetEntity(id);
            if (model == null)
            {
                return NotFound();
            }
            ViewBag.EditState = EditState.Modify;
            // On modify, the specific hook runs before OnEditExecuting, the reverse of Create; a
            // missing id has already returned 404.
            OnModifyExecuting(model);
            OnEditExecuting(model);
            ViewBag.PageTitle = ViewBag.PageTitle ?? GetModifyPageTitle();
            return View(model);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Modify([ModelBinder(typeof(ModifyStateModelBinder))] TModel model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            BeforeModelSave(model);
            Logic.Modify(model);
            return ModifySuccessMessage(GetModelDisplayName(), Url.AdminAction("Manage"));
        }

        [HttpGet]
        public virtual ActionResult Details(int id = 0)
        {
            TModel model = Logic.GetEntity(id);
            if (model == null)
            {
                return NotFound();
            }
            // Unlike Create and Modify, the title is set here before OnDetailsExecuting.
            ViewBag.PageTitle = ViewBag.PageTitle ?? GetDetailsPageTitle();
            OnDetailsExecuting(model);
            return View(model);
        }

        #endregion

        #region 删除

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Delete(int id)
        {
            Logic.Delete(id);
            // No URL is passed, unlike DeleteAndBackToManage.
            return DeleteSuccessMessage(GetModelDisplayName());
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult BatchDelete(ICollection<int> ids)
        {
            // A null id list becomes an empty one before it reaches the logic.
            Logic.BatchDelete(ids ?? new List<int>());
            return BatchDeleteSuccessMessage(GetModelDisplayName());
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult DeleteAndBackToManage(int id)
        {
            Logic.Delete(id);
            return SuccessMessage("删除" + GetModelDisplayName() + "成功！", Url.AdminAction("Manage"));
        }

        #endregion

        #region 导出、导入

        /// <summary>
        /// 导出所有实体（CSV，Excel 可打开）
        /// </summary>
        [HttpGet]
        public virtual ActionResult ExportExcel()
        {
            // Reads every entity without tracking before the file is written.
            return ExportHelper.ToExcel(MetadataProvider, Logic.GetAll(false), GetModelDisplayName());
        }

        protected virtual ActionResult ExportExcelFromList(IEnumerable<TModel> list)
        {
            return ExportHelper.ToExcel(MetadataProvider, list, GetModelDisplayName());
        }

        /// <summary>
        /// 导入导出格式的文件：每行一个实体，先经 OnImportExecuting 整理，再逐个经 ImportIsValid 检查后添加；遇到不合格的停止
        /// </summary>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Import(HttpPostedFileBase file)
        {
            if (file == null || file.ContentLength == 0)
            {
                return ErrorMessage("请选择要导入的文件！");
            }
            List<TModel> models = ExportHelper.FromExcel<TModel>(MetadataProvider, file.InputStream);
            // OnImportExecuting can adjust the parsed list before validation; the default does
            // nothing.
            OnImportExecuting(models);
            int count = 0;
            // Rows go to Logic.Add one at a time. When ImportIsValid rejects a row, rows already
            // added are not undone here, and the message reports their count; for example, a
            // failure on the fourth row reports 3 imported. An override that returns false must
            // set errorMsg, because its Message is read.
            foreach (TModel model in models)
            {
                if (!ImportIsValid(model, out Exception error))
                {
                    return ErrorMessage("导入" + GetModelDisplayName() + "失败！", "已导入" + count + "条。" + error.Message);
                }
                BeforeModelSave(model);
                Logic.Add(model);
                count++;
            }
            return SuccessMessage("成功导入" + count + "条" + GetModelDisplayName() + "。", Url.AdminAction("Manage"));
        }

        protected virtual void OnImportExecuting(IEnumerable<TModel> models)
        {
        }

        protected virtual bool ImportIsValid(TModel model, out Exception errorMsg)
        {
            errorMsg = null;
            return true;
        }

        #endregion

        #region 钩子

        protected virtual void OnManageExecuting()
        {
        }

        protected virtual void OnEditExecuting(TModel model)
        {
        }

        protected virtual void OnCreateExecuting(TModel model)
        {
        }

        protected virtual void OnModifyExecuting(TModel model)
        {
        }

        protected virtual void OnDetailsExecuting(TModel model)
        {
        }

        /// <summary>
        /// 新实体的排序：有整数属性 Order 时为已有实体数加一
        /// </summary>
        protected virtual void SetOrder(TModel model)
        {
            // Applies only to an int property named Order whose value is still 0. For example,
            // when Logic.Count() returns 5, the new entity gets 6.
            PropertyInfo order = typeof(TModel).GetProperty("Order");
            if (order != null && order.PropertyType == typeof(int) && (int)order.GetValue(model) == 0)
            {
                order.SetValue(model, Logic.Count() + 1);
            }
        }

        /// <summary>
        /// 保存前：[CurrentDateTime] 的属性没有值时为当前时间
        /// </summary>
        protected virtual void BeforeModelSave(TModel model)
        {
            // Inherited attributes count too. An unset value is null for a nullable property or
            // DateTime.MinValue otherwise, and either becomes the current local time. This runs on
            // create, modify and import.
            foreach (PropertyInfo property in typeof(TModel).GetProperties().Where(p => p.IsDefined(typeof(CurrentDateTimeAttribute), true)))
            {
                object value = property.GetValue(model);
                if (value == null || value.Equals(default(DateTime)))
                {
                    property.SetValue(model, DateTime.Now);
                }
            }
        }

        #endregion

        #region 注入与提示

        /// <summary>
        /// 属性的下拉数据源
        /// </summary>
        protected void InjectDataSource<TProperty>(Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> items)
        {
            // The key is the expression text: x => x.DepartmentId gives "DepartmentId", and x =>
            // x.Address.City gives "Address.City".
            DataSources.Set(ExpressionHelper.GetExpressionText(expression), items);
        }

        /// <summary>
        /// 属性的下拉数据源为一棵树（如部门）：下级的名称按层次缩进
        /// </summary>
        protected void InjectDataSource<TProperty>(Expression<Func<TModel, TProperty>> expression, IEnumerable<TreeParentNode> nodes)
        {
            var list = nodes.ToList();
            // The roots are the nodes whose ParentId matches no node's TreeParentNodeId.
            InjectDataSource(expression, Tree(list, list.Where(n => !list.Any(p => p.TreeParentNodeId == n.ParentId)).ToList(), 0));
        }

        private static IEnumerable<SelectListItem> Tree(List<TreeParentNode> all, List<TreeParentNode> level, int depth)
        {
            foreach (TreeParentNode node in level)
            {
                // Each level adds one ideographic space before the name, and the list is built
                // depth-first. For example, A (id 1, parent 0), B (id 2, parent 1) and C (id 3,
                // parent 2) list as A, then B indented once, then C indented twice. A node that
                // names itself as its parent is not listed as its own child.
                yield return new SelectListItem { Text = new string('　', depth) + node.Name, Value = node.TreeParentNodeId.ToString() };
                foreach (SelectListItem child in Tree(all, all.Where(n => n.ParentId == node.TreeParentNodeId && n.TreeParentNodeId != node.TreeParentNodeId).ToList(), depth + 1))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// 请求中修改属性的元数据
        /// </summary>
        protected void InjectPropertyDynamicMetadata<TProperty>(Expression<Func<TModel, TProperty>> expression, DynamicPropertySetting dynamicPropertySetting)
        {
            // Stored in HttpContext.Items, so the setting lasts only for the current request.
            HttpContext.Items[DynamicMetadataHelper.GetMetadataKeyForProperty(expression)] = dynamicPropertySetting;
        }

        /// <summary>
        /// 把符合条件的实体的属性改为 update 给出的值
        /// </summary>
        protected virtual ActionResult BatchUpdate(Expression<Func<TModel, bool>> where, Expression<Func<TModel, TModel>> update, string message, string url = "", bool autoRedirect = true)
        {
            // A helper for derived actions: it applies the change through the logic and returns a
            // success message with the given redirect settings, without a model-state check.
            Logic.BatchUpdate(where, update);
            return SuccessMessage(message, url, autoRedirect);
        }

        protected virtual ActionResult CreateSuccessMessage(string modelDisplayName, string url = "")
        {
            return SuccessMessage("添加" + modelDisplayName + "成功！", url);
        }

        protected virtual ActionResult ModifySuccessMessage(string modelDisplayName, string url = "", bool autoRedirect = true)
        {
            return SuccessMessage("修改" + modelDisplayName + "成功！", url, autoRedirect);
        }

        protected virtual ActionResult DeleteSuccessMessage(string modelDisplayName)
        {
            return SuccessMessage("删除" + modelDisplayName + "成功！");
        }

        protected virtual ActionResult BatchDeleteSuccessMessage(string modelDisplayName)
        {
            return SuccessMessage("批量删除" + modelDisplayName + "成功！");
        }

        protected virtual ActionResult MoveSuccessMessage()
        {
            // Reads the display name itself, while the other message helpers take it as a
            // parameter.
            return SuccessMessage("移动" + GetModelDisplayName() + "成功！");
        }

        #endregion
    }
}

/*
 * Generic admin CRUD over TLogic: list, create, modify, details, delete, batch and sort
 * operations. GET pages run their On*Executing hooks, set ViewBag.PageTitle and render the model.
 * Save posts validate ModelState, run BeforeModelSave, call Logic, run AfterModelSaved and return
 * a MessageResult. Reads and deletes of existing rows go through CheckSiteConstraint, which
 * compares the row's site with SiteContext.Current.SiteId unless the action carries
 * [NotSiteConstraintDataPurview]. Actions that change data carry [DataChanged], so the base
 * class's OnDataChangedActionExecuted hook runs after them. The metadata and data-source helpers
 * fill ViewData keys that views read.
 */
using System;
using DradeZo.Foundation.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理一种数据的控制器：列表（Manage、GetList）、新建、修改、查看、删除。数据须属于当前站点（ISiteConstraint 或
    /// ICustomSiteConstraint），标记了 [NotSiteConstraintDataPurview] 的操作除外。
    /// </summary>
    public abstract class AdminController<TModel, TLogic> : AdminBaseController
        where TModel : class, new()
        where TLogic : IBaseLogic<TModel>
    {
        /// <summary>
        /// 注入到视图的字段元数据设置，ViewData 键
        /// </summary>
        public const string DynamicMetadataKey = "DynamicMetadata";

        /// <summary>
        /// ViewData 中上传路径规则参数（如 NodeId）的键；页面的上传控件把它们随上传请求带回
        /// </summary>
        public const string UploadRuleKey = "UploadRuleKeys";

        /// <summary>
        /// 注入到视图的类型元数据设置，ViewData 键
        /// </summary>
        public const string DynamicTypeMetadataKey = "DynamicTypeMetadata";

        protected AdminController(TLogic logic, ILogger logger = null) : base(logger)
        {
            Logic = logic;
        }

        /// <summary>
        /// 业务逻辑
        /// </summary>
        protected TLogic Logic { get; }

        /// <summary>
        /// 数据权限对应的控制器名（派生的控制器共用一个权限项时设置）
        /// </summary>
        protected string DataPurviewControllerName { get; set; }

        /// <summary>
        /// 数据权限对应的操作名
        /// </summary>
        protected string DataPurviewActionName { get; set; }

        /// <summary>
        /// 模型的主键、上级Id与显示列
        /// </summary>
        protected ModelTypeData<TModel> ModelTypeData { get; } = new ModelTypeData<TModel>();

        protected override string GetModelDisplayName()
        {
            return GetModelDisplayName(typeof(TModel));
        }

        protected string GetModelDisplayName(TModel model)
        {
            // The runtime type is used, so a derived model's own [DisplayName] wins; a null model
            // falls back to TModel.
            return GetModelDisplayName(model?.GetType() ?? typeof(TModel));
        }

        protected virtual string GetManagePageTitle()
        {
            return GetManagePageTitle(ModelDisplayName);
        }

        protected virtual string GetDetailsPageTitle()
        {
            return GetDetailsPageTitle(ModelDisplayName);
        }

        protected virtual string GetCreatePageTitle()
        {
            return GetCreatePageTitle(ModelDisplayName);
        }

        protected virtual string GetModifyPageTitle()
        {
            return GetModifyPageTitle(ModelDisplayName);
        }

        protected virtual string GetImportPageTitle()
        {
            return "导入" + ModelDisplayName;
        }

        #region 列表

        [HttpGet]
        public virtual ActionResult Manage()
        {
            // The hook runs before the title is set, so an override cannot change the title
            // through ViewBag.PageTitle.
            OnManageExecuting();
            ViewBag.PageTitle = GetManagePageTitle();
            return View();
        }

        protected virtual void OnManageExecuting()
        {
        }

        /// <summary>
        /// 列表的附加条件；null 为不附加
        /// </summary>
        protected virtual Expression<Func<TModel, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            return null;
        }

        [HttpPost]
        public virtual ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The public POST passes no grid purviews, so the result's Purviews is null.
            return GetList(searchParameters, null);
        }

        [NonAction]
        public virtual ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // An unbound parameter object is replaced by defaults. SetListRules may return null,
            // which means no extra condition.
            searchParameters = searchParameters ?? new PageSearchParameters();
            var list = Logic.GetPagedList(searchParameters, SetListRules(searchParameters));
            var result = new GridResult { Purviews = gridActionPurviews };
            result.SetDataSource(list);
            return result;
        }

        /// <summary>
        /// 列表各行的操作权限；没有请求操作权限时为 null
        /// </summary>
        protected IList<PageGridActionPurview> GetOperateColumnPurviews(IEnumerable<TModel> list, ICollection<string> gridActionPurviews)
        {
            // The list is enumerated here by Any and again when rows are built, so a lazily
            // evaluated source is run twice.
            if (gridActionPurviews == null || gridActionPurviews.Count == 0 || !list.Any())
            {
                return null;
            }
            return AuthorizeGridActionPurview(list, gridActionPurviews);
        }

        /// <summary>
        /// 验证各行的操作权限：默认为当前管理员在本控制器上有权限的操作，对每一行都允许
        /// </summary>
        protected virtual List<PageGridActionPurview> AuthorizeGridActionPurview(IEnumerable<TModel> list, ICollection<string> gridActionPurviews)
        {
            var area = RouteData.Values["area"] as string;
            var controller = RouteData.Values["controller"] as string;
            // A SuperAdmin keeps every requested operation; otherwise each name is checked as the
            // operation part under the current area and controller. For example, with
            // {"Modify","Delete"} requested and only the claim "Cms/Article/Modify", only Modify
            // is kept.
            var allowed = gridActionPurviews.Where(p => User.IsInRole(AdminAuthorizeAttribute.SuperAdminRole)
                || AdminAuthorizeAttribute.HasPurview(User, area, controller, p)).ToList();
            return CreateTruePurview(list, allowed);
        }

        /// <summary>
        /// 每一行都允许给出的操作
        /// </summary>
        protected List<PageGridActionPurview> CreateTruePurview(IEnumerable<TModel> list, ICollection<string> purviews)
        {
            // Each row gets its own dictionary with every allowed operation set to true. Row ids
            // come from the entity key, so the key value must be convertible to int.
            var key = EntityMetadata.GetKeyProperty(typeof(TModel));
            return list.Select(m =>
            {
                var dictionary = new GridActionPurviewDictionary();
                foreach (var purview in purviews)
                {
                    dictionary[purview] = true;
                }
                return new PageGridActionPurview { Id = Convert.ToInt32(key.GetValue(m)), PurviewDictionary = dictionary };
            }).ToList();
        }

        #endregion

        #region 新建、修改、查看

        [HttpGet]
        public virtual ActionResult Create()
        {
            var model = new TModel();
            // OnEditExecuting runs after the create-specific hook and is shared with Modify, so
            // common form setup belongs there.
            OnCreateExecuting(model);
            OnEditExecuting(model);
            ViewBag.PageTitle = GetCreatePageTitle();
            return View(model);
        }

        [HttpPost, DataChanged]
        public virtual ActionResult Create(TModel model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            // SetOrder runs before saving, so a new entity left at Order 0 is placed after the
            // existing ones.
            SetOrder(model);
            // The form is read only for form posts, because Request.Form throws for other content
            // types; other posts pass null.
            BeforeModelSave(model, Request.HasFormContentType ? Request.Form["EnableImageDown"].ToString() : null);
            Logic.Add(model);
            AfterModelSaved(model);
            // This calls the virtual overload, so a derived class can replace the response to a
            // successful create.
            return CreateSuccessMessage(model);
        }

        [HttpGet]
        public virtual ActionResult Modify(int id)
        {
            var model = Logic.GetEntity(id);
            // A row from another site is answered like a missing one, with 404.
            if (model == null || !CheckSiteConstraint(model))
            {
                return NotFound();
            }
            OnModifyExecuting(model);
            OnEditExecuting(model);
            ViewBag.PageTitle = GetModifyPageTitle();
            return View(model);
        }

        [HttpPost, DataChanged]
        public virtual ActionResult Modify(TModel model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            // The site check runs on the posted model's values, after binding.
            if (!CheckSiteConstraint(model))
            {
                return ErrorMessage("您无权限执行此操作！");
            }
            BeforeModelSave(model, Request.HasFormContentType ? Request.Form["EnableImageDown"].ToString() : null);
            Logic.Modify(model);
            AfterModelSaved(model);
            return ModifySuccessMessage(model);
        }

        [HttpGet]
        public virtual ActionResult Details(int id = 0)
        {
            var model = Logic.GetEntity(id);
            if (model == null || !CheckSiteConstraint(model))
            {
                return NotFound();
            }
            OnDetailsExecuting(model);
            ViewBag.PageTitle = GetDetailsPageTitle();
            return View(model);
        }

        protected virtual void OnEditExecuting(TModel model)
        {
        }

        protected virtual void OnModifyExecuting(TModel model)
        {
        }

        protected virtual void OnDetailsExecuting(TModel model)
        {
        }

        /// <summary>
        /// 新建页面打开前
        /// </summary>
        protected virtual void OnCreateExecuting(TModel model)
        {
        }

        /// <summary>
        /// 保存前；enableImageDown 为表单中“下载远程图片”的值
        /// </summary>
        protected virtual void BeforeModelSave(TModel model, string enableImageDown)
        {
            // This forwards to the one-argument overload, so a derived class may override either
            // one.
            BeforeModelSave(model);
        }

        protected virtual void BeforeModelSave(TModel model)
        {
        }

        /// <summary>
        /// 新实体的排序：有整数属性 Order 且为 0 时为已有实体数加一
        /// </summary>
        protected virtual void SetOrder(TModel model)
        {
            // Only a non-nullable int Order is handled. For example, with 5 existing rows and
            // Order 0, Order becomes Logic.Count() + 1 = 6; a non-zero Order is left unchanged.
            var order = typeof(TModel).GetProperty("Order");
            if (order != null && order.PropertyType == typeof(int) && (int)order.GetValue(model) == 0)
            {
                order.SetValue(model, Logic.Count() + 1);
            }
        }

        protected virtual void AfterModelSaved(TModel model = null)
        {
        }

        #endregion

        #region 删除

        [HttpPost, DataChanged]
        public virtual ActionResult Delete(int id)
        {
            // The entity is loaded first only to check its site; the delete itself is done by id.
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return WarningMessage("该内容不存在！");
            }
            if (!CheckSiteConstraint(model))
            {
                return ErrorMessage("您无权限执行此操作！");
            }
            Logic.Delete(id);
            AfterDelete(id);
            return DeleteSuccessMessage();
        }

        /// <summary>
        /// 删除一条数据之后
        /// </summary>
        protected virtual void AfterDelete(int id)
        {
        }

        /// <summary>
        /// 批量删除之后
        /// </summary>
        protected virtual void AfterBatchDelete(ICollection<int> ids)
        {
        }

        [HttpPost, DataChanged]
        public virtual ActionResult DeleteAndBackToManage(int id)
        {
            var result = Delete(id);
            // On success it redirects to Manage; otherwise the warning or error prompt from Delete
            // is returned unchanged.
            return result is MessageResult message && message.MessageType == MessageType.Success ? RedirectToAdminAction("Manage") : result;
        }

        [HttpPost, DataChanged]
        public virtual bool AjaxDelete(int id)
        {
            // Any result other than a success message, including a missing row, gives false.
            return Delete(id) is MessageResult message && message.MessageType == MessageType.Success;
        }

        [HttpPost, DataChanged]
        public virtual ActionResult BatchDelete(ICollection<int> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // Every id is loaded. Missing rows do not block the batch, but one row from another
            // site rejects the whole batch before anything is deleted.
            if (ids.Select(id => Logic.GetEntity(id)).Any(m => m != null && !CheckSiteConstraint(m)))
            {
                return ErrorMessage("您无权限执行此操作！");
            }
            Logic.BatchDelete(ids);
            AfterBatchDelete(ids);
            return BatchDeleteSuccessMessage();
        }

        /// <summary>
        /// 按条件批量修改（update 为成员初始化表达式，只改它列出的属性），返回成功消息
        /// </summary>
        protected ActionResult BatchUpdate(Expression<Func<TModel, bool>> where, Expression<Func<TModel, TModel>> update, string successMessage = null, string url = null)
        {
            Logic.BatchUpdate(where, update);
            // Without successMessage the text is "批量修改" plus the model name plus "成功！", and
            // without url the prompt leads to Manage.
            return SuccessMessage(successMessage ?? "批量修改" + ModelDisplayName + "成功！", url ?? Url.AdminAction("Manage"));
        }

        /// <summary>
        /// 删除当前站点（或上级数据）下的全部数据
        /// </summary>
        [HttpPost, DataChanged]
        public virtual ActionResult DeleteAll()
        {
            // Uses the same rules as the list, or all rows when there are none. Rows are filtered
            // by site in memory, their int keys are collected, and they are removed in one
            // BatchDelete call.
            var ids = Logic.GetMany(SetListRules(new PageSearchParameters()) ?? (m => true)).ToList()
                .Where(CheckSiteConstraint).Select(m => Convert.ToInt32(EntityMetadata.GetKeyProperty(typeof(TModel)).GetValue(m))).ToList();
            Logic.BatchDelete(ids);
            return DeleteAllSuccessMessage();
        }

        /// <summary>
        /// 按排序设置（JSON：[{ "Id": 主键, "Order": 序号 }]）保存排序
        /// </summary>
        [HttpPost, DataChanged]
        public virtual ActionResult Sort(string sortJson)
        {
            // When a model has both properties, Order is used in preference to Sort.
            var orderProperty = typeof(TModel).GetProperty("Order") ?? typeof(TModel).GetProperty("Sort");
            if (orderProperty == null || string.IsNullOrEmpty(sortJson))
            {
                return ErrorMessage("没有可排序的数据！");
            }
            // Items whose entity is missing or belongs to another site are skipped silently. Each
            // remaining entity is saved with its own Modify call. For example,
            // [{"Id":3,"Order":1}] sets entity 3's order to 1.
            foreach (var item in Newtonsoft.Json.Linq.JArray.Parse(sortJson))
            {
                var model = Logic.GetEntity((int)item["Id"]);
                if (model == null || !CheckSiteConstraint(model)) continue;
                // The value is converted to the property's underlying type, so int?, short and
                // similar order properties also work.
                orderProperty.SetValue(model, Convert.ChangeType((int)item["Order"], Nullable.GetUnderlyingType(orderProperty.PropertyType) ?? orderProperty.PropertyType));
                Logic.Modify(model);
            }
            return SuccessMessage("排序成功！");
        }

        /// <summary>
        /// 远程验证：属性值是否已被其他数据使用（已使用时返回提示文字）
        /// </summary>
        [HttpPost]
        public virtual ActionResult Exists(TModel model, string propertyName)
        {
            // An unknown or missing property name answers true, which lets the remote validation
            // pass.
            var property = typeof(TModel).GetProperty(propertyName ?? string.Empty);
            if (property == null)
            {
                return Json(true);
            }
            var key = EntityMetadata.GetKeyProperty(typeof(TModel));
            var value = property.GetValue(model);
            var id = key.GetValue(model);
            // All rows are loaded and compared in memory. The row with the posted key is excluded,
            // so a record being edited does not clash with itself.
            var exists = Logic.GetMany(null).AsEnumerable().Any(m => Equals(property.GetValue(m), value) && !Equals(key.GetValue(m), id));
            // jQuery remote validation treats true as valid and a string as the error text to
            // show.
            return Json(exists ? (object)("已存在相同的" + (property.Name) + "！") : true);
        }

        /// <summary>
        /// 导出列表为 Excel
        /// </summary>
        [HttpGet]
        public virtual ActionResult ExportExcel()
        {
            // Exports every row that matches the list rules, without paging.
            var list = Logic.GetMany(SetListRules(new PageSearchParameters()) ?? (m => true)).ToList();
            return DradeZo.Foundation.Utilities.ExportHelper.ToExcel(Logger, MetadataProvider, list, ModelDisplayName);
        }

        /// <summary>
        /// 导入的数据保存前
        /// </summary>
        protected virtual void OnImportExecuting(IEnumerable<TModel> models)
        {
        }

        /// <summary>
        /// 导入的数据保存后
        /// </summary>
        protected virtual void OnImportExecuted()
        {
        }

        /// <summary>
        /// 导入文件不可用：不在上传目录中、不是 Excel 文件或文件不存在
        /// </summary>
        protected bool ValidateUploadPathFailed(string filePath, DradeZo.Foundation.Utilities.PathHelper pathHelper)
        {
            // Returns true, meaning unusable, for an empty path, any "..", or a path outside the
            // upload virtual directory; the trailing "/" stops a directory whose name only begins
            // with the same text from passing.
            if (string.IsNullOrWhiteSpace(filePath) || filePath.Contains("..")
                || !filePath.StartsWith(DradeZo.Foundation.Utilities.PathHelper.UploadVirtualPath + "/", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            var extension = System.IO.Path.GetExtension(filePath).ToLowerInvariant();
            // The extension check ignores case, and the file must exist at the mapped physical
            // path.
            return (extension != ".xls" && extension != ".xlsx") || !System.IO.File.Exists(ServerHelper.HttpContextMapPath(filePath));
        }

        /// <summary>
        /// 保存时违反外键约束（引用了不存在的数据）的异常换成可读的提示，其他异常原样返回
        /// </summary>
        protected Exception ForeignKeyException(Exception ex)
        {
            // The search for "foreign key" looks at the innermost exception's message, ignoring
            // case; the replacement keeps the original exception as its inner exception.
            var inner = ex;
            while (inner.InnerException != null)
            {
                inner = inner.InnerException;
            }
            return inner.Message.IndexOf("foreign key", StringComparison.OrdinalIgnoreCase) >= 0
                ? new Exception("导入的数据引用了不存在的关联数据，导入失败！", ex)
                : ex;
        }

        /// <summary>
        /// 检查导入的数据，返回错误
        /// </summary>
        protected virtual List<object> ImportIsValid(IEnumerable<TModel> models)
        {
            // An empty list means no errors were found.
            return new List<object>();
        }

        #endregion

        #region 提示

        protected virtual ActionResult CreateSuccessMessage(TModel model)
        {
            return CreateSuccessMessage(model, null);
        }

        protected MessageResult CreateSuccessMessage(TModel model = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("添加" + GetModelDisplayName(model) + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected virtual ActionResult ModifySuccessMessage(TModel model)
        {
            // This override always leads to Manage, unlike the base helper, whose default url is
            // empty.
            return SuccessMessage("修改" + GetModelDisplayName(model) + "成功！", Url.AdminAction("Manage"));
        }

        #endregion

        #region 元数据与数据源

        /// <summary>
        /// 为字段提供下拉数据源（视图按 "{字段名}DataSource" 读取）
        /// </summary>
        protected void InjectDataSource<TProperty>(Expression<Func<TModel, TProperty>> property, IEnumerable<SelectListItem> dataSource)
        {
            ViewData[DataSourceHelper.GetDataSourceViewDataKey(PropertyName(property))] = dataSource;
        }

        protected void InjectDataSource(string dataSourceName, IEnumerable dataSource)
        {
            ViewData[DataSourceHelper.GetDataSourceViewDataKey(dataSourceName)] = dataSource;
        }

        /// <summary>
        /// 覆盖字段的元数据设置
        /// </summary>
        protected void InjectPropertyDynamicMetadata<TProperty>(Expression<Func<TModel, TProperty>> property, DynamicPropertySetting setting)
        {
            InjectPropertyDynamicMetadata(PropertyName(property), setting);
        }

        protected void InjectPropertyDynamicMetadata<TProperty>(Expression<Func<TModel, TProperty>> property, Action<DynamicPropertySetting> configure)
        {
            var setting = new DynamicPropertySetting();
            configure(setting);
            InjectPropertyDynamicMetadata(PropertyName(property), setting);
        }

        /// <summary>
        /// 上传路径规则的参数，放入 ViewData[UploadRuleKey]
        /// </summary>
        protected void SetUploadRuleToViewData(string key, string value)
        {
            // The dictionary is created on first use and compares keys without regard to case;
            // setting the same key again replaces its value.
            if (!(ViewData[UploadRuleKey] is Dictionary<string, string> rules))
            {
                ViewData[UploadRuleKey] = rules = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            rules[key] = value;
        }

        protected void InjectPropertyDynamicMetadata(string propertyName, DynamicPropertySetting setting)
        {
            // Property names are matched case-sensitively here, and a later setting for the same
            // property replaces the earlier one.
            if (!(ViewData[DynamicMetadataKey] is Dictionary<string, DynamicPropertySetting> settings))
            {
                ViewData[DynamicMetadataKey] = settings = new Dictionary<string, DynamicPropertySetting>();
            }
            settings[propertyName] = setting;
        }

        protected void InjectTypeDynamicMetadata(DynamicTypeSetting setting)
        {
            // Only one type setting is kept; a later call replaces it.
            ViewData[DynamicTypeMetadataKey] = setting;
        }

        private static string PropertyName(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return (body as MemberExpression)?.Member.Name ?? body.ToString();
        }

        #endregion

        /// <summary>
        /// 数据是否属于当前站点（或来自当前站点）
        /// </summary>
        protected bool CheckSiteConstraint(TModel model)
        {
            // The opt-out is read from the executing action's method, including inherited
            // declarations, so it applies to every check made during that action.
            if (ControllerContext.ActionDescriptor?.MethodInfo?.IsDefined(typeof(NotSiteConstraintDataPurviewAttribute), true) == true)
            {
                return true;
            }
            int? siteId = null;
            // A controller's custom constraint takes precedence, even when the model also
            // implements ISiteConstraint.
            if (this is ICustomSiteConstraint<TModel> custom)
            {
                siteId = custom.CustomGetSiteConstraint(model);
            }
            else if (model is ISiteConstraint constrained)
            {
                siteId = constrained.SiteId;
            }
            // A null site means the data is not tied to a site. For example, with current site 2,
            // SiteId 2 passes, while SiteId 3 goes on to the source-site check.
            if (siteId == null || siteId == SiteContext.Current.SiteId)
            {
                return true;
            }
            // Data from another site is still allowed when its source site, as given by the
            // controller, equals the current site.
            return this is ICustomSourceSiteIdConstraint<TModel> source && source.CustomGetSourceSiteIdConstraint(model) == SiteContext.Current.SiteId;
        }
    }
}

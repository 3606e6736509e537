/*
 * Read-only extend-field service for the front end. It lists a mold's fields in order, loads their
 * options and publishes them as view drop-down sources, using the same helper as the admin logic
 * but without upload providers.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 前台使用的扩展字段服务
    /// </summary>
    public class BaseExtendFieldService<TField, TMold, TContext> : BaseService<TField, GenericRepository<TField, TContext>>
        where TField : BaseExtendField<TMold>
        where TMold : class
        where TContext : DbContext
    {
        public BaseExtendFieldService(GenericRepository<TField, TContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 模型的扩展字段，按排序
        /// </summary>
        public virtual IEnumerable<TField> GetExtendFields(int moldId)
        {
            // Ordered by Order and materialised, matching the admin logic's result.
            return GetMany(f => f.MoldId == moldId).OrderBy(f => f.Order).ToList();
        }

        /// <summary>
        /// 读出字段的选项
        /// </summary>
        public void InjectExtendFieldList(IEnumerable<TField> extendFields, Microsoft.AspNetCore.Http.HttpContext httpContext = null)
        {
            // Fills ListItems in place; a field with no ListItems setting gets an empty
            // dictionary.
            ExtendFieldInjection.InjectExtendFieldList(extendFields);
        }

        /// <summary>
        /// 字段的选项作为视图的下拉数据源
        /// </summary>
        public void InjectExtendFieldAttributeList(Microsoft.AspNetCore.Mvc.ViewFeatures.ViewDataDictionary viewData, IEnumerable<TField> extendFields)
        {
            // Run after InjectExtendFieldList, since fields without options are skipped.
            ExtendFieldInjection.InjectExtendFieldAttributeList(viewData, extendFields);
        }
    }
}

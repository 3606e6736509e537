/*
 * Business logic for extend fields, in two forms: one over a plain GenericRepository and one over
 * an ICachedRepository. Both expose the same operations. These are the fields of one mold ordered
 * by Order, loading each field's options, publishing those options as view drop-down sources, and
 * building upload providers. Options and view data are handled by ExtendFieldInjection and upload
 * providers by ExtendFieldUploadProviders, so both classes behave alike.
 * InjectExtendFieldAttributeList skips fields whose ListItems is null or empty, so
 * InjectExtendFieldList must run first.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的业务逻辑
    /// </summary>
    public class BaseExtendFieldLogic<TField, TMold, TContext> : BaseLogic<TField, GenericRepository<TField, TContext>>
        where TField : BaseExtendField<TMold>
        where TMold : class
        where TContext : DbContext
    {
        public BaseExtendFieldLogic(GenericRepository<TField, TContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 模型的扩展字段，按排序
        /// </summary>
        public virtual IEnumerable<TField> GetExtendFields(int moldId)
        {
            // The list is materialised, so callers can enumerate it more than once without
            // querying again.
            return GetMany(f => f.MoldId == moldId).OrderBy(f => f.Order).ToList();
        }

        /// <summary>
        /// 读出字段的选项
        /// </summary>
        public void InjectExtendFieldList(IEnumerable<TField> extendFields, Microsoft.AspNetCore.Http.HttpContext httpContext = null)
        {
            // Fills ListItems on the given objects in place; a null sequence is treated as empty.
            ExtendFieldInjection.InjectExtendFieldList(extendFields);
        }

        /// <summary>
        /// 字段的选项作为视图的下拉数据源
        /// </summary>
        public void InjectExtendFieldAttributeList(Microsoft.AspNetCore.Mvc.ViewFeatures.ViewDataDictionary viewData, IEnumerable<TField> extendFields)
        {
            // Needs ListItems already filled; fields without options add nothing to viewData.
            ExtendFieldInjection.InjectExtendFieldAttributeList(viewData, extendFields);
        }

        /// <summary>
        /// 图片与文件扩展字段的上传提供者
        /// </summary>
        public virtual IEnumerable<IUploadProvider> GetUploadProviders(IServiceScopeFactory serviceScopeFactory)
        {
            // Built from every stored field of Image or File type across all molds, not just one,
            // so each such field gets its own upload key.
            return ExtendFieldUploadProviders.Create(GetAll());
        }
    }

    /// <summary>
    /// 带缓存的扩展字段业务逻辑
    /// </summary>
    public class CachedBaseExtendFieldLogic<TField, TMold, TContext, TRepository> : CachedBaseLogic<TField, TRepository>
        where TField : BaseExtendField<TMold>
        where TMold : class
        where TContext : DbContext
        where TRepository : ICachedRepository<TField>
    {
        /// <summary>
        /// Caching is left to the repository and base class; the methods below only read through
        /// them.
        /// </summary>
        public CachedBaseExtendFieldLogic(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 模型的扩展字段，按排序
        /// </summary>
        public virtual IEnumerable<TField> GetExtendFields(int moldId)
        {
            // Same query as the uncached logic, read through the cached repository.
            return GetMany(f => f.MoldId == moldId).OrderBy(f => f.Order).ToList();
        }

        /// <summary>
        /// 读出字段的选项
        /// </summary>
        public void InjectExtendFieldList(IEnumerable<TField> extendFields, Microsoft.AspNetCore.Http.HttpContext httpContext = null)
        {
            // Same in-place option loading as the uncached logic.
            ExtendFieldInjection.InjectExtendFieldList(extendFields);
        }

        /// <summary>
        /// 字段的选项作为视图的下拉数据源
        /// </summary>
        public void InjectExtendFieldAttributeList(Microsoft.AspNetCore.Mvc.ViewFeatures.ViewDataDictionary viewData, IEnumerable<TField> extendFields)
        {
            // As in the uncached logic, fields with no options are skipped.
            ExtendFieldInjection.InjectExtendFieldAttributeList(viewData, extendFields);
        }

        /// <summary>
        /// 图片与文件扩展字段的上传提供者
        /// </summary>
        public virtual IEnumerable<IUploadProvider> GetUploadProviders(IServiceScopeFactory serviceScopeFactory)
        {
            // Reads all fields through the cache, then keeps Image and File fields as above.
            return ExtendFieldUploadProviders.Create(GetAll());
        }
    }

    /// <summary>
    /// 扩展字段的上传提供者
    /// </summary>
    internal static class ExtendFieldUploadProviders
    {
        /// <summary>
        /// Accepts any BaseExtendField, so both logic classes share this code.
        /// </summary>
        public static IEnumerable<IUploadProvider> Create(IEnumerable<BaseExtendField> fields)
        {
            // Text, MultipleSelection and GridView fields get no provider. ToList builds every
            // provider at once, so a malformed UploadConfig fails here rather than later.
            return fields.Where(f => f.ExtendFieldType == ExtendFieldType.Image || f.ExtendFieldType == ExtendFieldType.File)
                .Select(f => new ExtendFieldUploadProvider(f))
                .ToList();
        }
    }
}

/*
 * Resolves the per-request IModelMetadataProvider and wraps it so callers can ask for metadata
 * with an extra model accessor argument that is ignored.
 */
using System;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 当前请求的模型元数据提供者（ASP.NET Core 的 IModelMetadataProvider）
    /// </summary>
    public static class ModelMetadataProviders
    {
        /// <summary>
        /// Builds a new adapter on each read from the current request's services; outside a
        /// request, when HttpContextTemp has no context, it throws InvalidOperationException
        /// instead of returning null.
        /// </summary>
        public static ModelMetadataProviderAdapter Current => new ModelMetadataProviderAdapter(
            (HttpContextTemp.Current?.RequestServices ?? throw new InvalidOperationException("ModelMetadataProviders 只能在请求中使用。")).GetRequiredService<IModelMetadataProvider>());
    }

    /// <summary>
    /// 以 (模型取值器, 类型[, 属性名]) 的形式取元数据；取值器不使用
    /// </summary>
    public class ModelMetadataProviderAdapter
    {
        private readonly IModelMetadataProvider provider;

        public ModelMetadataProviderAdapter(IModelMetadataProvider provider)
        {
            this.provider = provider;
        }

        public ModelMetadata GetMetadataForType(Func<object> modelAccessor, Type modelType)
        {
            // A null type returns null instead of reaching the provider.
            return modelType == null ? null : provider.GetMetadataForType(modelType);
        }

        public ModelMetadata GetMetadataForProperty(Func<object> modelAccessor, Type containerType, string propertyName)
        {
            return provider.GetMetadataForProperty(containerType, propertyName);
        }
    }
}

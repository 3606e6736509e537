// Stand-in for the configuration attributes of Enterprise Library (not served by NuGet) that DradeZoComponents's
// cache manager carries: they name the types that read its settings and create it.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ConfigurationNameMapperAttribute : Attribute
    {
        public ConfigurationNameMapperAttribute(Type nameMappingObjectType)
        {
            NameMappingObjectType = nameMappingObjectType;
        }

        public Type NameMappingObjectType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class CustomFactoryAttribute : Attribute
    {
        public CustomFactoryAttribute(Type factoryType)
        {
            FactoryType = factoryType;
        }

        public Type FactoryType { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Configuration
{
    /// <summary>
    /// Finds the name of the default cache manager in the settings.
    /// </summary>
    public class CacheManagerDataRetriever
    {
    }
}

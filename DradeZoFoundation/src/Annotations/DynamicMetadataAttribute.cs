using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 可在运行时注入元数据（InjectPropertyDynamicMetadata）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class DynamicMetadataAttribute : Attribute
    {
    }
}

/*
 * Carries a display-name override for a model type at runtime.
 */
namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 运行时注入到模型类型元数据的设置
    /// </summary>
    public class DynamicTypeSetting
    {
        public string DisplayName { get; set; }
    }
}

/*
 * Configuration read through BaseConfig's shared Instance. It holds the identifier-rule switch and
 * a map from module names to display names. The static helpers read the current Instance on each
 * call.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 可在后台调整的模型属性设置：是否启用索引号规则、各模块的显示名称
    /// </summary>
    public class DynamicSettingModelProperty : BaseConfig<DynamicSettingModelProperty>
    {
        /// <summary>
        /// 是否启用索引号规则
        /// </summary>
        public bool EnableIdentifierRule { get; set; } = true;

        /// <summary>
        /// 模块名 → 显示名称
        /// </summary>
        public Dictionary<string, string> ModuleDisplayNames { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// 是否启用索引号规则
        /// </summary>
        public static bool IdentifierRuleValue()
        {
            return Instance.EnableIdentifierRule;
        }

        /// <summary>
        /// 模块的显示名称；未设置时为 defaultName
        /// </summary>
        public static string ModuleDisplayName(string moduleName, string defaultName)
        {
            // A missing key or an empty stored name both fall back to defaultName.
            return Instance.ModuleDisplayNames.TryGetValue(moduleName, out var name) && !string.IsNullOrEmpty(name) ? name : defaultName;
        }
    }
}

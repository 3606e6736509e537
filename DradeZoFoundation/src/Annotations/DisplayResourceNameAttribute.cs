/*
 * Attached to a class or field, it only stores the three strings the constructor requires. Filling
 * the placeholder in ResourceText from the module's resource name, and falling back to
 * DefaultText, are left to the code that reads this attribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 显示名称中可按模块资源替换的文字：{Module}由该模块的资源名称替换，模块无资源时用默认文字
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, AllowMultiple = false)]
    public class DisplayResourceNameAttribute : Attribute
    {
        public DisplayResourceNameAttribute(string moduleName, string resourceText, string defaultText)
        {
            ModuleName = moduleName;
            ResourceText = resourceText;
            DefaultText = defaultText;
        }

        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// 含{模块名称}占位的文字
        /// </summary>
        public string ResourceText { get; set; }
        /// <summary>
        /// 默认文字
        /// </summary>
        public string DefaultText { get; set; }
    }
}

/*
 * Marks the image upload configuration and carries only a tooltip that explains the upload path
 * rules; no display name is passed.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 图片上传配置
    /// </summary>
    public class UploadImageConfigAttribute : BaseAttribute
    {
        public UploadImageConfigAttribute()
        {
        }

        /// <summary>
        /// 上传路径规则说明
        /// </summary>
        public string UploadPathRuleToolTip { get; set; }
    }
}

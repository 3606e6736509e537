/*
 * Marks the file upload configuration and carries only a tooltip that explains the upload path
 * rules; no display name is passed.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 文件上传配置
    /// </summary>
    public class UploadFileConfigAttribute : BaseAttribute
    {
        public UploadFileConfigAttribute()
        {
        }

        /// <summary>
        /// 上传路径规则说明
        /// </summary>
        public string UploadPathRuleToolTip { get; set; }
    }
}

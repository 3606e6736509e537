using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 富文本编辑器
    /// </summary>
    public class UEditorAttribute : StringAttribute
    {
        public UEditorAttribute()
        {
        }

        public UEditorAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 上传提供程序键
        /// </summary>
        public string UploadProviderKey { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 工具栏
        /// </summary>
        public ToolBar ToolBar { get; set; }
        /// <summary>
        /// 是否下载远程图片
        /// </summary>
        public bool EnableImageDown { get; set; }
        /// <summary>
        /// 是否自动长高
        /// </summary>
        public bool AutoHeightEnabled { get; set; }
    }
}

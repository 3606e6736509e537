using System.ComponentModel;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 全站的上传配置
    /// </summary>
    [DisplayName("上传配置")]
    public class GlobalUploadConfig : BaseConfig<GlobalUploadConfig>
    {
        /// <summary>
        /// 上传文件的目录（网站根目录下）
        /// </summary>
        [Text("上传目录")]
        public string UploadDirectory { get; set; } = "UploadFiles";
    }
}

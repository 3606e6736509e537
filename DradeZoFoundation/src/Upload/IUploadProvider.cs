using System.Collections.Specialized;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传提供者：一个上传字段的设置与路径规则
    /// </summary>
    public interface IUploadProvider
    {
        /// <summary>
        /// 上传键（类名去掉 UploadProvider）
        /// </summary>
        string GetUploadProviderKey();

        IUploadConfig GetUploadConfig();

        /// <summary>
        /// 按规则与参数得出上传目录（相对于上传根目录）
        /// </summary>
        string ResolveUploadPath(string uploadPathRule, NameValueCollection uploadRuleKeys);
    }
}

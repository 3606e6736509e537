using System.Collections.Specialized;

namespace DradeZo.Foundation.Down
{
    /// <summary>
    /// 下载远程文件到上传目录
    /// </summary>
    public interface IDownloadProvider
    {
        /// <summary>
        /// 按上传键 uploadProviderKey 的设置下载图片
        /// </summary>
        DownloadResult DownloadImage(string url, string uploadProviderKey, NameValueCollection uploadRuleKeys = null);

        /// <summary>
        /// 下载站群数据中心的文件，fileName 为空时取地址中的文件名
        /// </summary>
        DownloadResult DownLoadFileForDataCenter(string url, string uploadProviderKey, NameValueCollection uploadRuleKeys, string fileName);
    }
}

using System.Collections.Generic;
using DradeZo.Foundation.Upload;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 音视频转码：上传的视频转为 MP4 与多种码率
    /// </summary>
    public interface IMediaConverterProvider
    {
        /// <summary>
        /// 上传文件的上下文（物理根目录与虚拟根路径）
        /// </summary>
        UploadFileContext GetUploadFileContext();

        /// <summary>
        /// 文件的相对（虚拟）路径
        /// </summary>
        string GetRelativePath(string path, UploadFileContext context);

        /// <summary>
        /// 内容正文中的视频地址
        /// </summary>
        List<string> GetVideoUrlList(string content);

        /// <summary>
        /// 把内容中的视频转为 MP4
        /// </summary>
        void RemoteConvertVideoToMp4<TModel>(TModel model);

        /// <summary>
        /// 正文中的视频地址换为转码后的地址
        /// </summary>
        void ReplaceVideoRate<TModel>(TModel model, string content);
    }
}

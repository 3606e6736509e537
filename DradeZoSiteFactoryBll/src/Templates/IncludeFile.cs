using System.IO;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 包含文件：网站包含文件目录（SiteOption.IncludeFilePath）下由模板生成的文件。
    /// 包含文件的定义和生成它们的标签引擎不在本仓库中，这里只建立包含文件目录。
    /// </summary>
    public static class IncludeFile
    {
        /// <summary>
        /// 生成所有包含文件（安装完成和每一步升级之后调用）
        /// </summary>
        public static void CreateAllIncludeFile()
        {
            Directory.CreateDirectory(Utility.ServerMapPath("~/" + SiteConfig.SiteOption.IncludeFilePath));
        }
    }
}

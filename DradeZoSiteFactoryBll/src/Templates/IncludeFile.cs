/*
 * Generates include files by rendering each template from the include folder under the template
 * directory and writing the output, under the same file name, into the site's include folder.
 */
using System.IO;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 包含文件：网站包含文件目录（SiteOption.IncludeFilePath）下由模板生成的文件。每个包含文件的模板放在模板目录下
    /// 同名的文件夹中（如 Template/Include/Footer.html），解析后保存为包含文件目录中的同名文件（Include/Footer.html）。
    /// </summary>
    public static class IncludeFile
    {
        /// <summary>
        /// 生成所有包含文件（安装完成和每一步升级之后调用）
        /// </summary>
        public static void CreateAllIncludeFile()
        {
            string includeDir = Utility.ServerMapPath("~/" + SiteConfig.SiteOption.IncludeFilePath);
            // The output folder is created even if there are no templates to render.
            Directory.CreateDirectory(includeDir);
            var templateDir = new DirectoryInfo(Utility.ServerMapPath("~/" + SiteConfig.SiteOption.TemplateDir + "/" + SiteConfig.SiteOption.IncludeFilePath));
            if (!templateDir.Exists)
            {
                // When the template folder does not exist, nothing is generated and no error is
                // raised.
                return;
            }
            // Only files directly in the folder are read; subfolders are not.
            foreach (FileInfo file in templateDir.GetFiles())
            {
                var templateInfo = new TemplateInfo
                {
                    TemplateContent = FileSystemObject.ReadFile(file.FullName),
                    RootPath = HttpRuntime.AppDomainAppPath,
                    PageName = SiteConfig.SiteOption.IncludeFilePath + "/" + file.Name
                };
                // Existing include files with the same name are overwritten.
                FileSystemObject.WriteFile(Path.Combine(includeDir, file.Name), TemplateTransform.GetHtml(templateInfo));
            }
        }
    }
}

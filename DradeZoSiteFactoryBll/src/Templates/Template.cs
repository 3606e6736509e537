/*
 * Reads template files from the template directory, and loads and saves the front-end template
 * list, an XML file kept at a fixed path. To edit the list, callers load it with TemplateList,
 * change the XmlDocument, then write it back with UpateTemplateList. That call overwrites the
 * whole file.
 */
using System.IO;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 模板文件：模板目录（SiteOption.TemplateDir）下的模板内容，以及前台动态页面的模板列表
    /// ~/Config/FrontTemplateList.config（FrontTemplateList/语言/FrontTemplate[@Key,@Value]）。
    /// </summary>
    public static class Template
    {
        private const string TemplateListFile = "~/Config/FrontTemplateList.config";

        /// <summary>
        /// 模板内容；templatePath 是模板目录下的路径，如 "/其他模板/Google地图模板.html"。
        /// 路径为空或文件不存在时为空字符串
        /// </summary>
        public static string GetTemplateContent(string templatePath)
        {
            if (string.IsNullOrEmpty(templatePath))
            {
                return string.Empty;
            }
            // Leading slashes or backslashes are trimmed, so "/a/b.html" and "a/b.html" map to the
            // same file under the template directory.
            string file = Utility.ServerMapPath("~/" + SiteConfig.SiteOption.TemplateDir + "/" + templatePath.TrimStart('/', '\\'));
            return File.Exists(file) ? FileSystemObject.ReadFile(file) : string.Empty;
        }

        /// <summary>
        /// 模板内容。模板路径已按语言选定（节点和前台模板列表按语言保存），cultureName 不改变读到的文件
        /// </summary>
        public static string GetTemplateContent(string templatePath, string cultureName)
        {
            // cultureName is ignored, so both overloads read the same file.
            return GetTemplateContent(templatePath);
        }

        /// <summary>
        /// 前台动态页面的模板列表
        /// </summary>
        public static XmlDocument TemplateList()
        {
            XmlDocument templateList = new XmlDocument();
            // Load throws if the file is missing or is not valid XML; no fallback document is
            // built.
            templateList.Load(Utility.ServerMapPath(TemplateListFile));
            return templateList;
        }

        /// <summary>
        /// 保存前台动态页面的模板列表
        /// </summary>
        public static void UpateTemplateList(XmlDocument templateList)
        {
            templateList.Save(Utility.ServerMapPath(TemplateListFile));
        }
    }
}

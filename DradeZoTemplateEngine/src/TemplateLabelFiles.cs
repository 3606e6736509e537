/*
 * Loads label definitions from XML files whose paths come from EngineUtility, and reads pager
 * label templates from a separate directory. GetCacheLabelByName looks in SiteCache first. On a
 * miss it calls GetLabelByName and caches the result with a dependency on the label file, so
 * editing or deleting the file drops the entry. A missing file or malformed XML yields an object
 * with IsNull set rather than null, while pager lookups return an empty string on any handled
 * failure.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.TemplateEngine
{
    /// <summary>
    /// 标签文件操作类
    /// </summary>
    public static class TemplateLabelFiles
    {
        #region 标签库路径
        /// <summary>
        /// 模块标签模板地址
        /// </summary>
        public static string LabelLibPath
        {
            get { return SiteConfig.SiteOption.LabelDir; }
        }
        /// <summary>
        ///分页标签（模块）模板地址
        /// </summary>
        public static string PagerLabelLibPath
        {
            get { return SiteConfig.SiteOption.PagerLabelDir; }
        }
        #endregion

        #region 取得标签文件
        /// <summary>
        /// 取得标签文件
        /// </summary>
        /// <param name="labelName"></param>
        /// <returns></returns>
        /// <remarks>
        /// 如果标签文件不存在或xml文件无法解析，则返回Null对象
        /// </remarks>
        public static EngineLabelManageInfo GetCacheLabelByName(string labelName)
        {
            // The label name is part of the key, so each label has its own cache entry.
            string key = "CK_Label_LabelManageInfo_" + labelName;
            var labelFilePath = EngineUtility.GetLabelPath(labelName);
            var engineLabelManageInfo = SiteCache.Get(key) as EngineLabelManageInfo;
            if (engineLabelManageInfo == null)
            {
                engineLabelManageInfo = GetLabelByName(labelName);
                // Nothing is cached when the file is missing, so each call rebuilds the IsNull
                // result and picks up the file once it appears; a malformed file's IsNull result
                // is cached until the file changes.
                if (File.Exists(labelFilePath))
                    SiteCache.Insert(key, engineLabelManageInfo, new System.Web.Caching.CacheDependency(labelFilePath));
            }
            return engineLabelManageInfo;
        }

        public static EngineLabelManageInfo GetLabelByName(string labelName)
        {
            //判断标签文件是否存在
            var doc = new XmlDocument();
            var elmi = new EngineLabelManageInfo();
            string labelFilePath = EngineUtility.GetLabelPath(labelName);
            if (!File.Exists(labelFilePath))
            {
                return new EngineLabelManageInfo(true);
            }
            try
            {
                string xmlString = FileSystemObject.ReadFile(labelFilePath);
                doc.LoadXml(xmlString);
                elmi.Name = labelName;
                elmi.UpdateTime = File.GetLastWriteTime(labelFilePath);
                XmlNode labeltype = doc.SelectSingleNode("root/LabelType");
                elmi.Type = labeltype == null ? "" : labeltype.InnerText;
                // Define holds the whole document's XML, not only one node.
                elmi.Define = new StringBuilder(doc.InnerXml);
                XmlNode labeltemplate = doc.SelectSingleNode("root/LabelTemplate");
                // A missing LabelTemplate node gives an empty template.
                elmi.Template = new StringBuilder(labeltemplate == null ? "" : doc.SelectSingleNode("root/LabelTemplate").InnerText);
                // The element is spelled EnabelAjax in label files; without it EnableAjax stays
                // false.
                if (doc.SelectSingleNode("root/EnabelAjax") != null)
                {
                    elmi.EnableAjax = DataConverter.CBoolean(doc.SelectSingleNode("root/EnabelAjax").InnerText);
                }
            }
            catch (XmlException)
            {
                // Only XML parse errors are turned into the IsNull result; other exceptions leave
                // this method.
                return new EngineLabelManageInfo(true);
            }
            return elmi;
        }
        #endregion

        #region 取得分页标签库文件

        /// <summary>
        /// Returns the LabelTemplate text of the named pager label, or an empty string when the
        /// file is missing, unreadable or not valid XML.
        /// </summary>
        public static string GetPagerLabelTemplate(string name)
        {
            string result ;
            string pagerLabelFile =EngineUtility.GetPagerLabelPath(PagerLabelLibPath,name);
            if (File.Exists(pagerLabelFile))
            {
                try
                {
                    var fileInfo = new FileInfo(pagerLabelFile);
                    var xmlDocument = new XmlDocument();
                    using (StreamReader streamReader = fileInfo.OpenText())
                    {
                        xmlDocument.Load(streamReader);
                        result = xmlDocument.SelectSingleNode("root/LabelTemplate").InnerText;
                    }
                    return result;
                }
                catch (IOException)
                {
                    return string.Empty;
                }
                catch (XmlException)
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

    }
}

/*
 * Locates label definition files on disk and keeps a cached XML index of them. On a cache miss,
 * GenerateLabelNavigate first moves loose .config files in the label root into subfolders named by
 * each file's LabelType. It then builds one category element per subfolder, with one label element
 * per .config file, saves the index as LabelNavigate.xml in the label root and caches it. The
 * cache entry depends on the label root, its immediate subfolders and the site option config file,
 * so a change there drops it and the next read rebuilds it. GetLabelPath resolves a label name to
 * its file through this index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Xml;
using DradeZo.Framework.Components;

namespace DradeZo.TemplateEngine
{
    public static class EngineUtility
    {
        /// <summary>
        /// Cache key for the array of watched paths; GenerateLabelNavigate removes it so the list
        /// is rebuilt after folders change.
        /// </summary>
        private static readonly string _labelCacheDepCacheKey = "CK_Label_Navigate_LabelCacheDep";
        private static readonly string _navXmlDocCacheKey = "CK_Label_Navigate_XmlDoc";
        private static string _labelPhyLibPath = ""; //物理路径
        /// <summary>
        /// Last document built by GenerateLabelNavigate; NavXmlDoc returns it right after a rebuild
        /// instead of reading the cache again.
        /// </summary>
        private static XmlDocument _navXmlDoc;

        private static string _navigateFilePath
        {
            get { return LabelPhyLibPath + "LabelNavigate.xml"; }
        }

        #region NavXmlDoc label属性文档

        private static XmlDocument NavXmlDoc
        {
            get
            {
                // A miss happens on first use and whenever a watched folder or the config file
                // changes, because the entry was inserted with GetLabelCacheDep.
                var doc = SiteCache.Get(_navXmlDocCacheKey) as XmlDocument;
                if (doc == null)
                {
                    GenerateLabelNavigate();
                    doc = _navXmlDoc;
                }
                return doc;
            }
        }

        #endregion

        #region 获取LabelPath信息,生成文件依赖

        /// <summary>
        /// Builds a dependency on the label root, each of its immediate subfolders (not deeper
        /// ones) and the SiteOption config file. The path list is cached with a dependency on those
        /// same paths, so it is recomputed after a change. A new CacheDependency is returned on
        /// each call because one instance can be attached to only one cache entry.
        /// </summary>
        public static CacheDependency GetLabelCacheDep()
        {
            var watchedPaths = SiteCache.Get(_labelCacheDepCacheKey) as string[];
            if (watchedPaths == null)
            {
                var di = new DirectoryInfo(LabelPhyLibPath);
                if (!di.Exists)
                {
                    // Creating the root first keeps GetDirectories and the dependency from failing
                    // on a missing folder.
                    di.Create();
                }
                var dirs = new List<string>();
                DirectoryInfo[] subdirs = di.GetDirectories();
                foreach (DirectoryInfo subdir in subdirs)
                {
                    dirs.Add(subdir.FullName);
                }
                dirs.Add(LabelPhyLibPath);
                dirs.Add(SiteConfig.GetConfigPath<SiteOption>());
                watchedPaths = dirs.ToArray();
                SiteCache.Insert(_labelCacheDepCacheKey, watchedPaths, new CacheDependency(watchedPaths));
            }
            return new CacheDependency(watchedPaths);
        }

        #endregion

        /// <summary>
        /// Turns brace markup into angle brackets and strips the two-character text "/n" (not a
        /// newline). For example, "{a id="1"/}" becomes "&lt;a id="1"/&gt;". Braces inside
        /// attribute values are converted too, and a null body throws.
        /// </summary>
        public static string FormatLabel(string labelBody)
        {
            return labelBody.Replace("/n", string.Empty).Replace("{", "<").Replace("}", ">");
        }

        #region LabelPath

        private static string _labelLibPath
        {
            get
            {
                return SiteConfig.SiteOption.LabelDir;
            }
        }

        public static string LabelPhyLibPath
        {
            get
            {
                // Recomputed on every read, so a changed LabelDir takes effect at once. The result
                // always ends in a path separator.
                _labelPhyLibPath = GetPhyPath(_labelLibPath);
                return _labelPhyLibPath;
            }
        }

        #endregion

        #region GetPath

        private static string NavigateFilePath
        {
            get { return _navigateFilePath; }
        }

        private static bool NavigateFileExists
        {
            get { return File.Exists(NavigateFilePath); }
        }

        /// <summary>
        /// 获得标签路径,以文件系统路径方式表达"d:\\wwwroot\\web\\label"
        /// </summary>
        /// <returns>标签路径</returns>
        public static string GetLabelPath()
        {
            return LabelPhyLibPath;
        }

        /// <summary>
        /// 通过标签名获得标签所在路径
        /// </summary>
        /// <param name="labelName">标签名称</param>
        /// <returns>路径</returns>
        public static string GetLabelPath(string labelName)
        {
            // Dots are removed before both the index lookup and the file name. For example,
            // "news.list" in category "article" gives <root>article<sep>newslist.config. An
            // unindexed name gets an empty category, so the path points directly under the root,
            // with a doubled separator.
            labelName = labelName.Replace(".", "");
            return LabelPhyLibPath
                   + GetCategory(labelName)
                   + Path.DirectorySeparatorChar + labelName + ".config";
        }

        /// <summary>
        /// 通过标签名获得标签所在路径
        /// </summary>
        /// <param name="pagerLabelLibPath">分页标签库路径</param>
        /// <param name="labelName">标签名称</param>
        /// <returns>路径</returns>
        public static string GetPagerLabelPath(string pagerLabelLibPath, string labelName)
        {
            // The pager library path is mapped like the label directory, but no category subfolder
            // is looked up.
            return GetPhyPath(pagerLabelLibPath) + labelName.Replace(".", "") + ".config";
        }

        /// <summary>
        /// 根据标签名获得类型
        /// </summary>
        /// <param name="labelName">标签名名</param>
        /// <returns>所在类型</returns>
        private static string GetCategory(string labelName)
        {
            // Rebuilds when LabelNavigate.xml is missing from disk, even if a cached index exists;
            // NavXmlDoc below may rebuild again on a cache miss.
            if (!NavigateFileExists)
            {
                GenerateLabelNavigate();
            }
            // Matching ignores case for ASCII letters only: the attribute is lowered with
            // translate and the argument with ToLower. The first match in document order wins.
            XmlNode node = NavXmlDoc.SelectSingleNode("//label[translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')=\""
                                                      + labelName.ToLower() + "\"]");
            if (node == null)
            {
                return string.Empty;
            }
            // A label element's parent is its category, whose name is the subfolder that holds the
            // file.
            return node.ParentNode.Attributes["name"].Value;
        }

        #endregion

        #region GetPhyPath

        /// <summary>
        /// 获得真实的物理路径
        /// </summary>
        /// <param name="virtualPath">虚拟路径</param>
        /// <returns>真实的物理路径</returns>
        private static string GetPhyPath(string virtualPath)
        {
            string phyPath;
            //判断类型
            if (HttpContext.Current != null)
            {
                // The trailing path separator lets callers append file names directly.
                phyPath = HttpContext.Current.Server.MapPath("~/" + virtualPath) + Path.DirectorySeparatorChar;
            }
            else
            {
                // Without an HttpContext, the virtual path is appended to the application base
                // directory as-is, with no "~/" mapping.
                phyPath = AppDomain.CurrentDomain.BaseDirectory + virtualPath + Path.DirectorySeparatorChar;
            }
            return phyPath;
        }

        #endregion

        #region GenerateLabelNavigate

        /// <summary>
        /// 生成Label导航文件
        /// </summary>
        private static void GenerateLabelNavigate()
        {
            // Fails with LabelLibDirNotExists when the root folder is missing; unlike
            // GetLabelCacheDep, this method does not create it.
            var di = new DirectoryInfo(LabelPhyLibPath);
            if (di.Exists)
            {
                FileInfo[] labels = di.GetFiles("*.config");

                if (labels.Length > 0)
                {
                    // Grouping runs before the scan so that files just moved into subfolders are
                    // indexed below; files already in subfolders are not touched.
                    GroupLabel(labels);
                }
                try
                {
                    #region 生成文档

                    var doc = new XmlDocument();
                    doc.LoadXml("<?xml version=\"1.0\"?><root></root>");
                    XmlNode root = doc.SelectSingleNode("root");

                    DirectoryInfo[] subDirs = di.GetDirectories();
                    FileInfo[] nodeInfos;
                    foreach (DirectoryInfo subDir in subDirs)
                    {
                        //如果该文件夹下面一个标签都没有,就删除文件夹
                        nodeInfos = subDir.GetFiles();
                        // An empty subfolder is deleted and left out of the index.
                        if (nodeInfos.Length <= 0)
                        {
                            subDir.Delete(false);
                            continue;
                        }
                        // Subfolder names are unique on disk, so this lookup mostly returns null;
                        // it would merge folders whose names differ only in case.
                        XmlNode node = doc.SelectSingleNode("//category[translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')=\"" + subDir.Name.ToLower() + "\"]");
                        if (node == null)
                        {
                            var el = doc.CreateElement("category");
                            el.SetAttribute("name", subDir.Name);
                            node = el;
                            root.AppendChild(el);
                        }
                        foreach (FileInfo nodeInfo in nodeInfos)
                        {
                            // The extension test is case-sensitive, so a file ending in .CONFIG is
                            // not indexed, though it still keeps its folder from being deleted.
                            if (nodeInfo.Extension == ".config")
                            {
                                var el = doc.CreateElement("label");
                                el.SetAttribute("name", Path.GetFileNameWithoutExtension(nodeInfo.Name));
                                el.SetAttribute("type", subDir.Name);
                                // LastWriteTime is formatted with the current culture.
                                el.SetAttribute("updatetime", nodeInfo.LastWriteTime.ToString());
                                node.AppendChild(el);
                            }
                        }
                    }

                    // Both entries are dropped so that GetLabelCacheDep below rescans the folders
                    // before the new index is cached. The rescan picks up any folders created by
                    // GroupLabel.
                    SiteCache.Remove(_navXmlDocCacheKey);
                    SiteCache.Remove(_labelCacheDepCacheKey);
                    // Writes the index as UTF-8 to LabelNavigate.xml in the label root,
                    // overwriting any earlier copy.
                    using (var writer = new XmlTextWriter(_navigateFilePath, Encoding.UTF8))
                    {
                        writer.Formatting = Formatting.Indented;
                        doc.Save(writer);
                        writer.Flush();
                        writer.Close();

                        // The field is set before the cache insert, so NavXmlDoc can return this
                        // document even if the cache entry is removed at once.
                        _navXmlDoc = doc;
                        SiteCache.Insert(_navXmlDocCacheKey, doc, GetLabelCacheDep());
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                throw new Exception(Properties.Resources.LabelLibDirNotExists);
            }
        }

        /// <summary>
        /// 分类标签
        /// </summary>
        private static void GroupLabel(IEnumerable<FileInfo> labels)
        {
            // Moves each .config file in the label root into a subfolder named by its
            // root/LabelType text. The folder is "unCategory" when that node is missing or empty,
            // and it is created as needed.
            string pyh;
            DirectoryInfo di;

            foreach (FileInfo label in labels)
            {
                var h_doc = new XmlDocument();
                // With no resolver, external references such as DTDs are not fetched while
                // loading.
                h_doc.XmlResolver = null;
                // Any failure for one file, such as bad XML or an I/O error, is swallowed; that
                // file stays in the root and the loop moves on to the next.
                try
                {
                    using (var sr = label.OpenText())
                    {
                        #region 移动文件到相应的目录
                        //加载标签
                        h_doc.LoadXml(sr.ReadToEnd());
                        //获取标签类型
                        string labelType = string.Empty;
                        //获取root/LabelType节点
                        XmlNode typeNode = h_doc.SelectSingleNode("root/LabelType");
                        if (typeNode != null)
                        {
                            labelType = typeNode.InnerText;
                        }

                        if (string.IsNullOrEmpty(labelType))
                        {
                            labelType = "unCategory";
                        }

                        // LabelType is used unchanged as a folder name under the root.
                        pyh = Path.Combine(LabelPhyLibPath, labelType);
                        di = new DirectoryInfo(pyh);
                        if (!di.Exists)
                        {
                            di.Create();
                        }
                        //分类
                    }
                    //避免同名文件覆盖,如果有重名,就为重名文件后面加上ticks
                    string labelname = File.Exists(pyh + Path.DirectorySeparatorChar + label.Name) ? label.Name.Replace(".config", "_" + DateTime.Now.Ticks + ".config") : label.Name;
                    // On a name clash in the target, "_" plus the current tick count is inserted
                    // before .config, so news.config becomes news_<ticks>.config. The move is
                    // skipped only if that name exists too. The move comes after the using block,
                    // so the reader no longer holds the file open.
                    if (!File.Exists(pyh + Path.DirectorySeparatorChar + labelname))
                    {
                        label.MoveTo(pyh + Path.DirectorySeparatorChar + labelname);
                    }
                    #endregion
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}

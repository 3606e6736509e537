/*
 * Splits the single site configuration file into one XML file per section, and reads or edits
 * single elements in XML config files. SpiltSiteConfig deserializes Config\Site.Config into
 * SiteConfigInfo and sets the product edition from the value ReadSiteConfigElement reads back. It
 * then hands each section to CreateSiteConfig, which serializes it to Config\<type name>.config.
 * The Write...Element methods load a file, add or update one child element, and rewrite the whole
 * file. UpgradeAppSettings stores the product version in the web application's appSettings.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 配置文件辅助类
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// The source file must exist and deserialize as SiteConfigInfo; otherwise the exception
        /// propagates before any section file is written.
        /// </summary>
        public static void SpiltSiteConfig()
        {
            string beforSiteConfigFilename= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Site.Config");
            // This fresh instance is discarded; the deserialized object replaces it.
            SiteConfigInfo siteInfo = new SiteConfigInfo();
            using (Stream stream = new FileStream(beforSiteConfigFilename, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SiteConfigInfo));
                siteInfo = (SiteConfigInfo)xmlSerializer.Deserialize(stream);
            }
            #region 创建配置文件

            // config is the same object held by siteInfo, so the edits below are what
            // CreateSiteConfig serializes.
            SiteInfo config = siteInfo.SiteInfo;

            //判断配置文件是否正确
            try
            {
                string siteConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Site.config");
                var file = new FileInfo(siteConfigFilename);
                // ReadSiteConfigElement opens and scans the file anew on every call, up to four
                // times here.
                if (file.Exists)
                {
                    // Maps edition names: eShop or PririFen becomes PririFen, and CMS or SiteFactory
                    // becomes SiteFactory. Any other value, or any error while reading, leaves
                    // Product as it was deserialized.
                    if (string.Compare(ReadSiteConfigElement(siteConfigFilename, "ProductEdition"), "eShop", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(ReadSiteConfigElement(siteConfigFilename, "ProductEdition"), "PririFen", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        config.Product = "PririFen";
                    }
                    if (string.Compare(ReadSiteConfigElement(siteConfigFilename, "ProductEdition"), "CMS", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(ReadSiteConfigElement(siteConfigFilename, "ProductEdition"), "SiteFactory", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        config.Product = "SiteFactory";
                    }
                }
            }
            catch
            {
            }

            //分离相关xml
            config.Edition = "Standard";
            // The file name follows the object's runtime type name, not the property name; a
            // SiteInfo instance becomes Config\SiteInfo.config.
            CreateSiteConfig(config);

            SiteOption siteOption = siteInfo.SiteOption;
            // A missing section stays null and CreateSiteConfig then writes no file for it. A
            // present SiteOption gets its UpgradeIdentifyingCode set before it is written.
            if (siteOption != null) siteOption.UpgradeIdentifyingCode = "9999";
            CreateSiteConfig(siteOption);

            SmsConfig smsConfig = siteInfo.SmsConfig;
            // The remaining sections are written the same way, and each is skipped when the old
            // file lacked it.
            CreateSiteConfig(smsConfig);

            IPLockConfig ipLockConfig = siteInfo.IPLockConfig;
            CreateSiteConfig(ipLockConfig);

            MailConfig mailConfig = siteInfo.MailConfig;
            CreateSiteConfig(mailConfig);

            ScoreRankConfig scoreRankConfig = siteInfo.ScoreRankConfig;
            CreateSiteConfig(scoreRankConfig);

            ShopConfig shopConfig = siteInfo.ShopConfig;
            CreateSiteConfig(shopConfig);

            ThumbsConfig thumbsConfig = siteInfo.ThumbsConfig;
            CreateSiteConfig(thumbsConfig);

            UserConfig userConfig = siteInfo.UserConfig;
            CreateSiteConfig(userConfig);

            WaterMarkConfig waterMarkConfig = siteInfo.WaterMarkConfig;
            CreateSiteConfig(waterMarkConfig);

            UploadFilesConfig files = new UploadFilesConfig();
            XmlSerializer uploadFilesSerializer = new XmlSerializer(typeof(UploadFilesConfig));
            // Upload settings don't come from the old file. They are deserialized from the
            // embedded UploadFilesConfig resource string, so the instance created above is
            // replaced.
            files = (UploadFilesConfig)uploadFilesSerializer.Deserialize(new StringReader(Resources.UploadFilesConfig));
            CreateSiteConfig(files);

            #endregion
        }

        /// <summary>
        /// 创建配置文件
        /// </summary>
        /// <param name="o"></param>
        public static void CreateSiteConfig(object o)
        {
            // A null section produces no file and no error.
            if (o == null) return;
            // Example: a MailConfig instance is written to <base>\Config\MailConfig.config.
            string configFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\" + o.GetType().Name + ".config");
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(o.GetType());
                // XmlTextWriter creates the file or overwrites it, writing UTF-8 with indentation.
                using (XmlTextWriter writer = new XmlTextWriter(configFileName, System.Text.Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    XmlSerializerNamespaces xns = new XmlSerializerNamespaces();
                    // To create an empty namespace, invoke the Add method with the prefix set to Empty (null in Visual Basic) and the namespace set to Empty
                    xns.Add("", "");
                    // With only an empty prefix registered, the serializer adds no xsi or xsd
                    // declarations to the root element.
                    xmlSerializer.Serialize(writer, o, xns);
                }
            }
            catch (System.Security.SecurityException ex)
            {
                // Only security exceptions are caught. They are rethrown as a new
                // SecurityException that carries the original message and permission details,
                // while other failures propagate unchanged.
                throw new System.Security.SecurityException(ex.Message, ex.DenySetInstance, ex.PermitOnlySetInstance,
                    ex.Method, ex.Demanded, ex.FirstPermissionThatFailed);
            }
        }

        /// <summary>
        /// 写Config节点的字串
        /// </summary>
        /// <param name="fileName">xml文件路径</param>
        /// <param name="element">Config下的父节点</param>
        /// <param name="childElement">Config下的子节点</param>
        /// <param name="value">写入值</param>
        /// <param name="isNeedUpdate">当存在相应节点时,是否需要更新</param>
        public static void WriteSubConfigElement(string fileName, string element, string childElement, string value, bool isNeedUpdate)
        {
            // Same as the six-argument overload with isCdata false, so values are written as plain
            // text.
            WriteSubConfigElement(fileName, element, childElement, value, isNeedUpdate, false);
        }

        /// <summary>
        /// 写Config节点的字串
        /// </summary>
        /// <param name="fileName">xml文件路径</param>
        /// <param name="element">Config下的父节点</param>
        /// <param name="childElement">Config下的子节点</param>
        /// <param name="value">写入值</param>
        /// <param name="isNeedUpdate">当存在相应节点时,是否需要更新</param>
        /// <param name="isCdata">当存在相应节点时,是否需要更新InnerText</param>
        public static void WriteSubConfigElement(string fileName, string element, string childElement, string value, bool isNeedUpdate, bool isCdata)
        {
            var xmldoc = new XmlDocument();
            // With XmlResolver set to null, the load does not fetch external DTDs or entities.
            xmldoc.XmlResolver = null;
            xmldoc.Load(fileName);

            // Unlike WriteSiteConfigElement, this searches the document's top-level nodes, so
            // element must name the root element itself. Example: element "Config" with
            // childElement "Key" finds or adds <Key> directly under <Config>. If no top-level node
            // matches, nothing changes, but the file is still rewritten.
            foreach (XmlNode xmlNode in xmldoc.ChildNodes)
            {
                if (string.Compare(xmlNode.Name, element, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var childExists = false;
                    foreach (XmlNode node in xmlNode.ChildNodes)
                    {
                        if (string.Compare(node.Name, childElement, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            childExists = true;
                            // With isNeedUpdate false, an existing child keeps its value and no
                            // new child is added.
                            if (!isNeedUpdate) break;
                            node.InnerText = value;
                            // For CDATA, the plain text set above is cleared and replaced by one
                            // CDATA section holding the same value.
                            if (!isCdata) break;
                            node.RemoveAll();
                            var cd = xmldoc.CreateCDataSection(value);
                            node.AppendChild(cd);
                            break;
                        }
                    }

                    // A new child is appended only when no matching child was found. Names compare
                    // case-insensitively, so an existing <key> blocks adding <Key>.
                    if (childExists) break;
                    var elem = xmldoc.CreateElement(childElement);
                    elem.InnerText = value;
                    if (isCdata)
                    {
                        elem.RemoveAll();
                        var cd = xmldoc.CreateCDataSection(value);
                        elem.AppendChild(cd);
                    }
                    xmlNode.AppendChild(elem);
                    break;
                }
            }

            // The document is saved back over the source file as indented UTF-8, which replaces
            // its original formatting.
            var writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            xmldoc.Save(writer);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// 写Site.config节点的字串
        /// </summary>
        /// <param name="fileName">xml文件路径</param>
        /// <param name="element">根节点下的父节点</param>
        /// <param name="childElement">子节点</param>
        /// <param name="value">写入值</param>
        /// <param name="isNeedUpdate">当存在相应节点时,是否需要更新</param>
        public static void WriteSiteConfigElement(string fileName, string element, string childElement, string value, bool isNeedUpdate)
        {
            var xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(fileName);

            // Sections are looked up one level below the root. Example: element "SiteInfo" with
            // childElement "Product" targets <root><SiteInfo><Product>. Only the first matching
            // section is touched.
            XmlNodeList xmlNodeList = xmldoc.DocumentElement.ChildNodes;
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (string.Compare(xmlNode.Name, element, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var childExists = false;
                    foreach (XmlNode node in xmlNode.ChildNodes)
                    {
                        if (string.Compare(node.Name, childElement, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            childExists = true;
                            // Without isNeedUpdate the existing value is kept.
                            if (!isNeedUpdate) break;
                            node.InnerText = value;
                            break;
                        }
                    }

                    if (childExists) break;
                    // A missing child is appended at the end of the section as plain text; this
                    // overload has no CDATA option.
                    var elem = xmldoc.CreateElement(childElement);
                    elem.InnerText = value;
                    xmlNode.AppendChild(elem);
                    break;
                }
            }

            var writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            xmldoc.Save(writer);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// 读Site.config节点下的字串
        /// </summary>
        /// <param name="fileName">xml文件路径</param>
        /// <param name="element">根节点下的父节点</param>
        public static string ReadSiteConfigElement(string fileName, string element)
        {
            // Scans the nodes in document order and returns the text of the first one, at any
            // depth, whose name matches case-insensitively. Returns an empty string if none
            // matches.
            var reader = new XmlTextReader(fileName);
            reader.XmlResolver = null;
            var str = string.Empty;
            while (reader.Read())
            {
                if (string.Compare(reader.Name, element, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // ReadString stops at the first child markup, so an element that holds nested
                    // elements yields only the text before them.
                    str = reader.ReadString();
                    break;
                }
            }
            reader.Close();

            return str;
        }

        /// <summary>
        /// 更新appSettings配置节点的说明
        /// </summary>
        public static void UpgradeAppSettings(string productVersion)
        {
            // Any failure, including a missing Version key or no write permission, is swallowed by
            // the empty catch, so the caller gets no error.
            try
            {
                // Opens the root web.config of the current web application; the Version key must
                // already exist in appSettings.
                Configuration configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
             AppSettingsSection appSettingsSection=(AppSettingsSection)configuration.GetSection("appSettings");
             appSettingsSection.Settings["Version"].Value = productVersion;
             configuration.Save(ConfigurationSaveMode.Modified);
            }
            catch
            {
            }

        }
    }
}

/*
 * Loads and saves settings objects as XML with XmlSerializer, keyed by the type's short name.
 * GetConfigPath maps a type to a file under the site's Config folder. GetInstanceFromConfig reads
 * that file, GetInstance reads a same-named embedded resource from the running assembly instead,
 * and Update writes an object back to the file, so Update and GetInstanceFromConfig share one path
 * per type.
 */
using System;
using System.IO;
using System.Security;

using System.Xml.Serialization;
using System.Reflection;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// BaseConfig 基础模型。
    /// </summary>
    internal class BaseConfig
    {
        /// <summary>
        /// 得到配置文件地址。
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns></returns>
        internal static string GetConfigPath(Type type)
        {
            // Gives <site>/Config/<type name>.config, using the name without its namespace. For
            // example, WaterMarkConfig maps to WaterMarkConfig.config. The database upgrade program
            // names the new site's folder (AppDomain data WebsitePath).
            string website = AppDomain.CurrentDomain.GetData("WebsitePath") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            // The trailing slash lets the file name be appended by plain string concatenation on
            // the next line.
            string strPath = Path.Combine(website, "Config/");
            return strPath + type.Name + ".config";
        }

        /// <summary>
        /// 通过配置文件得到对象实例。
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns></returns>
        internal static object GetInstanceFromConfig(Type type)
        {
            object oInstance = null;

            if (oInstance == null)
            {
                string path = BaseConfig.GetConfigPath(type);
                // A missing file is not an error: the method then returns null, so callers must
                // handle a null result.
                if (File.Exists(path))
                {
                    using (Stream reader = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer serializer = new XmlSerializer(type);
                        oInstance = serializer.Deserialize(reader);
                    }

                }
            }
            return oInstance;
        }

        /// <summary>
        /// 从内嵌资源中得到对象实例。
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns></returns>
        internal static object GetInstance(Type type)
        {
            object oInstance = null;
            // The resource is looked up in the assembly that contains this class; for a type named
            // WaterMarkConfig the resource name is
            // SiteFactory.UpgradeDatabase.UpgradeConfig.WaterMarkConfig.config.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SiteFactory.UpgradeDatabase.UpgradeConfig." + type.Name + ".config"))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                oInstance = serializer.Deserialize(stream);
            }
            return oInstance;
        }
        /// <summary>
        /// 更新配置文件。
        /// </summary>
        internal static void Update(object o)
        {
            if (o == null)
            {
                return;
            }
            string strPath = GetConfigPath(o.GetType());

            FileInfo fi = new FileInfo(strPath);
            // Creating the Config folder first lets the first save on a fresh site succeed.
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            try
            {
                XmlSerializer ser = new XmlSerializer(o.GetType());
                // FileMode.Create overwrites any existing file, and FileShare.None keeps other
                // readers and writers out until the write finishes.
                using (Stream reader = new FileStream(strPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlSerializerNamespaces nr = new XmlSerializerNamespaces();
                    // Mapping an empty prefix to an empty namespace stops the serializer from
                    // adding the xsi and xsd namespace declarations to the root element.
                    nr.Add("", "");
                    ser.Serialize(reader, o, nr);
                }
            }
            catch (SecurityException e)
            {
                // Only SecurityException is caught; it is rethrown as a new one carrying the same
                // message and permission details, while other exceptions pass through unchanged.
                throw new SecurityException(e.Message, e.DenySetInstance, e.PermitOnlySetInstance, e.Method, e.Demanded, e.FirstPermissionThatFailed);
            }
        }
    }
}

using System;
using System.IO;
using System.Xml.Serialization;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 网站的 BaseConfig：配置放在网站的 Config 目录（升级程序的 BaseConfig 在 SiteFactory，从内嵌资源读取）。
    /// </summary>
    internal class BaseConfig
    {
        /// <summary>
        /// 得到配置文件地址：网站目录/Config/类型名.config。
        /// </summary>
        internal static string GetConfigPath(Type type)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/") + type.Name + ".config";
        }

        /// <summary>
        /// 通过配置文件得到对象实例，没有配置文件时为 null。
        /// </summary>
        internal static object GetInstanceFromConfig(Type type)
        {
            string path = GetConfigPath(type);
            if (!File.Exists(path))
            {
                return null;
            }
            using (Stream reader = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>
        /// 得到对象实例：网站的配置都在配置文件中。
        /// </summary>
        internal static object GetInstance(Type type)
        {
            return GetInstanceFromConfig(type);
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
            FileInfo fi = new FileInfo(GetConfigPath(o.GetType()));
            fi.Directory.Create();
            using (Stream writer = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                XmlSerializerNamespaces nr = new XmlSerializerNamespaces();
                nr.Add("", "");
                new XmlSerializer(o.GetType()).Serialize(writer, o, nr);
            }
        }
    }
}

using System;
using System.IO;
using System.Xml;
namespace DradeZo.Install
{
    #region 配置文件
    /// <summary>
    /// 写入网站配置文件 web.config 的数据库连接字符串
    /// </summary>
    public class SetWebConfig
    {
        #region 属性
        private string m_ConnectionString;
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 把连接字符串写入安装目录下 web.config 的 "Connection String"
        /// </summary>
        /// <param name="installDir">安装目录</param>
        public void ConfigWebFile(string installDir)
        {
            string webConfigPath = Path.Combine(installDir, "web.config");
            XmlDocument webConfig = new XmlDocument();
            webConfig.PreserveWhitespace = true;
            webConfig.Load(webConfigPath);
            XmlElement connectionString = (XmlElement)webConfig.SelectSingleNode("/configuration/connectionStrings/add[@name='Connection String']");
            connectionString.SetAttribute("connectionString", m_ConnectionString);
            webConfig.Save(webConfigPath);
        }
        #endregion
    }
    #endregion
}

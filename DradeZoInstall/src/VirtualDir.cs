using System;
using System.DirectoryServices;
namespace DradeZo.Install
{
    #region IIS 虚拟目录
    /// <summary>
    /// 在 IIS 默认网站下建立虚拟目录
    /// </summary>
    public class VirtualDir
    {
        /// <summary>
        /// 默认网站根目录在 IIS 元数据库中的路径
        /// </summary>
        private const string m_WebSiteRoot = "IIS://localhost/W3SVC/1/Root";
        /// <summary>
        /// 建立虚拟目录并创建应用程序
        /// </summary>
        /// <param name="virtualDirName">虚拟目录名</param>
        /// <param name="physicalPath">物理路径</param>
        public void VirtualDirDeploy(string virtualDirName, string physicalPath)
        {
            using (DirectoryEntry root = new DirectoryEntry(m_WebSiteRoot))
            using (DirectoryEntry virtualDir = root.Children.Add(virtualDirName, "IIsWebVirtualDir"))
            {
                virtualDir.Properties["Path"].Value = physicalPath;
                virtualDir.Properties["AccessRead"].Value = true;
                virtualDir.Properties["AccessScript"].Value = true;
                virtualDir.CommitChanges();
                virtualDir.Invoke("AppCreate", true);
                virtualDir.Properties["AppFriendlyName"].Value = virtualDirName;
                virtualDir.CommitChanges();
            }
        }
    }
    #endregion
}

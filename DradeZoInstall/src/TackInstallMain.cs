/*
 * Runs at setup time: reads the target directory and a virtual-directory flag from the install
 * context, fills fixed database settings, and lets the base installer run. It then writes a
 * connection string into the web config under the target directory, and registers an IIS virtual
 * directory only when the flag equals "1".
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.DirectoryServices;
namespace DradeZo.Install
{
    #region 安装主类
    /// <summary>
    /// 安装类
    /// </summary>
    [RunInstaller(true)]
    public class TackInstallMain : System.Configuration.Install.Installer
    {
        #region 构造函数
        private System.ComponentModel.Container components = null;
        public TackInstallMain()
        {
            InitializeComponent();
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #region 字段
        private string m_Databasename;
        private string m_Databaseuid;
        private string m_Dalabasepwd;
        private string m_Databaseserver;
        private string m_Iisvirtualdirname;
        private string m_Installdir;
        private string m_IsVirtualDir;
        #endregion
        private void InstallDataBind()
        {
            m_Databaseserver = "(local)";
            m_Databaseuid = "DradeZo";
            m_Dalabasepwd = "<database-password>";
            m_Databasename = "DradeZo2007";
        }
        #region 继承
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            m_Installdir = Context.Parameters["targetdir"];
            m_IsVirtualDir = Context.Parameters["isvirtualdir"];
            // Must run before SetWebConfig, or the connection string would be built from unset
            // fields.
            InstallDataBind();
            base.Install(stateSaver);
            SetWebConfig();
            if (m_IsVirtualDir == "1")
                SetIISVirtualDir();
        }
        private void SetWebConfig()
        {
            SetWebConfig webconfig = new SetWebConfig();
            // Joins the four settings as semicolon-separated key=value pairs.
            webconfig.ConnectionString = "server=" + m_Databaseserver + ";database=" + m_Databasename + ";uid=" + m_Databaseuid + ";pwd=" + m_Dalabasepwd;
            webconfig.ConfigWebFile(m_Installdir);
        }
        private void SetIISVirtualDir()
        {
            VirtualDir iisvirtualdir = new VirtualDir();
            // Trailing backslashes are removed so the last separator precedes the final folder
            // name; the trimmed path is also the one deployed.
            m_Installdir = m_Installdir.TrimEnd('\\');
            // Example: "C:\Web\Site\" trims to "C:\Web\Site", the last backslash is at 6, so
            // lastindex is 7 and the name is "Site"; with no backslash the index is 0 and the
            // whole path is the name.
            int lastindex = m_Installdir.LastIndexOf("\\") + 1;
            m_Iisvirtualdirname = m_Installdir.Remove(0, lastindex);
            iisvirtualdir.VirtualDirDeploy(m_Iisvirtualdirname, m_Installdir);
        }
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // Base uninstall is skipped entirely when no saved state is supplied.
            if (savedState != null)
            {
                base.Uninstall(savedState);
            }
        }
        #endregion
    }
    #endregion
}

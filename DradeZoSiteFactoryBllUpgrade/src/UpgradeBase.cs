/*
 * Provides the shared frame that concrete upgrade classes build on. Upgrade clears the cached
 * database version, loads this assembly's file version info, and then raises a fixed sequence of
 * events. Handlers attached to those events do the actual work and may set Cancel to skip the
 * later stages. The class also offers step bookkeeping through UpgradedStep, a version-named log
 * file, and live progress output through the HTTP response.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;

using DradeZo.Framework.Components; 

using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 产品升级方法抽象基类，以后再实现的升级方法必须继承本类
    /// </summary>
    public abstract class UpgradeBase
    {
        /// <summary>
        /// 文件属性
        /// </summary>
        protected FileVersionInfo m_FileVersionInfo;

        /// <summary>
        /// 构造一个版本实例
        /// </summary>
        public UpgradeBase()
        {
        }

        /// <summary>
        /// 获取或设置当前产品的版本，当前版本是什么
        /// </summary>
        public string CurrentProductVersion
        {
            // In this class m_FileVersionInfo is assigned only at the start of Upgrade. Reading
            // this property, ProductCopyright or LogFileName before then throws a
            // NullReferenceException.
            get { return m_FileVersionInfo.ProductVersion; }
        }

        /// <summary>
        /// 当前要升级的数据库版本
        /// </summary>
        public string CurrentDatabaseVersion { get; set; }

        /// <summary>
        /// 一个升级器
        /// </summary>
        public Upgrader Upgrader { get; set; }

        /// <summary>
        /// 获取或设置当前的版本升级至什么版本
        /// </summary>
        public virtual string DestinationVersion
        {
            get
            {
                // Subclasses override this to name their target version; the base returns an empty
                // string.
                return "";
            }
        }

        /// <summary>
        /// 获取或设置当前的产品版本
        /// </summary>
        public string ProductEdition
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// 已经升级成功的发布版本
        /// </summary>
        public List<string> UpgradedStep { get; set; }
        /// <summary>
        /// 判断当前步骤是否已经执行
        /// </summary>
        /// <returns></returns>
        public bool CheckUpgradeStepIsRun(string step)
        {
            // UpgradedStep has no default value, so a caller must assign a list before this or
            // UpgradeStepRuned is used. Matching is exact and case-sensitive.
            return UpgradedStep.Contains(step);
        }

        /// <summary>
        /// 执行当前步骤
        /// </summary>
        /// <param name="step"></param>
        public void UpgradeStepRuned(string step)
        { 
            //执行一次后保存执行过的，以免再次执行
            UpgradedStep.Add(step);
        }

        /// <summary>
        /// 数据库版本
        /// </summary>
        public string UpgradeIdentifyingCode { get; set; }

        public SqlServerVersion SqlServerVersion { get; set; }

        public HttpResponse Response { get; set; }

        /// <summary>
        /// 判断当前数据库版本是否允许升级
        /// </summary>
        public virtual List<string> UpgradeableVersion { get { return new List<string>(); } }

        /// <summary>
        /// 获取产品版权
        /// </summary>
        public string ProductCopyright
        {
            get { return m_FileVersionInfo.LegalCopyright; }
        }

        /// <summary>
        /// 获取或设置产品名称
        /// </summary>
        public string ProductName
        {
            get { return ""; }
        }

        /// <summary>
        /// 数据库连接串
        /// </summary>
        public string ConnectionString { get; set; }

        #region UpgradeLog

        LogHelper _Log;

        public LogHelper LogHelper
        {
            get
            {
                // The helper is created once, on first access, and its file name is fixed at that
                // moment. This means m_FileVersionInfo must already be loaded.
                if (_Log == null)
                {
                    _Log = new LogHelper();
                    _Log.LogFileName = LogFileName;
                }
                return _Log;
            }
        }

        /// <summary>
        /// 日志文件名
        /// </summary>
        public string LogFileName
        {
            get
            {
                return "UpgradeLog" + CurrentProductVersion +  ".txt";
            }
        }

        #endregion

        /// <summary>
        /// 是否取消
        /// </summary>
        public bool Cancel { get; set; }
        #region 升级事件
        /// <summary>
        /// Raised first in Upgrade. Any handler of this or the later events can set Cancel to stop
        /// the remaining stages.
        /// </summary>
        public event EventHandler InitDatabaseVersion;

        protected virtual void OnInitDatabaseVersion(EventArgs e)
        {
            if(InitDatabaseVersion!=null)
                InitDatabaseVersion(this, e);
        }

        #region 升级完成事件
        /// <summary>
        /// 升级完成事件
        /// </summary>
        public event EventHandler UpgradeFinished;

        /// <summary>
        /// 升级出现异常时触发
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnError(EventArgs e)
        {
            // Raised from Upgrade just before an exception from the Upgrading handlers is
            // rethrown.
            if (ErrorUpgrade != null)
                ErrorUpgrade(this, e);
        }

        public event EventHandler Upgrading;

        /// <summary>
        /// 身份认证
        /// </summary>
        public event EventHandler Authenticate;
        protected virtual void OnAuthenticate(EventArgs e)
        {
            if (Authenticate != null)
                Authenticate(this, e);
        }
        /// <summary>
        /// 初始化升级
        /// </summary>
        public event EventHandler InitUpgrade;

        public event EventHandler CancelUpgrade;
        protected virtual void OnCancelUpgrade(EventArgs e)
        {
            if (CancelUpgrade != null)
                CancelUpgrade(this, e);
        }

        /// <summary>
        /// 升级出现异常
        /// </summary>
        public event EventHandler ErrorUpgrade;
        protected virtual void OnInitUpgrade(EventArgs e)
        {
            if (InitUpgrade != null)
                InitUpgrade(this, e);
        }
        protected virtual void OnUpgrading(EventArgs e)
        {
            if (Upgrading != null)
                Upgrading(this, e);
        }
        /// <summary>
        /// 向页面输出提示信息
        /// </summary>
        /// <param name="message"></param>
        public void ResponseMessage(string message)
        {
            // Each message gets a timestamp down to milliseconds and an HTML line break. Flush
            // sends every line at once so the browser shows progress during a long upgrade.
            // Response must be set before this is called.
            Response.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + " -&nbsp;" + message + "<br/>");
            Response.Flush();
        }

        protected virtual void OnUpgradeFinished(EventArgs e)
        {
            if (UpgradeFinished != null)
                UpgradeFinished(this, e);
        }
        #endregion

        #endregion


        /// <summary>
        /// 升级后移除数据库版本Cache SiteCache.Remove("CK_System_DataBaseCurrentVersion");
        /// </summary>
        /// <param></param>
        protected void RemoveDataBaseCurrentVersionCache()
        {
            // Clears the cached database version so the next read fetches it fresh.
            SiteCache.Remove("CK_System_DataBaseCurrentVersion");
        }

        /// <summary>
        /// 执行一次完整的升级
        /// </summary>
        public virtual void Upgrade()
        {
            // The cache is cleared both before and after the run, so neither the stages nor later
            // requests see a stale version.
            RemoveDataBaseCurrentVersionCache();
            m_FileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            // Each stage runs only if no earlier handler set Cancel, in this order:
            // InitDatabaseVersion, InitUpgrade, Authenticate, Upgrading.
            if (!Cancel)
                OnInitDatabaseVersion(new EventArgs());

            if (!Cancel)
                OnInitUpgrade(new EventArgs());

            #region 认证
            if (!Cancel)
                OnAuthenticate(new EventArgs());
            #endregion

            #region 升级
            if (!Cancel)
            {
                try
                {
                    // If an Upgrading handler throws, ErrorUpgrade is raised and the exception
                    // propagates. The cancel or finished events and the final cache removal are
                    // then skipped.
                    OnUpgrading(new EventArgs());
                }
                catch (Exception ex)
                {
                    OnError(new EventArgs());
                    throw ex;
                }
            }
            #endregion

            #region 取消升级
            // Exactly one of CancelUpgrade or UpgradeFinished is raised, depending on whether
            // Cancel ended up true.
            if (Cancel)
                OnCancelUpgrade(new EventArgs());
            #endregion

            #region 升级完成
            if (!Cancel)
                OnUpgradeFinished(new EventArgs());
            #endregion

            RemoveDataBaseCurrentVersionCache();
        }
    }
}

/*
 * Runs a web-triggered database upgrade as a chain of version steps, streaming progress HTML to
 * the browser. Upgrade() first raises UpgraderAuthenticate and then claims an application-wide
 * "IsUpgrading" flag under a static lock. It then writes the page header, builds the step list,
 * converts tables to dbo and runs each step in order. Each step raises events that the handlers
 * here answer: they supply the connection string and database version, cancel steps that don't
 * accept that version, load and save completed steps in App_Data, and record the destination
 * version. Afterwards it reports non-critical errors, clears the flag in application and session
 * state and writes the closing HTML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.IO;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 数据库升级工具
    /// </summary>
    public class Upgrader
    {
        /// <summary>
        /// Steps in the order Upgrade() runs them, filled by InitUpgradeList.
        /// </summary>
        private List<UpgradeBase> _upgradeVersions;
        /// <summary>
        /// Starts true and is cleared by ConvertTablesToDbo on a SqlException or by any caller
        /// through the public setter; CheckAllSuccess reads it to decide whether to print the error
        /// notice.
        /// </summary>
        private bool _allSuccess = true;
        /// <summary>
        /// Static, so every Upgrader instance across concurrent requests shares one lock, which
        /// makes the check-and-set of the application flag atomic.
        /// </summary>
        private static readonly object SyncRoot = new object();

        public Upgrader()
        {
            _upgradeVersions = new List<UpgradeBase>();
        }

        #region Propertys

        /// <summary>
        /// 指示升级是否全部成功
        /// </summary>
        public bool AllSuccess
        {
            get { return _allSuccess; }
            set { _allSuccess = value; }
        }

        /// <summary>
        /// 获取或设置升级码
        /// </summary>
        public string IdentifyingCode { get; set; }

        /// <summary>
        /// Sql版本
        /// </summary>
        public SqlServerVersion SqlVersion { get; set; }

        #endregion

        #region 升级方法

        /// <summary>
        /// 初始化升级列表
        /// </summary>
        public void InitUpgradeList()
        {
            // Calling this twice on one instance adds every step again, subscribes the handlers
            // again and runs each step twice.
            _upgradeVersions.Add(new Upgrade2000_2500());
            _upgradeVersions.Add(new Upgrade2500_2510());
            _upgradeVersions.Add(new Upgrade2510_2520());
            _upgradeVersions.Add(new Upgrade2520_2530());
            _upgradeVersions.Add(new Upgrade2530_2900());

            foreach (UpgradeBase upgradeBase in _upgradeVersions)
            {
                upgradeBase.Upgrader = this;
                // SqlVersion is copied into each step here, so it must be set before this call;
                // later changes to SqlVersion don't reach the steps.
                upgradeBase.SqlServerVersion = SqlVersion;
                upgradeBase.InitDatabaseVersion += InitDatabaseVersion;
                upgradeBase.InitUpgrade += InitUpgrade;
                upgradeBase.Authenticate += Authenticate;
                upgradeBase.CancelUpgrade += CancelUpgrade;
                upgradeBase.UpgradeFinished += UpgradeFinished;
                upgradeBase.ErrorUpgrade += ErrorUpgrade;
            }
        }

        protected void ErrorUpgrade(object sender, EventArgs e)
        {
            // Saves the steps completed so far, so the next run's InitUpgradedSteps reloads them
            // from the log file.
            UpgradeBase upgradeBase = (UpgradeBase)sender;
            SaveUpgradedSteps(upgradeBase);
        }

        /// <summary>
        /// 升级完成时的回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpgradeFinished(object sender, EventArgs e)
        {
            // Order matters: the version row is inserted first, then the step log is saved, then
            // include files are rebuilt and app settings are moved to the destination version.
            UpgradeBase upgrade = (UpgradeBase)sender;
            AddVersion(upgrade);
            SaveUpgradedSteps(upgrade);
            CreateAllIncludeFile();

            ConfigHelper.UpgradeAppSettings(upgrade.DestinationVersion);
        }

        /// <summary>
        /// 重新创建IncludeFile类
        /// </summary>
        private static void CreateAllIncludeFile()
        {
            // Any exception is swallowed, so a failed rebuild neither stops the upgrade nor clears
            // AllSuccess.
            try
            {
                Templates.IncludeFile.CreateAllIncludeFile();//更新版本后，手动创建IncludeFile类
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 保存升级步骤到日志文件
        /// </summary>
        /// <param name="upgrade"></param>
        protected static void SaveUpgradedSteps(UpgradeBase upgrade)
        {
            // For a LogFileName of "a.txt" this gives BaseDirectory\App_Data\a.txt.
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data\\" + upgrade.LogFileName);

            StringBuilder builder = new StringBuilder();
            // Joins the steps with "||": steps A and B give "A||B", and an empty list gives an
            // empty line.
            foreach (string step in upgrade.UpgradedStep)
            {
                if (builder.Length > 0)
                    builder.Append("||");
                builder.Append(step);
            }

            string fileContents = "";
            try
            {
                // Replaces only the first line and keeps the rest: an old file "X||Y\r\nrest" with
                // steps A and B becomes "A||B\r\nrest". I/O errors are swallowed.
                if (File.Exists(filePath))
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        sr.ReadLine();
                        fileContents = sr.ReadToEnd();
                    }
                }
                fileContents = builder.ToString() + "\r\n" + fileContents;

                File.WriteAllText(filePath, fileContents);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 添加版本信息
        /// </summary>
        /// <param name="upgrade">升级信息</param>
        private static void AddVersion(UpgradeBase upgrade)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(upgrade.ConnectionString))
                {
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();
                    string[] versions = upgrade.DestinationVersion.ToString().Split(new char[] { '.' });
                    cmd.CommandText = "INSERT INTO PE_Version (Major,Minor,Build,Revision,CreatedDate)" +
                        "VALUES(@Major,@Minor,@Build,@Revision,@CreatedDate)";
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add(new SqlParameter("@Major", SqlDbType.Int));
                    cmd.Parameters.Add(new SqlParameter("@Minor", SqlDbType.Int));
                    cmd.Parameters.Add(new SqlParameter("@Build", SqlDbType.Int));
                    cmd.Parameters.Add(new SqlParameter("@Revision", SqlDbType.Int));
                    cmd.Parameters.Add(new SqlParameter("@CreatedDate", SqlDbType.DateTime));
                    // The string parts are converted to int by SqlClient when the command runs; a
                    // non-numeric part makes ExecuteNonQuery throw and lands in the catch.
                    cmd.Parameters["@Major"].Value = versions[0];
                    cmd.Parameters["@Minor"].Value = versions[1];
                    cmd.Parameters["@Build"].Value = versions[2];
                    cmd.Parameters["@Revision"].Value = versions[3];
                    cmd.Parameters["@CreatedDate"].Value = DateTime.Now;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    // The progress message is written only after the insert succeeds.
                    upgrade.ResponseMessage("更新版本号&nbsp;" + upgrade.DestinationVersion);
                }
            }
            catch (Exception ex)
            {
                // The failure goes to the step's own log; AllSuccess is left unchanged.
                upgrade.LogHelper.Log("往数据库中添加版本号\"" + upgrade.DestinationVersion + "\"出错。", ex);
            }
        }

        /// <summary>
        /// 当升级被取消时的回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CancelUpgrade(object sender, EventArgs e)
        {
            UpgradeBase upgrade = (UpgradeBase)sender;
        }

        /// <summary>
        /// 核查是否全部成功
        /// </summary>
        private void CheckAllSuccess()
        {
            if (!AllSuccess)
            {
                HttpContext.Current.Response.Write("<div style=\"color:blue\">");
                HttpContext.Current.Response.Write("<br/>升级过程中出现某些非关键性错误，详细的出错信息请查看网站根目录下的App_Data文件");
                HttpContext.Current.Response.Write("</div>");
                HttpContext.Current.Response.Flush();
            }
        }

        /// <summary>
        /// 核对验证时的回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Authenticate(object sender, EventArgs e)
        {
            UpgradeBase upgrade = (UpgradeBase)sender;

            // Contains needs an exact match, so a database version missing from the step's
            // accepted source versions cancels that step.
            if (!upgrade.UpgradeableVersion.Contains(upgrade.CurrentDatabaseVersion))
            {
                upgrade.Cancel = true;
            }
        }

        /// <summary>
        /// 获取网站升级状态信息
        /// </summary>
        public UpgradeStatus UpgradeStatus
        {
            get
            {
                // The application flag takes precedence, and the session flag is consulted only
                // when the application entry is absent. A false flag falls through to the version
                // comparison.
                if (HttpContext.Current.Application["IsUpgrading"] == null)
                {
                    if (HttpContext.Current.Session["IsUpgrading"] != null && DataConverter.CBoolean(HttpContext.Current.Session["IsUpgrading"].ToString()))
                    {
                        return UpgradeStatus.Upgrading;
                    }
                }
                else
                {
                    if (DataConverter.CBoolean(HttpContext.Current.Application["IsUpgrading"].ToString()))
                    {
                        return UpgradeStatus.Upgrading;
                    }
                }
                // NeedUpgrade when the product version compares greater than the database version,
                // otherwise None; this getter never returns Upgraded.
                if (VerHelper.Compare(this.CurrentProductVersion, this.CurrentDatabaseVersion) > 0)
                {
                    return UpgradeStatus.NeedUpgrade;
                }
                return UpgradeStatus.None;
            }
        }

        /// <summary>
        /// 初始化升级时的回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitUpgrade(object sender, EventArgs e)
        {
            UpgradeBase upgradeBase = (UpgradeBase)sender;
            // Loads the step's completed-step list before handing it the response it writes
            // progress to.
            InitUpgradedSteps(upgradeBase);
            upgradeBase.Response = HttpContext.Current.Response;
        }

        private static void InitUpgradedSteps(UpgradeBase upgrade)
        {
            upgrade.UpgradedStep = new List<string>();
            string firstLine = "";
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data\\" + upgrade.LogFileName);
            if (File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath);
                firstLine = sr.ReadLine();
                sr.Close();
            }
            else
            {
                // A missing file becomes "||", which splits to nothing and leaves the list empty.
                firstLine = "||";
            }
            // RemoveEmptyEntries drops gaps: "A||||B" yields A and B.
            string[] steps = firstLine.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string step in steps)
            {
                upgrade.UpgradedStep.Add(step);
            }
        }

        /// <summary>
        /// 获取产品版本
        /// </summary>
        public string ProductEdition
        {
            get
            {
                return VerHelper.GetProductEdition();
            }
        }

        /// <summary>
        /// 获取当前产品版本
        /// </summary>
        public string CurrentProductVersion
        {
            get
            {
                return VerHelper.GetCurrentProductVersion();
            }
        }

        /// <summary>
        /// 获取当前数据库版本
        /// </summary>
        public string CurrentDatabaseVersion
        {
            get
            {
                return VerHelper.GetCurrentDatabaseVersion();
            }
        }

        /// <summary>
        /// 响应header
        /// </summary>
        public void ResponseHeader()
        {
            // Clear discards anything already buffered. Each Flush pushes the header and status
            // lines to the browser before the long-running steps start.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Write(Resources.ResponseHeader);
            HttpContext.Current.Response.Flush();

            HttpContext.Current.Response.Write("<h1>正在升级" + VerHelper.GetProductEdition() + "</h1>");
            HttpContext.Current.Response.Write("<h2>当前程序集版本：" + VerHelper.GetCurrentProductVersion() + "</h2>");
            HttpContext.Current.Response.Write("<h2>当前数据库版本：" + VerHelper.GetCurrentDatabaseVersion() + "</h2><br>");
            HttpContext.Current.Response.Write("<h2>升级状态报告</h2>");
            HttpContext.Current.Response.Write("<h2>升级过程可能要持续几分钟或更长时间，请不要关闭浏览器。</h2>");
            HttpContext.Current.Response.Flush();
        }

        /// <summary>
        /// 初始化数据库
        /// </summary>
        /// <param name="sender">传来的对象</param>
        /// <param name="e">传来的事件</param>
        protected void InitDatabaseVersion(object sender, EventArgs e)
        {
            UpgradeBase upgrade = (UpgradeBase)sender;
            // Read from the web.config connection string entry named "Connection String".
            string connStr = WebConfigurationManager.ConnectionStrings["Connection String"].ConnectionString;
            upgrade.CurrentDatabaseVersion = VerHelper.GetCurrentDatabaseVersion();
            upgrade.ConnectionString = connStr;
        }

        private LogHelper _Log;
        public LogHelper LogHelper
        {
            get
            {
                if (_Log == null)
                {
                    _Log = new LogHelper();
                    _Log.LogFileName = "UpgradeLog" + CurrentProductVersion + ".txt";
                }
                return _Log;
            }
        }

        /// <summary>
        /// 升级入口
        /// </summary>
        public void Upgrade()
        {
            // Handlers must set IsAuthenticate to true. It defaults to false, so with no
            // subscriber the method returns without doing anything.
            this.OnUpgraderAuthenticate(new EventArgs());
            if (!this.IsAuthenticate)
                return;

            //检查是否正在升级
            bool isUpgrading = false;
            // A quick check outside the lock; it is repeated inside the lock because another
            // request may set the flag in between, and only the request that writes "true" goes
            // on.
            if (HttpContext.Current.Application["IsUpgrading"] != null && DataConverter.CBoolean(HttpContext.Current.Application["IsUpgrading"].ToString()))
            {
                isUpgrading = true;
            }

            if (isUpgrading)
            {
                return;
            }

            object objLock;
            lock (objLock = SyncRoot)
            {
                if (HttpContext.Current.Application["IsUpgrading"] != null && DataConverter.CBoolean(HttpContext.Current.Application["IsUpgrading"].ToString()))
                    return;
                HttpContext.Current.Application["IsUpgrading"] = "true";
            };

            //是启用升级后在执行这些方法，在初始化时可以根据是否升级来进行判断
            #region 初始化升级
            ResponseHeader();
            InitUpgradeList();
            ConvertTablesToDbo();
            #endregion

            foreach (UpgradeBase upgrade in _upgradeVersions)
            {
                // Each step's Upgrade raises the events wired in InitUpgradeList, which call back
                // into the handlers above.
                upgrade.Upgrade();
            }

            #region 完成升级
            CheckAllSuccess();
            lock (objLock)
            {
                // Clears both the application and the session flag under the same lock used to
                // claim it, so a later request can start again.
                HttpContext.Current.Application.Remove("IsUpgrading");
                HttpContext.Current.Session.Remove("IsUpgrading");
            };
            ResponseEnd();
            #endregion
        }

        /// <summary>
        /// Clears the same entries as the end of Upgrade under the shared lock, so a reset from
        /// outside that path still lets a later Upgrade claim the flag.
        /// </summary>
        public void EndUpgrade()
        {
            lock (SyncRoot)
            {
                HttpContext.Current.Application.Remove("IsUpgrading");
                HttpContext.Current.Session.Remove("IsUpgrading");
            }
        }

        public void ResponseEnd()
        {
            // Closes the page whose header ResponseHeader wrote and links back to the site root.
            HttpContext.Current.Response.Write("<br><h2>升级完成</h2><br><br><h2><a href='../Default.aspx'>返回网站首页</a></h2><br><br><div class=\"copy\">" + VerHelper.GetProductCopyright() + "</div></body></html>");
        }

        public void ResponseError()
        {
            // An alternative ending to the same page that links back to the upgrade page.
            HttpContext.Current.Response.Write("<br><h2>升级出错</h2><br><br><h2><a href='Upgrade.aspx'>返回升级页面</a></h2><br><br><div class=\"copy\">" + VerHelper.GetProductCopyright() + "</div></body></html>");
        }

        private void ConvertTablesToDbo()
        {
            try
            {
                // Only SqlException is caught here; it clears AllSuccess so CheckAllSuccess prints
                // the notice, while other exceptions propagate out of Upgrade.
                DBHelper.ConvertTablesToDbo(this.SqlVersion);
            }
            catch (SqlException ex)
            {
                AllSuccess = false;
                LogHelper.Log("将原来非DBO架构的表转换成DBO架构出错", ex);
            }
        }

        /// <summary>
        /// Set by UpgraderAuthenticate handlers; false until one sets it.
        /// </summary>
        public bool IsAuthenticate { get; set; }

        #region 核对验证事件

        public event EventHandler UpgraderAuthenticate;

        /// <summary>
        /// 执行验证
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUpgraderAuthenticate(EventArgs e)
        {
            // The delegate is null when nothing has subscribed, so it is checked before invoking.
            if (UpgraderAuthenticate != null)
            {
                UpgraderAuthenticate(this, e);
            }
        }

        #endregion

        #endregion
    }
}

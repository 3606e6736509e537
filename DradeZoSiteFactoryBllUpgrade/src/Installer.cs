/*
 * Runs a web installer in five stages. It checks the runtime, the required assemblies, the SQL
 * scripts and folder write access, showing each result as a row in a WebForms table. It then
 * creates the database from a batched SQL script and writes the connection string and version into
 * web.config. After that it stores the site settings and renames and re-passwords the seeded admin
 * account. Page code must fill the public properties (ConnectionString, SqlVersion, AdminName,
 * AdminPassword and the site fields) first, since these methods read them directly, and
 * InstallFinish ends the flow by regenerating include files and redirecting to the site root.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Reflection;
using System.Configuration;

using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Security;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 系统安装程序
    /// </summary>
    public class Installer
    {
        /// <summary>
        /// 系统版本信息
        /// </summary>
        public FileVersionInfo FvInfo;
        /// <summary>
        /// 系统版本号
        /// </summary>
        public string ProductVersion = "";

        public Installer()
        {
            // The version data comes from the file this assembly was loaded from, and ProductName,
            // LegalCopyright and SaveVersion all depend on it being set here.
            FvInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            ProductVersion = FvInfo.ProductVersion;
        }
        /// <summary>
        /// 系统名称
        /// </summary>
        public string ProductName
        {
            get
            {
                return "DradeZo " + SiteConfig.SiteInfo.Product + " " + ProductVersion.Substring(0, 3);
            }
        }

        /// <summary>
        /// LegalCopyright
        /// </summary>
        public string LegalCopyright
        {
            get
            {
                return FvInfo.LegalCopyright;
            }
        }

        /// <summary>
        /// 版权声明
        /// </summary>
        public string License
        {
            get
            {
                string license = "";
                // Reads License.txt from the application base directory on every access, decoding
                // it with the system default code page. If the file is missing, StreamReader
                // throws.
                string licensePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "License.txt");
                using (StreamReader sr = new StreamReader(licensePath, System.Text.Encoding.Default))
                {
                    license = sr.ReadToEnd();
                }
                return license;
            }
        }

        /// <summary>
        /// SQL Server连接串
        /// </summary>
        ///<value>VALUE:要操作的数据库字符串</value>

        public string ConnectionString { get; set; }

        /// <summary>
        /// 站点标题
        /// </summary>

        public string SiteTitle { get; set; }

        /// <summary>
        /// 站点Url
        /// </summary>

        public string SiteUrl { get; set; }

        /// <summary>
        /// 管理目录
        /// </summary>
        public string ManageDir { get; set; }
        /// <summary>
        /// 系统管理识别码
        /// </summary>
        public string SiteManageCode { get; set; }
        /// <summary>
        /// 创始人帐户
        /// </summary>
        public string AdminName { get; set; }
        /// <summary>
        /// 创始人密码
        /// </summary>
        public string AdminPassword { get; set; }

        /// <summary>
        /// 数据库版本
        /// </summary>
        public string SqlVersion { get; set; }

        public string AppSettingsVersion
        {
            get
            {
                // Returns the Version entry as currently loaded from web.config, or null if the
                // key is absent. SaveVersion is what writes ProductVersion into this key.
                return System.Web.Configuration.WebConfigurationManager.AppSettings["Version"];
            }
        }

        /// <summary>
        /// 安装完成
        /// </summary>
        public void InstallFinish()
        {
            // Failures while generating include files are swallowed so that the redirect below
            // still happens.
            try
            {
                IncludeFile.CreateAllIncludeFile();
            }
            catch
            {
                //ignore
            }
            // Response.Redirect with one argument ends the current response, so no code placed
            // after this call would run.
            HttpContext.Current.Response.Redirect("~/");
        }

        /// <summary>
        /// 保存连接串到配置文件中
        /// </summary>
        public void SaveConnectionString()
        {
            // Opens the root web.config for editing. The entry named "Connection String" must
            // already exist, otherwise the indexer returns null and the assignment throws. Saving
            // web.config makes ASP.NET restart the application.
            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
            ConnectionStringsSection sectionConnectionString = (ConnectionStringsSection)config.GetSection("connectionStrings");
            sectionConnectionString.ConnectionStrings["Connection String"].ConnectionString = ConnectionString;
            config.Save();
        }
        /// <summary>
        /// 保存版本号到配置文件中
        /// </summary>
        public void SaveVersion()
        {
            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
            AppSettingsSection sectionConnectionString = (AppSettingsSection)config.GetSection("appSettings");
            // The "Version" key must already exist in appSettings, for the same reason as in
            // SaveConnectionString.
            sectionConnectionString.Settings["Version"].Value = ProductVersion;
            config.Save();
        }

        /// <summary>
        /// 程序目录写入权限检测
        /// </summary>
        /// <param name="tblInstallFileCheck"></param>
        /// <param name="nextButtonStep2"></param>
        public void InstallFileCheck(Table tblInstallFileCheck, Button nextButtonStep2)
        {
            // Error starts false and is passed by ref through each check in turn. The folder
            // checks below can only set it to true, and the next-step button is hidden if it ends
            // true.
            bool Error = false;
            //检测当前.NET版本
            tblInstallFileCheck.Rows.Add(VersionCheck(ref Error));
            //验证所有程序集是否存在
            tblInstallFileCheck.Rows.Add(BinDllCheck(ref Error));

            //-------------------------数据库脚本文件（App_Data\*.sql）----------------------
            TableRow tr = new TableRow();
            TableCell td = new TableCell();
            td.Attributes["width"] = "85%";
            TableCell td2 = new TableCell();
            td2.Attributes["width"] = "15%";
            Image image = new Image();
            //验证数据库脚本文件
            string str_App_Data_Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            DirectoryInfo dir_App_Data = new DirectoryInfo(str_App_Data_Dir);
            // Any .sql file directly in App_Data counts as success. The specific script that
            // CreateDataBase needs for the chosen SqlVersion is not checked here.
            if (dir_App_Data.GetFiles("*.sql").Length > 0)
            {
                td.Text = "数据库查询脚本文件存在！";
                image.ImageUrl = "images/ok.gif";
                td2.Controls.Add(image);
            }
            else
            {
                td.Text = "数据库查询脚本文件没有！";
                image.ImageUrl = "images/error.gif";
                td2.Controls.Add(image);
                Error = true;
            }
            tr.Cells.Add(td);
            tr.Cells.Add(td2);
            tblInstallFileCheck.Rows.Add(tr);

            //-------------------------文件夹权限----------------------
            //检测目录写入权限
            string dirs = SiteConfig.SiteOption.AdvertisementDir + "," + SiteConfig.SiteOption.IncludeFilePath;
            string[] Folderss = (dirs + ",Skin,Config,Template,Temp,UploadFiles").Split(',');
            foreach (string str in Folderss)
            {
                tr = new TableRow();
                td = new TableCell();
                td.Attributes["width"] = "85%";
                td2 = new TableCell();
                td2.Attributes["width"] = "15%";
                image = new Image();
                // FolderCheck actually creates and deletes a probe file, so a folder that does not
                // exist also fails this check.
                if (!(FolderCheck(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, str))))
                {
                    td.Text = "对" + str + "目录没有写入和删除权限！";
                    image.ImageUrl = "images/error.gif";
                    td2.Controls.Add(image);
                    Error = true;
                }
                else
                {
                    td.Text = "对" + str + "目录权限验证通过！";
                    image.ImageUrl = "images/ok.gif";
                    td2.Controls.Add(image);
                }

                tr.Cells.Add(td);
                tr.Cells.Add(td2);
                tblInstallFileCheck.Rows.Add(tr);
            }
            // Stops the user from moving to the next step while any failed check is still shown.
            nextButtonStep2.Visible = !Error;

        }

        /// <summary>
        /// 验证.NET版本
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static TableRow VersionCheck(ref bool error)
        {
            //最低版本
            Version needVersion = new Version("2.0.50727.1433");
            // Builds one two-cell row, text at 85% width and icon at 15%, using the same layout as
            // the other checks in InstallFileCheck.
            TableRow tr = new TableRow();
            TableCell td = new TableCell();
            td.Attributes["width"] = "85%";
            TableCell td2 = new TableCell();
            td2.Attributes["width"] = "15%";
            Image image = new Image();
            Version sysCLRVersion = Environment.Version;
            // Version.CompareTo compares major, minor, build and revision in order. For example,
            // 4.0.30319.42000 against 2.0.50727.1433 is decided by 4 > 2 and passes.
            int retults = sysCLRVersion.CompareTo(needVersion);
            if (retults < 0)
            {
                td.Text = "当前.NET版本： " + sysCLRVersion.ToString() + "低于系统要求的最低版本,建议升级到.NET SP1或更高版本！";
                // A runtime below the minimum only gets a warning icon, not the error icon used by
                // the other checks.
                image.ImageUrl = "images/warn.gif";
                error = false;
            }
            else
            {
                td.Text = "当前.NET版本：" + sysCLRVersion.ToString() + "，验证通过！";
                image.ImageUrl = "images/ok.gif";
                error = false;
            }
            td2.Controls.Add(image);
            tr.Cells.Add(td);
            tr.Cells.Add(td2);

            return tr;
        }
        /// <summary>
        /// 验证Dll
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public TableRow BinDllCheck(ref bool error)
        {
            // Reads every <dll> element, at any depth, from Install\NeedCheckDllList.config. It
            // compares each name case-insensitively with the *.dll files in the bin folder and
            // returns a single summary row.
            string path = HttpRuntime.BinDirectory;
            List<string> ls_checkDll = new List<string>();
            TableRow tr = new TableRow();
            TableCell td = new TableCell();
            td.Attributes["width"] = "85%";
            TableCell td2 = new TableCell();
            td2.Attributes["width"] = "15%";
            Image image = new Image();

            FileInfo NeedCheckDllListfile = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install\\NeedCheckDllList.config"));
            if (NeedCheckDllListfile.Exists)
            {
                try
                {
                    XmlDocument nDoc = new XmlDocument();
                    try
                    {
                        nDoc.Load(NeedCheckDllListfile.FullName);
                    }
                    catch
                    {
                        // Replaces the XML parser's message with one naming the file path. The
                        // general catch below puts that text into the row.
                        throw new Exception(NeedCheckDllListfile.FullName + " 不正确，请检查或者重新上传。");
                    }
                    XmlNodeList xmlList = nDoc.SelectNodes("//dll");
                    if (xmlList != null)
                    {
                        foreach (XmlNode xmlnode in xmlList)
                        {
                            ls_checkDll.Add(xmlnode.InnerText);
                        }
                    }

                    // An empty list means the config file parsed but contained no <dll> elements,
                    // which is reported as an error.
                    if (ls_checkDll != null && ls_checkDll.Count > 0)
                    {
                        DirectoryInfo binDir = new DirectoryInfo(path);
                        FileInfo[] fInfos = binDir.GetFiles("*.dll");
                        foreach (string CheckDll in ls_checkDll)
                        {
                            // count tracks how many bin files did not match. Reaching
                            // fInfos.Length means none matched; for example, with 3 DLLs in bin
                            // and no name equal to CheckDll, count reaches 3 and error is set.
                            int count = 0;
                            foreach (FileInfo fi in fInfos)
                            {
                                if (string.Compare(CheckDll, fi.Name, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    count++;
                                    if (count == fInfos.Length)
                                    {
                                        error = true;
                                    }
                                }
                            }
                        }
                        if (error == true)
                        {
                            td.Text = "缺少程序集文件,请将所有的dll文件复制到目录" + path + "中。";
                            image.ImageUrl = "images/error.gif";
                            td2.Controls.Add(image);
                        }
                        else
                        {
                            td.Text = "程序集文件完整性验证通过！";
                            image.ImageUrl = "images/ok.gif";
                            td2.Controls.Add(image);
                        }
                    }
                    else
                    {
                        td.Text = "读取要检查的DLL列表出错，请检查Install\\NeedCheckDllList.config文件是否正确！";
                        image.ImageUrl = "images/error.gif";
                        td2.Controls.Add(image);
                        error = true;
                    }
                }
                catch (DllNotFoundException)
                {
                    td.Text = "请将所有的程序集文件复制到目录" + path + "中。";
                    image.ImageUrl = "images/error.gif";
                    td2.Controls.Add(image);
                    error = true;
                }
                catch (Exception ex)
                {
                    td.Text = ex.Message;
                    image.ImageUrl = "images/error.gif";
                    td2.Controls.Add(image);
                    error = true;
                }
                finally
                {
                    // Attaches the cells whichever branch or catch ran, so the caller always gets
                    // a filled row.
                    tr.Cells.Add(td);
                    tr.Cells.Add(td2);
                }
            }
            else
            {
                td.Text = "Install\\NeedCheckDllList.config文件不存在，请检查！";
                image.ImageUrl = "images/error.gif";
                td2.Controls.Add(image);
                tr.Cells.Add(td);
                tr.Cells.Add(td2);
                error = true;
            }
            return tr;
        }
        /// <summary>
        /// 目录权限判断，测试写入和删除权限
        /// </summary>
        /// <param name="filepath">目录</param>
        /// <returns>有/没有</returns>
        public bool FolderCheck(string filepath)
        {
            try
            {
                // Probes the folder by creating, closing and deleting a.Txt. Any exception, such
                // as a missing folder, no rights or a locked file, yields false. An existing a.Txt
                // there is overwritten and then removed.
                FileStream fs = new FileStream(filepath + "\\a.Txt", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                fs.Close();
                File.Delete(filepath + "\\a.Txt");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 创建数据库和初始化数据库数据
        /// </summary>
        /// <returns></returns>
        public bool CreateDataBase()
        {
            string SQLScriptFilePath = string.Empty;

            // SqlVersion picks the script. Any value other than "2005" or "2000" returns false
            // before a connection is opened.
            switch (SqlVersion)
            {
                case "2005":
                    SQLScriptFilePath = @"App_Data\SQLServer2005.sql";
                    break;
                case "2000":
                    SQLScriptFilePath = @"App_Data\SQLServer2000.sql";
                    break;
                default:
                    return false;
            }

            SQLScriptFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SQLScriptFilePath);
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    conn.Open();
                    command.Connection = conn;

                    try
                    {
                        using (StreamReader reader = new StreamReader(SQLScriptFilePath, System.Text.Encoding.UTF8))
                        {

                            // Splits the script into batches at lines that are exactly GO after
                            // trimming, compared case-insensitively. The GO line itself is never
                            // sent, because GO is a client-side batch separator rather than T-SQL.
                            // For example, "CREATE TABLE …", GO, "INSERT …" gives two
                            // ExecuteNonQuery calls.
                            while (!reader.EndOfStream)
                            {
                                StringBuilder strSql = new StringBuilder();

                                while (!reader.EndOfStream)
                                {
                                    string readLine = reader.ReadLine();
                                    if (!string.IsNullOrEmpty(readLine) && readLine.ToUpper().Trim().Equals("GO"))
                                    {
                                        break;
                                    }
                                    strSql.AppendLine(readLine);
                                }
                                command.CommandType = CommandType.Text;
                                command.CommandText = strSql.ToString();
                                // Each batch may run for up to 300 seconds before the command
                                // times out.
                                command.CommandTimeout = 300;
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (SqlException)
                    {
                        // Any failure returns false. Batches that already ran stay applied, since
                        // they are not wrapped in a transaction.
                        return false;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    finally
                    {
                        command.Dispose();
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 设置配置文件
        /// </summary>
        public void SetConfig()
        {
            // Copies the installer fields onto the SiteInfo and SiteOption objects that SiteConfig
            // returns. VirtualPath comes from the current request's application path, e.g. "/" or
            // "/site", so an HTTP context is required.
            SiteInfo siteInfo = SiteConfig.SiteInfo;
            siteInfo.SiteTitle = SiteTitle;
            siteInfo.SiteUrl = SiteUrl;
            siteInfo.VirtualPath = HttpContext.Current.Request.ApplicationPath;
            SiteOption option = SiteConfig.SiteOption;
            option.ManageDir = ManageDir;       //AdminDir
            option.SiteManageCode = SiteManageCode;       //SiteManageCode

            // Permission failures while writing SiteInfo.config and SiteOption.config are
            // swallowed, so the method returns normally even when nothing was saved.
            try
            {
                //保存
                SiteConfig.UpdateConfig(siteInfo);          //SiteInfo.config
                SiteConfig.UpdateConfig(option);      //SiteOption.config
            }
            catch (SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// 更改Admin系统管理员帐户名称、密码
        /// </summary>
        public void ChangeAdminPassword()
        {
            // With no name supplied, the account keeps the name "admin".
            if (string.IsNullOrEmpty(this.AdminName))
                this.AdminName = "admin";

            string passwordStr = string.Empty;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // Hashes the UTF-8 bytes with MD5 and turns BitConverter's "9A-0B-…" form into 32
                // lowercase hex digits with no dashes, e.g. "9a0b…".
                Byte[] encryptedBytes = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(this.AdminPassword)); //对密码进行加密
                passwordStr = BitConverter.ToString(encryptedBytes).Replace("-", "").ToLower();
            }

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    conn.Open();
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {
                        command.Connection = conn;
                        command.Parameters.Add("@password", SqlDbType.NVarChar).Value = passwordStr;
                        // The Hash column is derived from the hex MD5 string, not from the raw
                        // password.
                        command.Parameters.Add("@Hash", SqlDbType.NVarChar).Value = Administrators.GetAuthenticatePassHash(passwordStr);
                        command.Parameters.Add("@adminName", SqlDbType.NVarChar).Value = this.AdminName;

                        // Only the row still named 'admin' is changed. If that account was already
                        // renamed, zero rows update and no error is raised.
                        command.CommandText = "update PE_Admin set AdminName=@adminName, AdminPassword=@password, Hash=@Hash WHERE AdminName='admin'";
                        command.CommandType = CommandType.Text;
                        command.Transaction = trans;

                        try
                        {
                            command.ExecuteNonQuery();
                            trans.Commit();
                        }
                        catch (SqlException ex)
                        {
                            // Rolls back and rethrows as a plain Exception that carries only the
                            // SQL error message.
                            trans.Rollback();
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            command.Dispose();
                            conn.Close();
                            conn.Dispose();
                        }
                    }
                }
            }
        }
    }
}

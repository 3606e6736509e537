/*
 * Drives an upgrade wizard page. It sends the browser away when the installed version is already
 * current, reports checks on the bin assemblies, the SQL scripts in App_Data and folder write
 * access in a status table, runs SQL scripts batch by batch, writes site settings and resets the
 * admin login. InstallFileCheck passes one error flag through BinDllCheck and its own checks, and
 * hides the next-step button when any check sets it. GetProductName compares the static
 * ProductVersion, read from the executing assembly's file version info, with the Version app
 * setting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class Default : BasePage
    {
        /// <summary>
        /// 上一个产品名称
        /// </summary>
        public const string PreviousProductName = "PEOLD";
        /// <summary>
        /// 升级后产品名称
        /// </summary>
        public const string UpgradeProductName = "PENEW";
        /// <summary>
        /// 获取升级工作名称
        /// </summary>
        /// <returns></returns>
        public String GetProductName()
        {
            string strTemp;
            string version = WebConfigurationManager.AppSettings["Version"];
            Version installedVersion, currentVersion;
            if (Version.TryParse(version, out installedVersion) && Version.TryParse(ProductVersion, out currentVersion)
                ? installedVersion >= currentVersion
                : string.Compare(version, ProductVersion, StringComparison.Ordinal) >= 0)
            {
                // Response.Redirect with one argument ends the response, so the product name below
                // is only built when the installed version is older than the running one.
                Response.Redirect("~/");
            }
            strTemp = "DradeZo " + SiteConfig.SiteInfo.Product + " " + ProductVersion.Substring(0, 3);
            return strTemp;
        }
        /// <summary>
        /// 完成安装，生成包含文件
        /// </summary>
        public void WzdInstallFinishButtonClick()
        {
            // Any failure while generating the include files is discarded, so the user is still
            // redirected to the site root.
            try
            {
                IncludeFile.CreateAllIncludeFile();
            }
            catch
            { }
            Response.Redirect("~/");
        }
        public void InstallFileCheck(Table tblInstallFileCheck, Button nextButtonStep2)
        {
            bool error = false;
            // The assembly check runs first and can set the same error flag, so a missing DLL
            // alone is enough to hide the next button at the end.
            tblInstallFileCheck.Rows.Add(BinDllCheck(ref error));
            //Install
            TableRow trInstall;
            TableCell tcolInstallText, tcolInstallResult;
            Image imgInstall;
            trInstall = new TableRow();
            tcolInstallText = new TableCell();
            tcolInstallText.Attributes["bgcolor"] = "#ffffff";
            tcolInstallText.Attributes["width"] = "85%";
            tcolInstallResult = new TableCell();
            tcolInstallResult.Attributes["bgcolor"] = "#ffffff";
            tcolInstallResult.Attributes["width"] = "15%";
            imgInstall = new Image();
            // GetFiles throws if App_Data does not exist, and nothing in this method catches it;
            // only the presence of at least one *.sql file is checked, not its content.
            string filesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            DirectoryInfo dInfoFile = new DirectoryInfo(filesPath);
            FileInfo[] filesArray = dInfoFile.GetFiles("*.sql");
            if (filesArray.Length > 0)
            {
                tcolInstallText.Text = "数据库查询脚本文件存在！";
                imgInstall.ImageUrl = "images/ok.gif";
                tcolInstallResult.Controls.Add(imgInstall);
            }
            else
            {
                tcolInstallText.Text = "数据库查询脚本文件没有！";
                imgInstall.ImageUrl = "images/error.gif";
                tcolInstallResult.Controls.Add(imgInstall);
                error = true;
            }
            trInstall.Cells.Add(tcolInstallText);
            trInstall.Cells.Add(tcolInstallResult);
            tblInstallFileCheck.Rows.Add(trInstall);

            // The two configured directories come first, then five fixed folders, giving seven
            // entries per run unless either setting itself contains commas or is empty, which
            // would add or check extra paths relative to the application root.
            String strInclude = SiteConfig.SiteOption.AdvertisementDir + "," + SiteConfig.SiteOption.IncludeFilePath;
            String strInstallFile = strInclude + ",Skin,Config,Template,Temp,UploadFiles";
            foreach (String strTemp in strInstallFile.Split(','))
            {
                trInstall = new TableRow();
                tcolInstallText = new TableCell();
                tcolInstallText.Attributes["bgcolor"] = "#ffffff";
                tcolInstallText.Attributes["width"] = "85%";
                tcolInstallResult = new TableCell();
                tcolInstallResult.Attributes["bgcolor"] = "#ffffff";
                tcolInstallResult.Attributes["width"] = "15%";
                imgInstall = new Image();
                // Each folder is tested by actually creating and deleting a file in it, so a
                // missing folder also reports no write or delete permission.
                if (!FolderCheck(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strTemp)))
                {
                    tcolInstallText.Text = "对" + strTemp + "目录没有写入和删除权限！";
                    imgInstall.ImageUrl = "images/error.gif";
                    tcolInstallResult.Controls.Add(imgInstall);
                    error = true;
                }
                else
                {
                    tcolInstallText.Text = "对" + strTemp + "目录权限验证通过！";
                    imgInstall.ImageUrl = "images/ok.gif";
                    tcolInstallResult.Controls.Add(imgInstall);
                }
                trInstall.Cells.Add(tcolInstallText);
                trInstall.Cells.Add(tcolInstallResult);
                tblInstallFileCheck.Rows.Add(trInstall);
            }
            // Only hides the button; the table rows have already been added, so the page still
            // shows which check failed.
            if (error)
            {
                nextButtonStep2.Visible = false;
            }
        }
        /// <summary>
        /// 检查所有dll程序集
        /// </summary>
        public static TableRow BinDllCheck(ref bool error)
        {
            //dll filename string
            var path = HttpRuntime.BinDirectory;
            // Expected assembly file names; matching against the bin folder below ignores case, so
            // a file present with different casing still passes.
            var arrDllName = new[]{
                        "AjaxControlToolkit.dll",
                        "ZentaVio.Framework.dll",
                        "ICSharpCode.SharpZipLib.dll",
                        "Microsoft.Practices.EnterpriseLibrary.Common.dll",
                        "Microsoft.Practices.EnterpriseLibrary.Data.dll",
                        "Microsoft.Practices.ObjectBuilder.dll",
                        "DradeZo.Framework.Common.dll",
                        "DradeZo.Framework.Components.dll",
                        "DradeZo.Framework.Controls.dll",
                        "DradeZo.SiteFactory.Api.dll",
                        "DradeZo.SiteFactory.Bll.AccessManage.dll",
                        "DradeZo.SiteFactory.Bll.Accessories.dll",
                        "DradeZo.SiteFactory.Bll.AD.dll",
                        "DradeZo.SiteFactory.Bll.Analytics.dll",
                        "DradeZo.SiteFactory.Bll.Collection.dll",
                        "DradeZo.SiteFactory.Bll.CommonModel.dll",
                        "DradeZo.SiteFactory.Bll.Contents.dll",
                        "DradeZo.SiteFactory.Bll.Crm.dll",
                        "DradeZo.SiteFactory.Bll.Shop.dll",
                        "DradeZo.SiteFactory.Bll.StaticHtml.dll",
                        "DradeZo.SiteFactory.Bll.Survey.dll",
                        "DradeZo.SiteFactory.Bll.Templates.dll",
                        "DradeZo.SiteFactory.Bll.UserManage.dll",
                        "DradeZo.SiteFactory.DalFactory.dll",
                        "DradeZo.SiteFactory.Enumerations.dll",
                        "DradeZo.SiteFactory.ExtendedControls.dll",
                        "DradeZo.SiteFactory.IDal.dll",
                        "DradeZo.SiteFactory.Model.dll",
                        "DradeZo.SiteFactory.ModelControls.dll",
                        "DradeZo.SiteFactory.SqlServerDal.dll",
                        "DradeZo.SiteFactory.Web.dll",
                        "DradeZo.SiteFactory.WebSite.dll",
                        "DradeZo.TemplateEngine.dll",
                        "System.Web.Extensions.Design.dll",
                        "System.Web.Extensions.dll"};
            var trBinDllCheck = new TableRow();
            var tcolBinDllCheck = new TableCell
                                               {
                                                   Attributes = { ["bgcolor"] = "#ffffff", ["width"] = "85%" }
                                               };
            var tcolBinDllResult = new TableCell();
            tcolBinDllResult.Attributes["bgcolor"] = "#ffffff";
            tcolBinDllResult.Attributes["width"] = "15%";
            var imgBinDll = new Image();
            try
            {
                //get all dll instance 
                var directoryInfo = new DirectoryInfo(path);
                var files = directoryInfo.GetFiles("*.dll");
                // For each expected name, i counts non-matching files; reaching files.Length means
                // the whole folder was scanned without a match and the shared error flag is set.
                // With three DLLs in bin and a required name absent, i goes 1, 2, 3 and the third
                // step sets the flag.
                foreach (var dllName in arrDllName)
                {
                    var i = 0;
                    foreach (var fi in files)
                    {
                        if (String.Compare(dllName, fi.Name, StringComparison.OrdinalIgnoreCase) == 0)
                            break;
                        i++;
                        if (i == files.Length)
                            error = true;
                    }
                }
                // The message is a single row for the whole list and does not name which assembly
                // is missing.
                if (error)
                {
                    tcolBinDllCheck.Text = "缺少程序集文件,请将所有的dll文件复制到目录" + path + "中。";
                    imgBinDll.ImageUrl = "images/error.gif";
                    tcolBinDllResult.Controls.Add(imgBinDll);
                }
                else
                {
                    tcolBinDllCheck.Text = "程序集文件完整性验证通过！";
                    imgBinDll.ImageUrl = "images/ok.gif";
                    tcolBinDllResult.Controls.Add(imgBinDll);
                }
            }
            catch (DllNotFoundException)
            {
                // This path gives the same outcome as a missing file, an error image plus the bin
                // path, and it also sets the error flag for the caller.
                tcolBinDllCheck.Text = "请将所有的程序集文件复制到目录" + path + "中。";
                imgBinDll.ImageUrl = "images/error.gif";
                tcolBinDllResult.Controls.Add(imgBinDll);
                error = true;
            }
            finally
            {
                // Runs on success and on the caught exception alike, so the returned row always
                // carries both the text cell and the result cell.
                trBinDllCheck.Cells.Add(tcolBinDllCheck);
                trBinDllCheck.Cells.Add(tcolBinDllResult);
            }
            return trBinDllCheck;
        }
        /// <summary>
        /// 文件夹是否有写入删除权限
        /// </summary>
        public static bool FolderCheck(String filepath)
        {
            try
            {
                // FileMode.Create overwrites an existing a.Txt, and the probe file is then
                // deleted, so the check leaves no a.Txt in the folder either way.
                FileStream fs = new FileStream(filepath + "\\a.Txt", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                fs.Close();
                File.Delete(filepath + "\\a.Txt");
                return true;
            }
            catch
            {
                // Every exception counts as a failed check, including a bad path or a missing
                // directory, not just a permission denial.
                return false;
            }
        }


        #region 安装配置

        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="fileName">sql脚本文件路径</param>
        /// <param name="connectString">创建数据库连接字符</param>
        /// <returns>创建是否成功</returns>
        public static bool CreateDataBase(string fileName, string connectString)
        {
            // The connection opens before the script file is read, and the finally block below
            // closes it whether the batches succeed or a SqlException stops them.
            SqlConnection conn = new SqlConnection(connectString);
            SqlCommand cmd = new SqlCommand();
            conn.Open();
            cmd.Connection = conn;
            using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
            {
                try
                {
                    string str;
                    // The outer loop produces one batch per pass; the inner loop gathers lines
                    // until it meets a GO separator line or the end of the file. A script "CREATE
                    // TABLE A(...)", "GO", "INSERT ..." runs as two commands.
                    while (!sr.EndOfStream)
                    {
                        StringBuilder strBui = new StringBuilder();
                        while (!sr.EndOfStream)
                        {
                            str = sr.ReadLine();
                            // A separator is a line that reads GO after trimming, in any letter
                            // case; it is not appended, so SQL Server never receives GO, which is
                            // a client-side separator rather than T-SQL.
                            if (!string.IsNullOrEmpty(str) && str.ToUpper().Trim().Equals("GO"))
                                break;
                            strBui.AppendLine(str);
                        }

                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = strBui.ToString();
                        cmd.CommandTimeout = 300;                  //如果涉及到的数据量比较大,就需要设置命令的执行时间 默认为30秒
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SqlException)
                {
                    // The first failing batch stops the run and reports false; earlier batches
                    // have already executed and are not undone. Exceptions other than SqlException
                    // pass to the caller.
                    return false;
                }
                finally
                {
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
            }
            return true;
        }

        public void SetConfig(String valueList)
        {
            #region 设置信息
            // valueList must hold at least five semicolon-separated fields in the order
            // title;url;manage dir;manage code;virtual path, such as "Site;url;Admin;code;/";
            // fewer fields make the indexing throw.
            String title = valueList.Split(';')[0];
            String url = valueList.Split(';')[1];
            String dir = valueList.Split(';')[2];
            String manageCode = valueList.Split(';')[3];
            String virtualPath = valueList.Split(';')[4];
            #endregion
            #region 配置信息
            SiteInfo siteInfo = SiteConfig.SiteInfo;
            //web site信息
            siteInfo.SiteTitle = title;
            siteInfo.SiteUrl = url;
            siteInfo.VirtualPath = virtualPath;
            SiteOption siteOption = SiteConfig.SiteOption;
            //web site metadata
            siteOption.ManageDir = dir;
            siteOption.SiteManageCode = manageCode;
            #endregion
            try
            {
                // Both objects come from SiteConfig and are edited in place before being written
                // back together.
                SiteConfig.Update(siteInfo, siteOption);
                return;
            }
            catch (SecurityException)
            { }
            catch (UnauthorizedAccessException)
            { }
        }

        /// <summary>
        /// 修改后台密码
        /// </summary>
        /// <param name="connectString"></param>
        /// <param name="password"></param>
        public static void ChangeAdminPassword(string connectString, string password)
        {
            ChangeAdminPassword(connectString, string.Empty, password);
        }
        /// <summary>
        /// 修改后台密码
        /// </summary>
        /// <param name="connectString"></param>
        /// <param name="adminName"></param>
        /// <param name="password"></param>
        public static void ChangeAdminPassword(string connectString, string adminName, string password)
        {
            // A null or empty name keeps the default account name "admin", which is what the
            // single-argument overload relies on.
            if (string.IsNullOrEmpty(adminName))
            {
                adminName = "admin";
            }
            string strPassword = string.Empty;
            // The stored password is the lowercase hex of the MD5 of the UTF-8 bytes, with the
            // dashes removed, so "abc" becomes a 32-character string.
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] strTemp = md5.ComputeHash(Encoding.UTF8.GetBytes(password));
                strPassword = BitConverter.ToString(strTemp).Replace("-", "").ToLower();
            }
            using (SqlConnection conn = new SqlConnection(connectString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    conn.Open();
                    using (SqlTransaction sqlTr = conn.BeginTransaction())
                    {
                        cmd.Connection = conn;
                        cmd.Parameters.Add("@password", SqlDbType.NVarChar).Value = strPassword;
                        // The Hash column is derived from that hex string, not from the plain
                        // password, so both columns must be written together for the pair to stay
                        // consistent.
                        cmd.Parameters.Add("@Hash", SqlDbType.NVarChar).Value = Administrators.GetAuthenticatePassHash(strPassword);
                        cmd.Parameters.Add("@adminName", SqlDbType.NVarChar).Value = adminName;
                        // Only the row whose name is currently admin is matched, and it is renamed
                        // to adminName in the same statement, so a second call with a different
                        // name finds no row to update.
                        cmd.CommandText = "update PE_Admin set AdminName=@adminName, AdminPassword=@password, Hash=@Hash WHERE AdminName='admin'";
                        cmd.CommandType = CommandType.Text;
                        cmd.Transaction = sqlTr;
                        try
                        {
                            cmd.ExecuteNonQuery();
                            sqlTr.Commit();
                        }
                        catch (SqlException ex)
                        {
                            sqlTr.Rollback();
                            // The update is rolled back and the caller receives a plain Exception
                            // carrying only the SQL error message.
                            throw new Exception(ex.Message);
                        }
                        finally
                        {
                            cmd.Dispose();
                            conn.Close();
                            conn.Dispose();
                        }
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Static fields initialise in textual order, so this must stay above ProductVersion, which
        /// reads FvInfo while the class initialises.
        /// </summary>
        public static FileVersionInfo FvInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// 软件版本
        /// </summary>

        public static readonly string ProductVersion = FvInfo.ProductVersion;


    }
}

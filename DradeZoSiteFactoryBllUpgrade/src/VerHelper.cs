using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using DradeZo.Framework.Common;
using static DradeZo.Framework.Components.SiteConfig;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class VerHelper
    {
        #region 版本对比

        /// <summary>
        /// 版本对比
        /// </summary>
        /// <param name="version1">版本1</param>
        /// <param name="version2">版本2</param>
        /// <returns>是否提示升级</returns>
        public static int Compare(string version1, string version2)
        {
            // Each version is split on dots, and each part is compared as a whole number.
            string[] parts1 = version1.Split('.');
            string[] parts2 = version2.Split('.');
            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                // A part that is not a whole number, including an empty part left by a doubled
                // dot, makes Convert.ToInt32 throw.
                int intVersion1 = i < parts1.Length ? Convert.ToInt32(parts1[i]) : 0;
                int intVersion2 = i < parts2.Length ? Convert.ToInt32(parts2[i]) : 0;
                if (intVersion1 != intVersion2)
                {
                    return (intVersion1 - intVersion2);
                }
            }
            return 0;
        }

        #endregion

        #region 获取当前版本

        /// <summary>
        /// 获取产品版本
        /// </summary>
        /// <returns>产品的版本</returns>
        public static string GetProductEdition()
        {
            // The edition name depends on the database version, so it can change once a step
            // writes a newer PE_Version row.
            string temVersion = GetCurrentDatabaseVersion();
            string temEdition = "";
            switch (temVersion)
            {
                case "1.1.0.0":
                case "1.1.0.1":
                case "1.1.0.2":
                case "1.1.0.3":
                case "1.2.0.0":
                case "2.0.0.0":
                    string siteConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\Site.config");
                    FileInfo siteConfigFile = new FileInfo(siteConfigFilePath);
                    // A missing file or an unmatched ProductEdition value leaves the result as an
                    // empty string.
                    if (siteConfigFile.Exists)
                    {
                        if (string.Compare(ConfigHelper.ReadSiteConfigElement(siteConfigFilePath, "ProductEdition"), "eShop", StringComparison.OrdinalIgnoreCase) == 0)
                            temEdition = "DradeZo PririFen";
                        if (string.Compare(ConfigHelper.ReadSiteConfigElement(siteConfigFilePath, "ProductEdition"), "CMS", StringComparison.OrdinalIgnoreCase) == 0)
                            temEdition = "DradeZo SiteFactory";
                    }
                    break;
                // These three versions read Config\SiteInfo.config instead and match three edition
                // values case-insensitively.
                case "2.0.1.0":
                case "2.0.2.0":
                case "2.0.3.0":
                    string siteInfoFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\SiteInfo.config");
                    FileInfo siteInfoFile = new FileInfo(siteInfoFilePath);
                    if (siteInfoFile.Exists)
                    {
                        if (string.Compare(ConfigHelper.ReadSiteConfigElement(siteInfoFilePath, "ProductEdition"), "pririfen", StringComparison.OrdinalIgnoreCase) == 0)
                            temEdition = "DradeZo PririFen";
                        if (string.Compare(ConfigHelper.ReadSiteConfigElement(siteInfoFilePath, "ProductEdition"), "sitefactory", StringComparison.OrdinalIgnoreCase) == 0)
                            temEdition = "DradeZo SiteFactory";
                        if (string.Compare(ConfigHelper.ReadSiteConfigElement(siteInfoFilePath, "ProductEdition"), "government", StringComparison.OrdinalIgnoreCase) == 0)
                            temEdition = "DradeZo SmartGov";
                    }
                    break;
                default:
                    temEdition = SiteInfo.Product + " " + SiteInfo.Edition;
                    break;
            }

            return temEdition;
        }

        /// <summary>
        /// 获取当前产品版本
        /// </summary>
        /// <returns>当前产品的版本号</returns>
        public static string GetCurrentProductVersion()
        {
            // Read from the file version resource of the assembly that contains this class, not
            // from the database.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            return info.ProductVersion;
        }

        /// <summary>
        /// 获取产品的版权信息
        /// </summary>
        /// <returns>版本信息</returns>
        public static string GetProductCopyright()
        {
            // This reads the same version resource as GetCurrentProductVersion, and ResponseEnd
            // and ResponseError print the text in the page footer.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            return info.LegalCopyright;
        }

        /// <summary>
        /// 获得数据库版本
        /// </summary>
        /// <returns>数据库版本</returns>
        public static string GetCurrentDatabaseVersion()
        {
            // This is returned when PE_Version has no rows.
            string tem_DbVersion = "0.0.0.0";
            // The connection string lookup sits outside both try blocks, so only a SqlException
            // from opening the connection or running the query falls back to a fixed string.
            string connStr = WebConfigurationManager.ConnectionStrings["Connection String"].ConnectionString;
            try
            {
                using (SqlConnection connection = new SqlConnection(connStr))
                {
                    connection.Open();
                    try
                    {
                        SqlCommand cmd = connection.CreateCommand();
                        // Only the row with the highest VersionID is read, whatever its version
                        // numbers are.
                        cmd.CommandText = "SELECT TOP 1 * FROM PE_Version ORDER BY VersionID DESC";
                        cmd.CommandType = CommandType.Text;
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                tem_DbVersion = dr["Major"].ToString() + "." + dr["Minor"].ToString() + "." + dr["Build"].ToString() + "." + dr["Revision"].ToString();
                            }
                        }
                    }
                    catch (SqlException)
                    {
                        // Reached when the connection opened but the query failed, for example
                        // when PE_Version is missing.
                        tem_DbVersion = "99.99.99.99";
                    }
                    connection.Close();
                    connection.Dispose();
                }
            }
            catch (SqlException)
            {
                // Reached when the connection itself could not be opened.
                tem_DbVersion = "9.9.9.9";
            }

            string version = WebConfigurationManager.AppSettings["Version"];
            if (version == "0.9.8.0")
            {
                tem_DbVersion = "0.9.8.0";
            }

            return tem_DbVersion;
        }

        #endregion
    }
}

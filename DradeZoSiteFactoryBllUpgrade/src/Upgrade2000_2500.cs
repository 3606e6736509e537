using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using System.IO;
using DradeZo.SiteFactory.Bll.Templates;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// DestinationVersion and UpgradeableVersion describe the one version hop this class performs;
    /// the actual work is in OnUpgrading.
    /// </summary>
    public class Upgrade2000_2500 : UpgradeBase
    {
        public override string DestinationVersion
        {
            get
            {
                return "2.5.0.0";
            }
        }


        /// <summary>
        /// A new list is built on every read, so a caller that changes it does not affect later
        /// reads.
        /// </summary>
        public override List<string> UpgradeableVersion
        {
            get
            {
                return new List<string>()
                {
                    "2.0.0.0",
                    "2.0.1.0",
                    "2.0.2.0",
                    "2.0.3.0"
                };
            }
        }


        protected override void OnUpgrading(EventArgs e)
        {
            base.OnUpgrading(e);

            // This repeats the UpgradeableVersion list, so for any other current version the
            // override does nothing beyond the base call.
            if (CurrentDatabaseVersion == "2.0.0.0" ||
                CurrentDatabaseVersion == "2.0.1.0" ||
                CurrentDatabaseVersion == "2.0.2.0" ||      
                CurrentDatabaseVersion == "2.0.3.0" )
            {
                if (CurrentDatabaseVersion == "2.0.0.0")
                {
                    if (!CheckUpgradeStepIsRun("ExeScripts2.0.0.0-2.5.0.0"))
                    {
                        // The marker is written only when the scripts report success; on failure
                        // the exception below ends OnUpgrading, so none of the later steps run and
                        // the scripts are retried on the next attempt.
                        if (DBHelper.UpgradeScripts("2.0.0.0", "2.5.0.0", this.SqlServerVersion))
                        {
                            UpgradeStepRuned("ExeScripts2.0.0.0-2.5.0.0");
                        }
                        else
                        {
                            throw new Exception(@"执行升级到""2.5.0.0""的数据库脚本出错，退出升级。");
                        }
                    }

                    ResponseMessage("<font color='green'>拆分Site.config。</font>");
                    // This has no step marker, so it runs on every pass through this branch, and
                    // it runs before UpgradeProductEdition reads the config files.
                    ConfigHelper.SpiltSiteConfig();
                }
                else
                {
                    if (!CheckUpgradeStepIsRun("ExeScripts2.0.3.0-2.5.0.0"))
                    {
                        if (DBHelper.UpgradeScripts("2.0.3.0", "2.5.0.0", this.SqlServerVersion))
                        {
                            UpgradeStepRuned("ExeScripts2.0.3.0-2.5.0.0");
                        }
                        else
                        {
                            throw new Exception(@"执行升级到""2.5.0.0""的数据库脚本出错，退出升级.");
                        }
                    }
                }

                // These four run for every accepted source version, in this order; each has its
                // own marker except UpgradeProductEdition, which runs on every pass.
                UpgradeProductEdition();
                DeleteBaseFieldControl();
                UpgradeOrderHistory();
                UpgradeADFilePath();
            }
        }


        /// <summary>
        /// Adds one PE_Dictionary row for PE_ClientAnnal.RelationType whose value holds four
        /// '$'-separated entries, each with two further '|'-separated fields.
        /// </summary>
        private void UpgradeOrderHistory()
        {
            if (!CheckUpgradeStepIsRun("UpgradeOrderHistory"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    // The INSERT has no existence check; only the step marker keeps a second run
                    // from adding the same row again.
                    command.CommandText = 
                        @"INSERT INTO [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES 
                                        (N'联系方式', N'PE_ClientAnnal', N'RelationType', N'手机|1|0$电话|1|0$QQ|1|0$邮件|1|0')";
                    command.CommandType = CommandType.Text;
                    // CommandTimeout is in seconds, so each statement here may run for up to 3000
                    // seconds.
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>更新订单数据字典成功。</font>");

                UpgradeStepRuned("UpgradeOrderHistory");
            }
            else
            {
                ResponseMessage("<font color='green'>更新订单数据字典已升级，跳过。</font>");
            }
        }


        /// <summary>
        /// Removes Controls\FieldControl\BaseFieldControl.cs under the application base directory
        /// if it is present; the success message and the marker are written whether or not the file
        /// existed.
        /// </summary>
        private void DeleteBaseFieldControl()
        {
            if (!CheckUpgradeStepIsRun("DeleteBaseFieldControl"))
            {
                string BaseFieldControlCSFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Controls\\FieldControl\\BaseFieldControl.cs");
                if (File.Exists(BaseFieldControlCSFile))
                {
                    File.Delete(BaseFieldControlCSFile);
                }

                ResponseMessage("<font color='green'>删除BaseFieldControl.cs文件成功。</font>");

                UpgradeStepRuned("DeleteBaseFieldControl");
            }
            else
            {
                ResponseMessage("<font color='green'>删除BaseFieldControl.cs文件已升级，跳过。</font>");
            }
        }


        /// <summary>
        /// Prefixes advert image paths with the configured advertisement directory. Only rows whose
        /// ImgUrl has no '/' change: with AdvertisementDir 'ad', 'banner.jpg' becomes
        /// 'ad/banner.jpg' while 'img/x.jpg' is left alone, so rows that already carry a prefix are
        /// not prefixed twice.
        /// </summary>
        private void UpgradeADFilePath()
        {
            SiteOption siteOption = SiteConfig.SiteOption;
            string AdvertisementDir = siteOption.AdvertisementDir;

            if (!CheckUpgradeStepIsRun("UpgradeADFilePath"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    command.CommandText = 
                        @"UPDATE PE_Advertisement SET [ImgUrl]=@AdvertisementDir + '/'+[ImgUrl] WHERE CHARINDEX('/', [ImgUrl])=0";
                    command.Parameters.AddWithValue("@AdvertisementDir", AdvertisementDir ?? string.Empty);
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>升级广告上传文件路径成功。</font>");

                UpgradeStepRuned("UpgradeADFilePath");
            }
            else
            {
                ResponseMessage("<font color='green'>升级广告上传文件路径已升级，跳过。</font>");
            }
        }


        /// <summary>
        /// Rewrites the site config with an Edition and Product derived from the old install.
        /// Edition starts as Standard. Product comes from the ProductEdition element of
        /// Config\Site.config and then Config\SiteInfo.config. For the SiteFactory product, Edition
        /// is further set by which marker files exist. If neither file matches, Product keeps the
        /// value SiteConfig.SiteInfo already had.
        /// </summary>
        private void UpgradeProductEdition()
        {
            SiteInfo siteInfo = SiteConfig.SiteInfo;
            
            ResponseMessage("<font color='green'>更新版本配置。</font>");
            // Any exception in this block is caught and discarded, so CreateSiteConfig is skipped
            // but the remaining upgrade steps still run.
            try
            {
                siteInfo.Edition = "Standard";

                string SiteConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\Site.config");
                FileInfo fiSiteConfigFile = new FileInfo(SiteConfigFile);
                if (fiSiteConfigFile.Exists)
                {
                    // The comparisons ignore case, so an old value of 'CMS' or 'cms' gives the
                    // same Product.
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteConfigFile, "ProductEdition"), "eShop", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(ConfigHelper.ReadSiteConfigElement(SiteConfigFile, "ProductEdition"), "PririFen", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "PririFen";
                    }
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteConfigFile, "ProductEdition"), "CMS", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(ConfigHelper.ReadSiteConfigElement(SiteConfigFile, "ProductEdition"), "SiteFactory", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "SiteFactory";
                    }
                }

                // This file is read after Site.config, so a matching value here replaces the
                // Product chosen above.
                string SiteInfoFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\SiteInfo.config");
                FileInfo fiSiteInfoFile = new FileInfo(SiteInfoFile);
                if (fiSiteInfoFile.Exists)
                {
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteInfoFile, "ProductEdition"), "eShop", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "PririFen";
                    }
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteInfoFile, "ProductEdition"), "CMS", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "SiteFactory";
                    }
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteInfoFile, "ProductEdition"), "PririFen", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "PririFen";
                    }
                    if (string.Compare(ConfigHelper.ReadSiteConfigElement(SiteInfoFile, "ProductEdition"), "SiteFactory", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        siteInfo.Product = "SiteFactory";

                        string ScoreConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\ScoreRankConfig.config");
                        FileInfo fiScoreConfigFile = new FileInfo(ScoreConfigFile);
                        // This is checked before the complaints page, so an install that has both
                        // files ends up as Government.
                        if (fiScoreConfigFile.Exists)
                        {
                            siteInfo.Edition = "Education";
                        }

                        string ComplaintsConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common\\ComplaintsAjax.aspx");
                        FileInfo fiComplaintsConfigFile = new FileInfo(ComplaintsConfigFile);
                        if (fiComplaintsConfigFile.Exists)
                        {
                            siteInfo.Edition = "Government";
                        }
                    }
                }

                // Writes the updated SiteInfo; the 2.5.1 to 2.5.2 upgrade branches on the Edition
                // values set here.
                ConfigHelper.CreateSiteConfig(siteInfo);
            }
            catch
            {
            }
        }
    }
}

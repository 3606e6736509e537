using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using System.IO;
using DradeZo.SiteFactory.Bll.Templates;
using System.Data.SqlTypes;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class Upgrade2510_2520 : UpgradeBase
    {
        public override string DestinationVersion
        {
            get
            {
                return "2.5.2.0";
            }
        }

        public override List<string> UpgradeableVersion
        {
            get
            {
                return new List<string>()
                {
                    "2.5.1.0"
                };
            }
        }

        /// <summary>
        /// The checks are separate ifs, so a site can match several of them; InsertModelInfo uses
        /// one step marker, so once a call succeeds, later calls in any branch only report a skip.
        /// </summary>
        protected override void OnUpgrading(EventArgs e)
        {
            base.OnUpgrading(e);

            SiteInfo siteInfo = SiteConfig.SiteInfo;

            // Education and Government are Edition strings that the 2.0 to 2.5.0 upgrade can
            // write.
            if (siteInfo.Edition == "Education")
            {
                UpgradeTemporarySchedule();
                InsertModelInfo(this.SqlServerVersion);
            }

            if (siteInfo.Edition == "Government")
            {
                // For Government, the old files are removed and the tables renamed before the
                // shared script and the 2.5.2 script run.
                DeleteComplaintsFolder();
                UpdateComplaintsTableName();
                InsertModelInfo(this.SqlServerVersion);
                ExecuteUpdateTo2520Script(this.SqlServerVersion);
            }

            if (siteInfo.ProductEditionOption == ProductEditionOptions.Dealer)
            {
                 InsertModelInfo(this.SqlServerVersion);
            }

            if (siteInfo.ProductOption == ProductOptions.Mall)
            {
                UpdatePaymentSchemaObjects();
            }
            if (siteInfo.ProductEditionOption == ProductEditionOptions.Store ||
                siteInfo.ProductEditionOption == ProductEditionOptions.Shop ||
                siteInfo.ProductEditionOption == ProductEditionOptions.Mall)
            {
                 InsertModelInfo(this.SqlServerVersion);
            }
           
        }

        /// <summary>
        /// Runs App_Data\2.5.1_2.5.2_UpdatePayment.sql, which has no SQL Server version prefix,
        /// only for the Mall product option.
        /// </summary>
        private void UpdatePaymentSchemaObjects()
        {
            string sqlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data\\2.5.1_2.5.2_UpdatePayment.sql");
            if (!CheckUpgradeStepIsRun("UpdatePaymentSchemaObjects_2.5.1_2.5.2"))
            {
                bool isSucceed = DBHelper.ExecuteScripts(sqlFilePath);
                if (isSucceed)
                {
                    ResponseMessage("<font color='green'>更新Payment架构成功。</font>");
                    UpgradeStepRuned("UpdatePaymentSchemaObjects_2.5.1_2.5.2");
                }
                else
                {
                    ResponseMessage("<font color='red'>更新Payment架构失败，数据已回滚。</font>");
                }
            }
            else
            {
                ResponseMessage("<font color='green'>更新Payment架构已升级，跳过。</font>");
            }
        }

        /// <summary>
        /// Maps the server version to a file prefix: None and Sql2000 give '2000', Sql2005 gives
        /// '2005', and any other value keeps the '2000' default. For Sql2005 the file run is
        /// App_Data\2005.2.5.1_2.5.2.sql.
        /// </summary>
        private void ExecuteUpdateTo2520Script(SqlServerVersion sqlVersion)
        {
            string version = "2000";
            switch (sqlVersion)
            {
                case SqlServerVersion.None:
                    version = "2000";
                    break;
                case SqlServerVersion.Sql2000:
                    version = "2000";
                    break;
                case SqlServerVersion.Sql2005:
                    version = "2005";
                    break;
            }

            string sqlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data\\" + version + ".2.5.1_2.5.2.sql");
            if (!CheckUpgradeStepIsRun("ExecuteUpdateTo2520Script_2.5.1_2.5.2"))
            {
                bool isSucceed = DBHelper.ExecuteScripts(sqlFilePath);
                if (isSucceed)
                {
                    ResponseMessage("<font color='green'>执行成功</font>");
                    UpgradeStepRuned("ExecuteUpdateTo2520Script_2.5.1_2.5.2");
                }
                else
                {
                    ResponseMessage("<font color='red'>执行失败,数据已回滚.</font>");
                }
            }
            else
            {
                ResponseMessage("<font color='green'>已升级，跳过.</font>");
            }
        }

        /// <summary>
        /// Renames three complaints tables to the PE_GV_ prefix. Each rename sits behind an
        /// existence check on a user table (xtype 'u'), so a missing table is skipped, and a
        /// repeated run finds nothing left under the old names.
        /// </summary>
        private void UpdateComplaintsTableName()
        {
            if (!CheckUpgradeStepIsRun("UpdateComplaintsTableName"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    command.CommandText = 
                        @"IF EXISTS(SELECT * FROM sysobjects WHERE xtype='u' AND id = object_id(N'PE_Complaints'))
                                            EXEC sp_rename 'PE_Complaints', 'PE_GV_Complaints'
                                            IF EXISTS(select * FROM sysobjects WHERE xtype='u' AND id = object_id(N'PE_ComplaintsClass'))
                                            EXEC sp_rename 'PE_ComplaintsClass', 'PE_GV_ComplaintsClass'
                                            IF EXISTS(select * FROM sysobjects WHERE xtype='u' AND id = object_id(N'PE_ComplaintsResults'))
                                            EXEC sp_rename 'PE_ComplaintsResults', 'PE_GV_ComplaintsResults'";
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>更改政府投诉举报表成功。</font>");

                UpgradeStepRuned("UpdateComplaintsTableName");
            }
            else
            {
                ResponseMessage("<font color='green'>更改政府投诉举报表已升级，跳过。</font>");
            }
        }

        /// <summary>
        /// Deletes the complaints module DLL from Bin and the Admin\Complaints folder; the marker
        /// is recorded once both delete calls return without throwing.
        /// </summary>
        private void DeleteComplaintsFolder()
        {
            if (!CheckUpgradeStepIsRun("DeleteComplaintsFolder"))
            {
                string dllFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin\\DradeZo.SiteFactory.Bll.Complaints.dll");
                if (File.Exists(dllFile))
                {
                    File.Delete(dllFile);
                }

                string mutilFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Admin\\Complaints");
                FileSystemObject.Delete(mutilFile, FsoMethod.MutiFile);

                ResponseMessage("<font color='green'>更改政府投诉目录成功。</font>");

                UpgradeStepRuned("DeleteComplaintsFolder");
            }
            else
            {
                ResponseMessage("<font color='green'>更改政府投诉目录已升级，跳过。</font>");
            }
        }

        /// <summary>
        /// Builds the file name the same way as ExecuteUpdateTo2520Script but with an _Update
        /// suffix, for example App_Data\2000.2.5.1_2.5.2_Update.sql for Sql2000.
        /// </summary>
        private void InsertModelInfo(SqlServerVersion sqlVersion)
        {
            string version = "2000";
            switch (sqlVersion)
            {
                case SqlServerVersion.None:
                    version = "2000";
                    break;
                case SqlServerVersion.Sql2000:
                    version = "2000";
                    break;
                case SqlServerVersion.Sql2005:
                    version = "2005";
                    break;
            }

            string sqlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data\\" + version + ".2.5.1_2.5.2_Update.sql");
            // The marker name does not depend on which edition branch made the call, so calls from
            // several branches run the script at most once after it has succeeded.
            if (!CheckUpgradeStepIsRun("InsertModelInfo_2.5.1_2.5.2_Update"))
            {
                bool isSucceed = DBHelper.ExecuteScripts(sqlFilePath);
                if (isSucceed)
                {
                    ResponseMessage("<font color='green'>2.5.2升级数据脚本执行成功</font>");
                    UpgradeStepRuned("InsertModelInfo_2.5.1_2.5.2_Update");
                }
                else
                {
                    ResponseMessage("<font color='red'>2.5.2升级数据脚本执行失败,数据已回滚.</font>");
                }
            }
            else
            {
                ResponseMessage("<font color='green'>2.5.2升级数据脚本已执行，跳过.</font>");
            }
        }

        /// <summary>
        /// Runs the embedded PE_SS_TemporarySchedule script; unlike the file-script steps, a SQL
        /// error here is thrown rather than reported.
        /// </summary>
        private void UpgradeTemporarySchedule()
        {
            if (!CheckUpgradeStepIsRun("UpgradeTemporarySchedule"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    command.CommandText = Resources.PE_SS_TemporarySchedule;
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>临时排课表初始化成功</font>");

                UpgradeStepRuned("UpgradeTemporarySchedule");
            }
            else
            {
                ResponseMessage("<font color='green'>临时排课表初始化已升级，跳过.</font>");
            }
        }
    }
}

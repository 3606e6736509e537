using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Templates;
using System.Data.SqlTypes;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class Upgrade2500_2510 : UpgradeBase
    {
        public override string DestinationVersion
        {
            get
            {
                return "2.5.1.0";
            }
        }


        public override List<string> UpgradeableVersion
        {
            get
            {
                return new List<string>()
                {
                    "2.5.0.0"
                };
            }
        }


        /// <summary>
        /// Neither step catches exceptions, so a failure in UpgradeClient stops OnUpgrading before
        /// UpgradeMergeClient runs.
        /// </summary>
        protected override void OnUpgrading(EventArgs e)
        {
            base.OnUpgrading(e);

            UpgradeClient();
            UpgradeMergeClient();
        }


        private void UpgradeMergeClient()
        {
            if (!CheckUpgradeStepIsRun("UpgradeMergeClient"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    // The script text comes from the embedded resource PR_Crm_Client_Merge and is
                    // sent as one plain-text batch.
                    command.CommandText = Resources.PR_Crm_Client_Merge;
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>创建合并客户存储过程成功。</font>");

                UpgradeStepRuned("UpgradeMergeClient");
            }
            else
            {
                ResponseMessage("<font color='green'>创建合并客户存储过程已升级，跳过。</font>");
            }
        }


        /// <summary>
        /// Adds the nullable LastContactedTime column to PE_Client, runs the PR_Crm_Client_Add
        /// resource script, then fills the new column. The three statements go as separate batches,
        /// so the UPDATE is compiled only after the column exists.
        /// </summary>
        private void UpgradeClient()
        {
            if (!CheckUpgradeStepIsRun("UpgradeClient"))
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                using (conn)
                {
                    SqlCommand command = new SqlCommand();
                    conn.Open();
                    command.Connection = conn;
                    command.CommandText =
                        "ALTER TABLE PE_Client ADD [LastContactedTime] [datetime] NULL";
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                SqlConnection conn2 = new SqlConnection(ConnectionString);
                using (conn2)
                {
                    SqlCommand command = new SqlCommand();
                    conn2.Open();
                    command.Connection = conn2;
                    command.CommandText = Resources.PR_Crm_Client_Add;
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                SqlConnection conn3 = new SqlConnection(ConnectionString);
                using (conn3)
                {
                    SqlCommand command = new SqlCommand();
                    conn3.Open();
                    command.Connection = conn3;
                    // Existing clients get their CreateTime as the last contacted time; rows that
                    // already hold a value are left unchanged.
                    command.CommandText = 
                        "UPDATE PE_Client SET LastContactedTime=CreateTime WHERE LastContactedTime IS Null OR LastContactedTime=''";
                    command.CommandType = CommandType.Text;
                    command.CommandTimeout = 3000;
                    command.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>升级客户最近联系时间成功。</font>");

                // The marker is written only after all three batches have completed.
                UpgradeStepRuned("UpgradeClient");
            }
            else
            {
                ResponseMessage("<font color='green'>升级客户最近联系时间已升级，跳过。</font>");
            }
        }
    }
}

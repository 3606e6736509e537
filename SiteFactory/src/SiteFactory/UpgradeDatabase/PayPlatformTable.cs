/*
 * Carries online payment settings into PE_PayPlatForm in one of two ways, chosen by comparing
 * OldDataBaseVersion with one fixed version string. When it matches, each old PE_PayPlatform row
 * updates the target row that has the same platform id. Otherwise the first row of pe_config
 * drives a reset: the platform list is reseeded, and the configured provider is filled in and made
 * the default. NewTableName is empty because every table name is written directly into the SQL.
 * The count, select and insert code all test the same string, so they take the same branch.
 */
using System;
using System.Text;
using System.Data.Common;
namespace SiteFactory.UpgradeDatabase
{
    public class PayPlatformTable : AbstractTable
    {
        public override string NewTableName
        {
            get
            {
                return "";
            }
        }

        protected override string CountCommandText
        {
            get 
            {
                // This is an exact string equality test. Any other version text, including null,
                // takes the pe_config path.
                if (OldDataBaseVersion == "DradeZo® SiteWeaver™ 6.5")
                {
                    return "select count(*) from PE_PayPlatform";
                }
                return "select count(*) from pe_config";
            }
        }

        protected override string SelectCommandText
        {
            get 
            {
                if (OldDataBaseVersion == "DradeZo® SiteWeaver™ 6.5")
                {
                    return "select * from PE_PayPlatform";
                }
                // Only the provider id, shop id, key and rate are read, which are the four values
                // the fallback branch in InsertRecord uses.
                return "select top 1 PayOnlineProvider,PayOnlineShopID,PayOnlineKey,PayOnlineRate from pe_config";
            }
        }
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级在线支付平台....\r\n");

            return base.Upgrade();
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            StringBuilder sbSql = new StringBuilder(64);

            if (OldDataBaseVersion == "DradeZo® SiteWeaver™ 6.5")
            {
                sbSql.Append(" UPDATE PE_PayPlatForm SET AccountsID = " + rdrSource.GetInsertString("AccountsID") + ", ");
                // The N prefix is placed before GetInsertString's output, so that output is
                // expected to be a quoted literal, which N turns into a Unicode string.
                sbSql.Append(" MD5 = N" + rdrSource.GetInsertString("MD5Key") + ", ");
                sbSql.Append(" Rate=" + rdrSource.GetDouble("Rate") + ",");
                sbSql.Append(" IsDisabled=" + rdrSource.GetInsertBoolean("IsDisabled") + ", ");
                sbSql.Append(" OrderID=" + rdrSource.GetInt32("OrderID") + ", ");
                sbSql.Append(" IsDefault=" + rdrSource.GetInsertBoolean("IsDefault") + " ");
                // The old PlatformID is matched against the target's PayPlatformID. A source row
                // with no matching target updates nothing.
                sbSql.Append(" Where PayPlatformID=" + rdrSource.GetInt32("PlatformID"));
            }
            else
            {
                // The delete, the inserts and the final update are sent as one command text. This
                // branch therefore empties and reseeds the table each time it runs.
                sbSql.Append("delete from PE_PayPlatForm ");
                // There are thirteen seeded rows, with ids 1–3, 5–9, 11–13, 15 and 16. Every row
                // starts as not default. Eleven start disabled, while 15 and 16 start enabled, and
                // OrderID sets the display order independently of the id.
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (1,'网银在线',1,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (2,'中国在线支付网',2,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (3,'上海环迅',3,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (5,'西部支付',4,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (6,'易付通',5,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (7,'云网支付',6,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (8,'支付宝',7,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (12,'支付宝即时到帐',8,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (9,'快钱支付',10,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (11,'快钱神州行',11,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (13,'财付通',12,1,0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (15, '财付通中介支付', 13, 0, 0) ");
                sbSql.Append("INSERT INTO PE_PayPlatForm (PayPlatformID,PayPlatformName,OrderID,IsDisabled,IsDefault) VALUES (16, '支付宝中介担保交易', 9, 0, 0) ");

                // The provider number picks which seeded row the update touches. For example,
                // PayOnlineProvider 8 updates PayPlatformID 8, while 4 matches no seeded row, so
                // no platform is made the default.
                int iPayOnlineProvider = rdrSource.GetInt32("PayOnlineProvider"); ;
                string strPayOnlineKey = rdrSource.GetString("PayOnlineKey"); ;
                sbSql.Append(" UPDATE PE_PayPlatForm SET AccountsID = " + rdrSource.GetInsertString("PayOnlineShopID") + ", ");
                // The key is quoted by hand here: null becomes empty and each single quote is
                // doubled, so ab'c is written as N'ab''c'.
                sbSql.Append(" MD5 = N'" + (strPayOnlineKey ?? "").Replace("'", "''") + "', ");
                // The chosen platform is enabled and made the default, and the rate is read as a
                // float from the old config.
                sbSql.Append(" Rate=" + rdrSource.GetFloat("PayOnlineRate") + ",IsDisabled=0,IsDefault=1 Where PayPlatformID=" + iPayOnlineProvider);

            }
            cmdTarget.CommandText = sbSql.ToString();
            cmdTarget.ExecuteNonQuery();
        }
    }
}

/*
 * Migrates download server rows from the old PE_DownServer table into the new table of the same
 * name, keyed by ServerID. It only declares table names, the key and the six typed columns to
 * carry over; SimpleTable performs the copy.
 */
using System;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class DownServerTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级下载服务器....\r\n");
            return base.Upgrade();
        }

        public override string NewTableName
        {
            get { return "PE_DownServer"; }
        }

        protected override string OldTableName
        {
            get { return "PE_DownServer"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ServerID"; }
        }

        /// <summary>
        /// Each Relation pairs a column name with the type used to read and write it.
        /// </summary>
        protected override void InitRelation()
        {
            Relation.Add(new Relation("ServerID", FieldType.Int32));
            Relation.Add(new Relation("ServerName", FieldType.String));
            Relation.Add(new Relation("ServerUrl", FieldType.String));
            Relation.Add(new Relation("ServerLogo", FieldType.String));
            Relation.Add(new Relation("OrderID", FieldType.Int32));
            Relation.Add(new Relation("ShowType", FieldType.Int32));
        }
    }
}

/*
 * Copies friend-list rows from the old PE_Friend table to the new table of the same name through
 * SimpleTable, logging a timestamped start line first.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace SiteFactory.UpgradeDatabase
{
    public class FriendTable : SimpleTable
    {
        public override bool Upgrade()
        {
            this.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级好友....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get
            {
                return "PE_Friend";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "ID";
            }
        }
        public override string NewTableName
        {
            get
            {
                return "PE_Friend";
            }
        }
        protected override void InitRelation()
        {
            // The old key ID is not listed, only the two names, the time added and GroupID, which
            // is read as a Byte.
            Relation.Add(new Relation("UserName", FieldType.String));
            Relation.Add(new Relation("FriendName", FieldType.String));
            Relation.Add(new Relation("AddTime", FieldType.DateTime));
            Relation.Add(new Relation("GroupID", FieldType.Byte));
        }
    }
}

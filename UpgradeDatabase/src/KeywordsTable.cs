/*
 * Moves keywords from the old PE_NewKeys table, keyed by ID, into PE_Keywords after logging a
 * timestamped progress line; the column list is built in InitRelation.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    public class KeywordsTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***" + "升级关键字....\r\n");
            return base.Upgrade();
        }
        public override string NewTableName
        {
            get { return "PE_Keywords"; }
        }

        protected override string OldTableName
        {
            get { return "PE_NewKeys"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ID"; }
        }

        protected override void InitRelation()
        {
            // KeywordText is the only entry that also names KeyText, and KeywordType and Priority
            // are given the constant 0 instead of a FieldType.
            Relation.Add(new Relation("KeywordText", "KeyText", FieldType.String));
            Relation.Add(new Relation("KeywordType", 0));
            Relation.Add(new Relation("Priority", 0));
            Relation.Add(new Relation("Hits", FieldType.Int32));
            Relation.Add(new Relation("LastUseTime", FieldType.DateTime));
        }
    }
}

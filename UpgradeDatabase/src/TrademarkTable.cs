/*
 * Copies brand records from the old PE_Trademark table, keyed by TrademarkID, into the new table
 * of the same name after logging a timestamped progress line; the columns come from InitRelation.
 */
using System;

namespace UpgradeDatabase
{
    public class TrademarkTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***" + "升级品牌信息....\r\n");
            return base.Upgrade();
        }
        protected override string OldTableName
        {
            get { return "PE_Trademark"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "TrademarkID"; }
        }

        public override string NewTableName
        {
            get { return "PE_Trademark"; }
        }

        protected override void InitRelation()
        {
            // Nine columns are listed: TrademarkType is typed as a Byte; Passed, onTop and IsElite
            // as Booleans; ProducerID and Hits as Int32; and the name, photo and intro as Strings.
            Relation.Add(new Relation("TrademarkType", FieldType.Byte));
            Relation.Add(new Relation("ProducerID", FieldType.Int32));
            Relation.Add(new Relation("TrademarkName", FieldType.String));
            Relation.Add(new Relation("TrademarkPhoto", FieldType.String));
            Relation.Add(new Relation("TrademarkIntro", FieldType.String));
            Relation.Add(new Relation("Passed", FieldType.Boolean));
            Relation.Add(new Relation("onTop", FieldType.Boolean));
            Relation.Add(new Relation("IsElite", FieldType.Boolean));
            Relation.Add(new Relation("Hits", FieldType.Int32));
        }

    }
}

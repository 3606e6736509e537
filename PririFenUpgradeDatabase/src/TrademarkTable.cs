/*
 * Copies brand records from the source PE_Trademark into the target table of the same name through
 * SimpleTable, keyed by TrademarkID. Every column keeps its name, and InitRelation only states
 * each column's field type. TrademarkType is a byte, and Passed, onTop and IsElite are booleans.
 */
using System;
using System.Data.Common;
using DradeZo.Framework.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class TrademarkTable : SimpleTable
    {
        #region 重写方法

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级品牌信息....\r\n");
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

        /// <summary>
        /// 要转到的新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_Trademark"; }
        }

        protected override void InitRelation()
        {
            // TrademarkID itself is not listed; only these nine columns are mapped.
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

        #endregion
    }
}

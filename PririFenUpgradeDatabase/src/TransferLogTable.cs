/*
 * Moves order transfer records from the source PE_TransferItem table, keyed by ItemID, into the
 * target PE_TransferLog through SimpleTable. Two columns are renamed on the way: OrderFormID
 * becomes OrderID and DateAndTime becomes TransferTime. The other six keep their names.
 */
using System;
using System.Data.Common;
using DradeZo.Common;


namespace PririFen.UpgradeDatabase
{
    public class TransferLogTable : SimpleTable
    {
        #region 重写方法

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级订单过户记录....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_TransferItem"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ItemID"; }
        }

        /// <summary>
        /// 要转到的新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_TransferLog"; }
        }

        protected override void InitRelation()
        {
            Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            Relation.Add(new Relation("TransferTime", "DateAndTime", FieldType.DateTime));
            Relation.Add(new Relation("OwnerUserName", FieldType.String));
            Relation.Add(new Relation("PayerUserName", FieldType.String));
            Relation.Add(new Relation("TargetUserName", FieldType.String));
            // Poundage is read as a decimal, while the three user names, Inputer and Remark are
            // read as strings.
            Relation.Add(new Relation("Poundage", FieldType.Decimal));
            Relation.Add(new Relation("Inputer", FieldType.String));
            Relation.Add(new Relation("Remark", FieldType.String));
        }

        #endregion
    }
}

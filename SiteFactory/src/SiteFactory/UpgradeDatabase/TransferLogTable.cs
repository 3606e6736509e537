/*
 * Describes how order transfer records move from the PE_TransferItem table to PE_TransferLog, as a
 * SimpleTable subclass that supplies only the table names, the old key column and the column
 * mapping. Upgrade writes a timestamped progress line to the shared log before handing the copy
 * itself to the base class.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 订单过户记录表(PE_TransferItem=>PE_TransferLog)
    /// </summary>
    public class TransferLogTable : SimpleTable
    {
        public override bool Upgrade()
        {
            // The line ends in CRLF so the next log entry starts on its own line.
            base.LogMessage.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级订单过户记录....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_TransferItem"; }
        }

        /// <summary>
        /// ItemID is named as the old key but has no entry in the relation list, so this mapping
        /// does not carry it to the new table.
        /// </summary>
        protected override string OldPrimaryKey
        {
            get { return "ItemID"; }
        }

        /// <summary>
        /// 新的数据表名
        /// </summary>
        public override string NewTableName
        {
            get
            {
                return "PE_TransferLog";
            }
        }



        /// <summary>
        /// 初始化字段
        /// </summary>
        protected override void InitRelation()
        {
            /*                     
              '过户记录
            |'0ItemID
            |'1OrderID  ==> OrderFormID {Int32}
            |'2TransferTime  ==> DateAndTime {DateTime}
            |'3OwnerUserName
            |'4PayerUserName
            |'5TargetUserName
            |'6Poundage {Decimal}
            |'7Inputer
            |'8Remark
             */
            this.Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            // Two columns are renamed on the way, OrderID to OrderFormID and TransferTime to
            // DateAndTime, as the block comment above lists; the other entries give a single
            // column name.
            this.Relation.Add(new Relation("TransferTime", "DateAndTime", FieldType.DateTime));
            this.Relation.Add(new Relation("OwnerUserName", FieldType.String));
            this.Relation.Add(new Relation("PayerUserName", FieldType.String));
            this.Relation.Add(new Relation("TargetUserName", FieldType.String));
            // Poundage is the only numeric column besides OrderID; the remaining columns are text.
            this.Relation.Add(new Relation("Poundage", FieldType.Decimal));
            this.Relation.Add(new Relation("Inputer", FieldType.String));
            this.Relation.Add(new Relation("Remark", FieldType.String));
        }

    }
}

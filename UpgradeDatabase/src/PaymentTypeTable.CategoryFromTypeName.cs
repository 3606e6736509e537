/*
 * Copies PE_PaymentType into a table of the same name through the SimpleTable relation list, keyed
 * on TypeID. Seven columns are declared by name and type, and Category is derived from TypeName by
 * a converter. Upgrade logs a start line before the base runs the copy.
 */
using System;
using System.Text;

namespace UpgradeDatabase
{
    /// <summary>
    /// 支付方式迁移
    /// 迁移表名：PE_PaymentType
    /// </summary>
    public class PaymentTypeTable : SimpleTable
    {
        //源表表名
        protected override string OldTableName
        {
            get { return "PE_PaymentType"; }
        }

        //源表主键
        protected override string OldPrimaryKey
        {
            get { return "TypeID"; }
        }

        /// <summary>
        /// 迁移表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_PaymentType"; }
        }

        //升级结果
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级付款方式....\r\n");
            return base.Upgrade();
        }


        //设置数据转换关系
        protected override void InitRelation()
        {
            // The entries follow the new table's column order, so Category, which has no source
            // column, is last.
            this.Relation.Add(new Relation("TypeID", FieldType.Int32));
            this.Relation.Add(new Relation("TypeName", FieldType.String));
            this.Relation.Add(new Relation("Intro", FieldType.String));
            this.Relation.Add(new Relation("Discount", FieldType.Double));
            this.Relation.Add(new Relation("OrderID", FieldType.Int32));
            this.Relation.Add(new Relation("IsDefault", FieldType.Boolean));
            this.Relation.Add(new Relation("IsDisabled", FieldType.Boolean));
            // Category is computed for each row from TypeName instead of being read from the
            // source.
            this.Relation.Add(new Relation("Category", FieldType.Int32,new ConvertField(GetCategory)));
        }
        /// <summary>
        /// Matches TypeName exactly: "在线支付" gives "1", "余额支付" gives "2", and any other name, even
        /// one differing only by spaces, gives "0".
        /// </summary>
        protected string GetCategory(NullableDataReader rdrSource) {
            string _typename = "0";
            // If the reader yields null, no case matches and "0" is kept.
            switch (rdrSource.GetString("TypeName"))
            {
                case "在线支付":
                    _typename = "1";
                    break;
                case "余额支付":
                    _typename = "2";
                    break;
            }
            return _typename;
        }
    }
}

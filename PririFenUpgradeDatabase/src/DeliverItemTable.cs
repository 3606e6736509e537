/*
 * Maps source PE_DeliverItem rows onto the target PE_DeliverItem through SimpleTable, keyed by
 * DeliverID. InitRelation lists the target columns. Where a second name is given, it is the source
 * column read for the first, so OrderFormID fills OrderID and ExpressCompany fills both
 * ExpressCompany and Memo.
 */
using System;
using System.Data.Common;
using DradeZo.Framework.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class DeliverItemTable : SimpleTable
    {
        #region 重写方法

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级发退货信息....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_DeliverItem"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "DeliverID"; }
        }

        /// <summary>
        /// 要转到的新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_DeliverItem"; }
        }

        protected override void InitRelation()
        {
            Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            Relation.Add(new Relation("DeliverDate", FieldType.DateTime));

            Relation.Add(new Relation("DeliverDirection", FieldType.Int32));
            Relation.Add(new Relation("HandlerName", FieldType.String));
            // The source ExpressCompany is read twice: once into its own column here and once into
            // Memo below.
            Relation.Add(new Relation("ExpressCompany", FieldType.String));
            Relation.Add(new Relation("ExpressNumber", FieldType.String));
            Relation.Add(new Relation("Inputer", FieldType.String));
            Relation.Add(new Relation("Remark", FieldType.String));
            // Memo carries the express company to DeliverItemOneTable, which sets CourierId from it
            // and empties it.
            Relation.Add(new Relation("Memo", "ExpressCompany", FieldType.String));
        }

        #endregion
    }
}

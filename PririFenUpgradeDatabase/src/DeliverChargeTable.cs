/*
 * Migrates delivery charge rows by giving the SimpleTable base the source and target table (both
 * PE_DeliverCharge), the source key column ID, and the list of columns with their conversion
 * types. Upgrade writes a timestamped log line and then hands the copy to the base class.
 */
using System;
using System.Data.Common;
namespace PririFen.UpgradeDatabase
{
	/// <summary>
	/// 运送费用表
	/// </summary>
	public class DeliverChargeTable : SimpleTable
	{
		public override bool Upgrade()
		{
			base.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级运送费用信息....\r\n");
			return base.Upgrade();
		}
		/// <summary>
		/// 得到旧的表名
		/// </summary>
		protected override string OldTableName
		{
			get
			{
				return "PE_DeliverCharge";
			}
		}
		/// <summary>
		/// 得到旧的表的主键名
		/// </summary>
		protected override string OldPrimaryKey
		{
			get
			{
				return "ID";
			}
		}
		/// <summary>
		/// 得到需要升级的新表名
		/// </summary>
		public override string NewTableName
		{
			get
			{
				return "PE_DeliverCharge";
			}
		}
		/// <summary>
		/// 建立升级表的字段对应关系
		/// </summary>
		protected override void InitRelation()
		{
			// Each Relation pairs a column name with the FieldType used to convert it: arrArea is
			// UnHtmlDecodeString, the charge columns are Decimal and the weight columns are
			// Double.
			this.Relation.Add(new Relation("DeliverTypeID", FieldType.Int32));
			this.Relation.Add(new Relation("AreaType", FieldType.Int32));
			this.Relation.Add(new Relation("arrArea", FieldType.UnHtmlDecodeString));
			this.Relation.Add(new Relation("Charge_Min", FieldType.Decimal));
			this.Relation.Add(new Relation("Weight_Min", FieldType.Double));
			this.Relation.Add(new Relation("ChargePerUnit", FieldType.Decimal));
			this.Relation.Add(new Relation("WeightPerUnit", FieldType.Double));
			this.Relation.Add(new Relation("Charge_Max", FieldType.Decimal));
		}
	}
}

/*
 * Prepares the invoice item table for a database upgrade. The base SimpleTable's Upgrade does the
 * work, using the table names, the key and the field list this class supplies.
 */
namespace SiteFactory.UpgradeDatabase
{
	public class InvoiceItemTable : SimpleTable 
	{
		public override bool Upgrade()
		{
			// The timestamped line is appended before the base upgrade runs, so the log marks the
			// start of this table's step.
			LogMessage.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级发票记录....\r\n");
			return base.Upgrade();
		}

		/// <summary>
		/// The old and new names are the same, so the rows stay in a table called PE_InvoiceItem.
		/// </summary>
		protected override string OldTableName
		{
			get
			{
				return "PE_InvoiceItem";
			}
		}

		protected override string OldPrimaryKey
		{
			get
			{
				return "InvoiceID";
			}
		}

		public override string NewTableName
		{
			get
			{
				return "PE_InvoiceItem";
			}
		}

		protected override void InitRelation()
		{
			this.Relation.Add(new Relation("ClientID", FieldType.Int32));
			this.Relation.Add(new Relation("UserName", FieldType.String));
			// Pairs OrderID with OrderFormID, so this field's name differs between the two sides.
			this.Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
			this.Relation.Add(new Relation("InvoiceType", FieldType.Int32));
			this.Relation.Add(new Relation("InvoiceNum", FieldType.String));
			this.Relation.Add(new Relation("InvoiceTitle", FieldType.String));
			this.Relation.Add(new Relation("InvoiceContent", FieldType.UnHtmlDecodeString));
			this.Relation.Add(new Relation("InvoiceDate", FieldType.DateTime));
			this.Relation.Add(new Relation("TotalMoney", FieldType.Decimal));
			this.Relation.Add(new Relation("Drawer", FieldType.String));
			this.Relation.Add(new Relation("Inputer", FieldType.String));
			this.Relation.Add(new Relation("InputTime", FieldType.DateTime));
			this.Relation.Add(new Relation("Memo", ""));
		}

	}
}

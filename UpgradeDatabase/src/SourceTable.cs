/*
 * Configures the upgrade of the old PE_CopyFrom table, keyed by ID, into the new PE_Source table
 * by supplying table names and column mappings to the SimpleTable base. Most columns are copied
 * under the same name, and two are renamed. Type is initialized to an empty string, and Im is
 * computed from the old QQ column.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;

namespace SiteFactory.UpgradeDatabase
{
	/// <summary>
	/// 升级来源信息 
	/// </summary>
	public class SourceTable : SimpleTable
	{
		public override bool Upgrade()
		{
			// The timestamped header is appended before the base upgrade runs, so it comes ahead
			// of any log text the base class adds.
			this.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级来源信息....\r\n");
			return base.Upgrade();
		}

		public override string NewTableName
		{
			get { return "PE_Source"; }
		}

		protected override string OldTableName
		{
			get { return "PE_CopyFrom"; }
		}

		protected override string OldPrimaryKey
		{
			get { return "ID"; }
		}

		protected override void InitRelation()
		{
			this.Relation.Add(new Relation("Type", ""));
			this.Relation.Add(new Relation("Name", "SourceName", FieldType.String));
			this.Relation.Add(new Relation("Passed", FieldType.Boolean));
			this.Relation.Add(new Relation("onTop", FieldType.Boolean));
			this.Relation.Add(new Relation("IsElite", FieldType.Boolean));
			this.Relation.Add(new Relation("Hits", FieldType.Int32));
			this.Relation.Add(new Relation("LastUseTime", FieldType.DateTime));
			this.Relation.Add(new Relation("Photo", FieldType.String));
			this.Relation.Add(new Relation("Intro", FieldType.String));
			this.Relation.Add(new Relation("Address", FieldType.String));
			this.Relation.Add(new Relation("Tel", FieldType.String));
			this.Relation.Add(new Relation("Fax", FieldType.String));
			this.Relation.Add(new Relation("Mail", FieldType.String));
			this.Relation.Add(new Relation("Email", FieldType.String));
			this.Relation.Add(new Relation("ZipCode", FieldType.String));
			this.Relation.Add(new Relation("HomePage", FieldType.String));
			this.Relation.Add(new Relation("Im", FieldType.String, new ConvertField(ConvertQQField)));
			this.Relation.Add(new Relation("Contacter", "ContacterName", FieldType.String));
		}

		/// <summary>
		/// Reads QQ as an Int32 and returns its decimal text, so 12345 becomes "12345".
		/// </summary>
		protected string ConvertQQField(NullableDataReader rdrSource)
		{
			return rdrSource.GetInt32("QQ").ToString();
		}
	}
}

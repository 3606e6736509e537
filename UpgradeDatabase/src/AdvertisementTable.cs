/*
 * Old advertisement rows are moved into a table of the same name by declaring column mappings that
 * the shared SimpleTable upgrade routine applies. Upgrade logs a timestamped line and then hands
 * off to the base routine. InitRelation lists each copied column with its type. Only Priority goes
 * through a converter method instead of being copied directly.
 */
using System;
using System.Data;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 广告
    /// </summary>
    public class AdvertisementTable:SimpleTable
    {
        public override bool Upgrade()
        {
            // The log line is appended before the base conversion runs, stamped in yyyy-MM-dd
            // HH:mm:ss format.
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级广告信息....\r\n");
            // Whatever the base routine returns is passed back unchanged.
            return base.Upgrade();
        }

		protected override string OldTableName
		{
			get{return "PE_Advertisement";}
		}

		protected override string OldPrimaryKey
		{
			get{return "ADID";}
        }

		/// <summary>
		/// ADID is listed like any other column, so adverts keep their old IDs.
		/// </summary>
		protected override void InitRelation()
		{
            Relation.Add(new Relation("ADID", FieldType.Int32));
            Relation.Add(new Relation("UserID", FieldType.Int32));
            Relation.Add(new Relation("ADType", FieldType.Int32));
            Relation.Add(new Relation("ADName", FieldType.String));
            Relation.Add(new Relation("ImgUrl", FieldType.String));
            Relation.Add(new Relation("ImgWidth", FieldType.Int32));
            Relation.Add(new Relation("ImgHeight", FieldType.Int32));
            Relation.Add(new Relation("FlashWmode", FieldType.Int32));
            Relation.Add(new Relation("ADIntro", FieldType.String));
            Relation.Add(new Relation("LinkUrl", FieldType.String));
            Relation.Add(new Relation("LinkTarget", FieldType.Int32));
            Relation.Add(new Relation("LinkAlt", FieldType.String));
            // Priority is rebuilt by ConvertPriorityField instead of being copied as an Int32.
            Relation.Add(new Relation("Priority", FieldType.Int32,
                    new ConvertField(ConvertPriorityField)));
            Relation.Add(new Relation("Setting", FieldType.String));
            Relation.Add(new Relation("CountView", FieldType.Boolean));
            Relation.Add(new Relation("Views", FieldType.Int32));
            Relation.Add(new Relation("CountClick", FieldType.Boolean));
            Relation.Add(new Relation("Clicks", FieldType.Int32));
            Relation.Add(new Relation("Passed", FieldType.Boolean));
		}

        /// <summary>
        /// Priority is read as text. Empty, null or non-numeric values become 0 because TryParse
        /// outputs 0 on failure.
        /// </summary>
        public string ConvertPriorityField(NullableDataReader rdrSource)
        {
            string value = rdrSource.GetString("Priority");
            int priority=0;
            // The bool result of TryParse is ignored. Example: "12" gives 12, while "99999999999"
            // overflows Int32 and also gives 0.
            int.TryParse(value,out priority);
            return priority.ToString();
        }

		public override string NewTableName
		{
			// The target table name matches OldTableName, so rows keep the same table name after
			// the upgrade.
			get{return "PE_Advertisement";}
		}
    }
}

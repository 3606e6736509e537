/*
 * Copies area records from the source PE_City table into the target PE_Region table through
 * SimpleTable. AreaID serves as the source key, and six columns are mapped as strings. Upgrade
 * writes a timestamped log line and returns the base result.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class RegionTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级银行账户....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get
            {
                return "PE_City";
            }
        }

        /// <summary>
        /// AreaID is the source key, but it is not among the columns listed in InitRelation.
        /// </summary>
        protected override string OldPrimaryKey
        {
            get
            {
                return "AreaID";
            }
        }

        public override string NewTableName
        {
            get
            {
                return "PE_Region";
            }
        }

        /// <summary>
        /// All six columns are typed String, so PostCode and AreaCode are handled as text rather
        /// than numbers.
        /// </summary>
        protected override void InitRelation()
        {
            Relation.Add(new Relation("Country", FieldType.String));
            Relation.Add(new Relation("Province", FieldType.String));
            Relation.Add(new Relation("City", FieldType.String));
            Relation.Add(new Relation("Area", FieldType.String));
            Relation.Add(new Relation("PostCode", FieldType.String));
            Relation.Add(new Relation("AreaCode", FieldType.String));
        }
    }
}

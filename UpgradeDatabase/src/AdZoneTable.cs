/*
 * Copies the PE_AdZone table into a table of the same name by building the column relation list
 * that the SimpleTable base works from, after Upgrade logs a timestamped start line. Every column
 * is declared only by name and type except ShowType, which is read through a converter that
 * returns the source integer as text.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    public class AdZoneTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级广告版位....\r\n");
            // The start line is appended before the base copy runs.
            return base.Upgrade();
        }

        /// <summary>
        /// 新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_AdZone"; }
        }

        /// <summary>
        /// 旧表名
        /// </summary>
        protected override string OldTableName
        {
            get { return "PE_AdZone"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ZoneID"; }
        }

        /// <summary>
        /// 数据转换关系
        /// 注：该方法中所填的列，一定要按照新表的属性列进行填写，不能少写也不能多写
        /// 否则会出现属性列与值对应不上
        /// </summary>
        protected override void InitRelation()
        {
            this.Relation.Add(new Relation("ZoneID", FieldType.Int32));
            this.Relation.Add(new Relation("ZoneName", FieldType.String));
            this.Relation.Add(new Relation("ZoneJSName", FieldType.String));
            this.Relation.Add(new Relation("ZoneIntro", FieldType.String));
            this.Relation.Add(new Relation("ZoneType", FieldType.Int32));
            this.Relation.Add(new Relation("DefaultSetting", FieldType.Boolean));
            this.Relation.Add(new Relation("ZoneSetting", FieldType.String));
            this.Relation.Add(new Relation("ZoneWidth", FieldType.Int32));
            this.Relation.Add(new Relation("ZoneHeight", FieldType.Int32));
            this.Relation.Add(new Relation("Active", FieldType.Boolean));
            // ShowType is the only column routed through a ConvertField delegate, so its value
            // comes from ConvertShowType rather than a direct read.
            this.Relation.Add(new Relation("ShowType", FieldType.Int32,new ConvertField(ConvertShowType)));
            this.Relation.Add(new Relation("UpdateTime", FieldType.DateTime));
        }

        /// <summary>
        /// Reads ShowType as an Int32 and returns its decimal text, so a stored 2 becomes "2".
        /// </summary>
        protected string ConvertShowType(NullableDataReader rdrSource) 
        {
            return rdrSource.GetInt32("ShowType").ToString();
        }
    }
}

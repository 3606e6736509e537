/*
 * Copies the source PE_Producer table into a target table of the same name. InitRelation lists
 * every migrated column with its field type, and Upgrade writes a timestamped log line before
 * handing off to the SimpleTable base.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 厂商维护
    /// </summary>
    public class ProducerTable : SimpleTable
    {
        public override bool Upgrade()
        {
            // The log line is appended before base.Upgrade runs, so it comes before any output the
            // base adds.
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级厂商信息....\r\n");
            return base.Upgrade();
        }

        #region 继承类抽象方法实现

        protected override string OldTableName { get { return "PE_Producer"; } }

        protected override string OldPrimaryKey { get { return "ProducerID"; } }

        public override string NewTableName { get { return "PE_Producer"; } }

        /// <summary>
        /// Column names are the same on both sides. BirthDay uses the nullable date-time type and
        /// ProducerIntro the UnHtmlDecodeString type, so those two columns are read differently
        /// from the plain string columns.
        /// </summary>
        protected override void InitRelation()
        {
            Relation.Add(new Relation("ProducerID", FieldType.Int32));
            Relation.Add(new Relation("ProducerType", FieldType.Int16));
            Relation.Add(new Relation("ProducerName", FieldType.String));
            Relation.Add(new Relation("ProducerShortName", FieldType.String));
            Relation.Add(new Relation("ProducerPhoto", FieldType.String));
            Relation.Add(new Relation("BirthDay", FieldType.NullableDateTime));
            Relation.Add(new Relation("Address", FieldType.String));
            Relation.Add(new Relation("Postcode", FieldType.String));
            Relation.Add(new Relation("Phone", FieldType.String));
            Relation.Add(new Relation("Fax", FieldType.String));
            Relation.Add(new Relation("Email", FieldType.String));
            Relation.Add(new Relation("Homepage", FieldType.String));
            Relation.Add(new Relation("ProducerIntro", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("LastUseTime", FieldType.DateTime));
            Relation.Add(new Relation("Passed", FieldType.Boolean));
            Relation.Add(new Relation("onTop", FieldType.Boolean));
            Relation.Add(new Relation("IsElite", FieldType.Boolean));
            Relation.Add(new Relation("Hits", FieldType.Int32));
        }
        #endregion
    }
}

/*
 * Describes how the source PE_Sample table maps to PE_SampleChange. The SQL text overrides pass
 * the base commands through unchanged. InitRelation mixes constant columns with copied columns,
 * and the private Convert methods show small value conversions.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 样本模型表
    /// </summary>
    public class SampleTable : SimpleTable
    {
        protected override string OldTableName
        {
            get { return "PE_Sample"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "SampleID"; }
        }

        public override string NewTableName
        {
            get { return "PE_SampleChange"; }
        }
        protected override string SelectCommandText
        {
            get
            {
                return base.SelectCommandText;
            }
        }
        protected override string CountCommandText
        {
            get
            {
                return base.CountCommandText;
            }
        }
        protected override void InitRelation()
        {
            // These relations give a literal SQL value instead of a source column. String and date
            // values carry their own quotes, and NewDateTime is fixed at the moment InitRelation
            // runs.
            Relation.Add(new Relation("NewInt32", "123"));
            Relation.Add(new Relation("NewString", "'自定义'"));
            Relation.Add(new Relation("NewBoolean", "true"));
            Relation.Add(new Relation("NewDateTime", "'" + DateTime.Now.ToString() + "'"));

            Relation.Add(new Relation("SampleID", FieldType.Int32));
            Relation.Add(new Relation("SampleName", FieldType.String));
            Relation.Add(new Relation("IsDefault", FieldType.Boolean));
            Relation.Add(new Relation("UpdateTime", FieldType.DateTime));
            // The same four source columns are mapped a second time, to the My-prefixed target
            // columns.
            Relation.Add(new Relation("SampleID", "MySampleID", FieldType.Int32));
            Relation.Add(new Relation("SampleName", "MySampleName", FieldType.String));
            Relation.Add(new Relation("IsDefault", "MyIsDefault", FieldType.Boolean));
            Relation.Add(new Relation("UpdateTime", "MyUpdateTime", FieldType.DateTime));
        }
        private string ConvertInt32(int fieldValue)
        {
            // Adds 100 to the value, so 5 becomes "105".
            fieldValue += 100;
            return fieldValue.ToString();
        }
        private string ConvertString1(string fieldValue)
        {
            // Appends a fixed suffix to the string; a null value yields just the suffix.
            return fieldValue + "转变字符";
        }
        private string ConvertBoolean2(bool fieldValue)
        {
            // Returns the negated value as text, so true gives "False".
            return (!fieldValue).ToString();
        }
        private string ConvertDateTime3(DateTime fieldValue)
        {
            return (fieldValue).ToString();
        }
    }
}

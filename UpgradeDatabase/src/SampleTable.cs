/*
 * Maps PE_Sample to PE_SampleChange and shows the three ways InitRelation declares a column: a
 * literal value, a same-named column with its type, and a renamed column with its type. The count
 * and select text are the base versions, unchanged.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace UpgradeDatabase
{
    public class SampleTable : SimpleTable
    {
        protected override string OldTableName
        {
            get
            {
                return "PE_Sample";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "SampleID";
            }
        }
        public override string NewTableName
        {
            get
            {
                return "PE_SampleChange";
            }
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
            //以固定值插入的列
            this.Relation.Add(new Relation("NewInt32", "123"));
            // String literals carry their own SQL quotes, while numbers and booleans are given
            // bare.
            this.Relation.Add(new Relation("NewString", "'自定义'"));
            this.Relation.Add(new Relation("NewBoolean", "true"));
            // DateTime.Now is read once, when InitRelation runs, and formatted with the current
            // culture, so every row gets the same timestamp text.
            this.Relation.Add(new Relation("NewDateTime", "'" + DateTime.Now + "'"));

            //同名同类型列不需要转换
            this.Relation.Add(new Relation("SampleID", FieldType.Int32));
            this.Relation.Add(new Relation("SampleName", FieldType.String));
            this.Relation.Add(new Relation("IsDefault", FieldType.Boolean));
            this.Relation.Add(new Relation("UpdateTime", FieldType.DateTime));

            //同类型列不同名,不需要转换规则
            this.Relation.Add(new Relation("SampleID", "MySampleID", FieldType.Int32));
            this.Relation.Add(new Relation("SampleName", "MySampleName", FieldType.String));
            this.Relation.Add(new Relation("IsDefault", "MyIsDefault", FieldType.Boolean));
            this.Relation.Add(new Relation("UpdateTime", "MyUpdateTime", FieldType.DateTime));
        }
        /// <summary>
        /// 转换int类型的方法
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string ConvertInt32(int fieldValue)
        {
            // Adds 100, so 23 becomes "123".
            fieldValue += 100;
            return fieldValue.ToString();
        }
        /// <summary>
        /// 转换字符串类型的方法
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string ConvertString1(string fieldValue)
        {
            return fieldValue + "转变字符";
        }
        /// <summary>
        /// 转换bool类型的方法
        /// </summary>
        /// <param name="fieldValue"></param>
        private string ConvertBoolean2(bool fieldValue)
        {
            // Returns the negated value as text, so true gives "False".
            return (!fieldValue).ToString();
        }
        /// <summary>
        /// 转换时间类型的方法
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string ConvertDateTime3(DateTime fieldValue)
        {
            return fieldValue.ToString();
        }
    }
}

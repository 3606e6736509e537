/*
 * Base for upgrading one old table into one new table, column by column. A subclass supplies
 * OldTableName, OldPrimaryKey and InitRelation, which fills Relation with one entry per target
 * column. Upgrade points the inherited paging fields at the old table and empties the target
 * unless IsClearTable returns false. It then picks a field strategy from TargetProvider, builds
 * the relations and an INSERT template from them, and calls AbstractTable.Upgrade. InsertRecord
 * fills the template for one source row by replacing each placeholder with the text the strategy
 * returns for that Relation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 单表格升级模块
    /// </summary>
    public abstract class SimpleTable : AbstractTable
    {

        #region 抽象

        /// <summary>
        /// 1.6数据表
        /// </summary>
        protected abstract string OldTableName { get; }

        /// <summary>
        /// 1.6数据表主键
        /// </summary>
        protected abstract string OldPrimaryKey { get; }

        /// <summary>
        /// 初始化新旧字段间的新旧字段关系。也就是1.6数据表与2.0数据表字段的关系。
        /// </summary>
        protected abstract void InitRelation();

        #endregion

        private IList<Relation> m_Relation = new List<Relation>();

        /// <summary>
        /// 新旧字段关系。
        /// </summary>
        protected virtual IList<Relation> Relation
        {
            get { return m_Relation; }
            set { m_Relation = value; }
        }

        /// <summary>
        /// 是否清空表里的内容。有些表里有默认的数据，因此不要清空表里的内容。
        /// </summary>
        protected virtual bool IsClearTable { get { return true; } }

        #region AbstractTable 成员

        protected override string CountCommandText
        {
            get { return "select count(*) from " + OldTableName; }
        }

        protected override string SelectCommandText
        {
            get { return "select * from " + OldTableName + " order by " + OldPrimaryKey + " asc"; }
        }

        #region 插入数据库表用的语句

        private string m_InsertCommandText;

        private string InsertCommandText
        {
            get { return m_InsertCommandText; }
            set { m_InsertCommandText = value; }
        }

        /// <summary>
        /// 初始化插入数据库表用的语句
        /// </summary>
        private void InitInsertCommandText()
        {
            string result = string.Empty;

            // For relations Id and Title on table T, the finished template is INSERT INTO T
            // ([Id],[Title]) VALUES (@Id ,@Title ).
            result += "INSERT INTO " + NewTableName + " (";

            foreach (Relation item in this.Relation)
            {
                result += "[" + item.NewField + "],";
            }

            result = RemoveCommaFromSql(result);

            result += ") VALUES (";

            foreach (Relation item in this.Relation)
            {
                // The space after each placeholder marks where its name ends, so replacing "@Id "
                // in InsertRecord cannot touch "@IdCard ". The last placeholder keeps its space
                // too, because only the trailing comma is removed.
                result += "@" + item.NewField + " ,";
            }

            result = RemoveCommaFromSql(result);

            result += ")";

            m_InsertCommandText = result;
        }

        /// <summary>
        /// 去除sql语句最后一个逗号
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static string RemoveCommaFromSql(string sql)
        {
            // Removes at most one trailing comma. With an empty Relation list no comma was added,
            // and the template becomes INSERT INTO T () VALUES ().
            if (string.IsNullOrEmpty(sql)) return string.Empty;

            int index = sql.Length;

            if (index > 1)
            {
                if (sql[index - 1] == ',')
                {
                    return sql.Substring(0, index - 1);
                }
            }

            return sql;
        }

        #endregion

        private IFieldStrategy m_FieldStrategy;

        public IFieldStrategy FieldStrategy
        {
            get { return m_FieldStrategy; }
            set { m_FieldStrategy = value; }
        }


        public override bool IsPageingSelect
        {
            get { return true; }
        }

        public override bool Upgrade()
        {
            PageingTableName = OldTableName;
            Filter = "";
            SortColumn = OldPrimaryKey;
            Sorts = "ASC";
            StrColumn = "*";

            if (IsClearTable)
            {
                ClearTable();
            }

            // The order matters. The strategy must exist before InsertRecord runs, and
            // InitRelation must fill Relation before InitInsertCommandText reads it.
            InitFieldStrategy();

            InitRelation();

            InitInsertCommandText();

            return base.Upgrade();
        }

        protected virtual void ClearTable()
        {
            //初始化 清空新网站表数据
            ConnTarget.Open();
            DbCommand cmdTarget = ConnTarget.CreateCommand();
            cmdTarget.CommandText = "delete from " + NewTableName;
            cmdTarget.ExecuteNonQuery();
            ConnTarget.Close();
        }


        private void InitFieldStrategy()
        {
            // Only the exact provider name System.Data.SqlClient selects SqlField. Any other
            // value, including null, gets AccessField.
            if (TargetProvider == "System.Data.SqlClient")
            {
                this.m_FieldStrategy = new SqlField();
            }
            else
            {
                this.m_FieldStrategy = new AccessField();
            }
        }

        #region InsertRecord 插入记录

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="cmdTarget"></param>
        /// <param name="rdrSource"></param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {

            string strCommandText = this.InsertCommandText;

            foreach (Relation item in this.Relation)
            {
                // Each value's text comes from FieldStrategy, given the whole row and the
                // Relation. The strategy, not this method, decides how Init, Copy, Convert and
                // Complex relations become SQL.
                strCommandText = strCommandText.Replace("@" + item.NewField + " ", FieldStrategy.GetSqlFromFieldValue(rdrSource, item));
            }

            cmdTarget.CommandText = strCommandText;

            cmdTarget.ExecuteNonQuery();

        }

        #endregion

        #endregion

    }
}

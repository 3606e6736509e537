/*
 * Base for table migrations that are a straight column-by-column copy. Upgrade sets up paging over
 * the old table in primary-key order, optionally deletes every target row, and picks a SQL Server
 * or Access field strategy from TargetProvider. It then lets the subclass fill Relation and builds
 * one INSERT template before handing off to the base Upgrade. InsertRecord turns that template
 * into a concrete statement for each source row by putting literal SQL text in place of each
 * placeholder, so InitRelation must run before the template is built and the strategy must be set
 * before any insert.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 表类的抽象类。
    /// </summary>
    public abstract class SimpleTable : AbstractTable
    {
        private string m_InsertCommandText;
        private IFieldStrategy m_FieldStrategy;
        private IList<Relation> m_Relation = new List<Relation>();

        /// <summary>
        /// 源表名称属性。
        /// </summary>
        protected abstract string OldTableName
        {
            get;
        }

        /// <summary>
        /// 源表主健名称属性。
        /// </summary>
        protected abstract string OldPrimaryKey
        {
            get;
        }
        
        /// <summary>
        /// 初始化表之间的字段关系。
        /// </summary>
        protected abstract void InitRelation();

        /// <summary>
        /// 源表与目标表字段的关系列表。
        /// </summary>
        protected virtual IList<Relation> Relation
        {
            set { m_Relation = value; }
            get { return m_Relation; }
        }

        /// <summary>
        /// 是否清除目标表的数据属性。默认清除目标表中的 所有数据。
        /// </summary>
        protected virtual bool IsClearTable
        {
            // Subclasses return false to keep existing target rows, and Upgrade then skips
            // ClearTable.
            get { return true; }
        }

        /// <summary>
        /// 源表总记录数 。
        /// </summary>
        protected override string CountCommandText
        {
            get
            {
                return "select count(*) from " + OldTableName;
            }
        }

        /// <summary>
        /// 源表查询的SQL语句。
        /// </summary>
        protected override string SelectCommandText
        {
            get { return "select * from " + OldTableName + " order by " + OldPrimaryKey + " asc"; }
        }

        /// <summary>
        /// 源表插入的SQL语句。
        /// </summary>
        private string InsertCommandText
        {
            set { m_InsertCommandText = value; }
            get { return m_InsertCommandText; }
        }


        /// <summary>
        /// 字段规则，处理特殊的字段。
        /// </summary>
        public IFieldStrategy FieldStrategy
        {
            set
            {
                m_FieldStrategy = value;
            }
            get
            { return m_FieldStrategy; }
        }

        /// <summary>
        /// 初始化源表插入的SQL语句。
        /// </summary>
        private void InitInsertCommandText()
        {
            // For relations A and B on table T, the result is INSERT INTO T ([A],[B]) VALUES (@A
            // ,@B ), with the trailing comma cut after each list.
            string sql = string.Empty;
            sql += "INSERT INTO " + NewTableName + " (";

            foreach (Relation relation in Relation)
            {
                sql += "[" + relation.NewField + "],";
            }
            sql = RemoveCommaFromSql(sql);
            sql += ") VALUES (";

            foreach (Relation relation in Relation)
            {
                // The space after each placeholder matters: InsertRecord searches for '@Name '
                // with the space, so @Name can't also match inside @NameX. Cutting the last comma
                // leaves the final placeholder still followed by its space.
                sql += "@" + relation.NewField + " ,";
            }
            sql = RemoveCommaFromSql(sql);
            sql += ")";
            m_InsertCommandText = sql;
        }

        /// <summary>
        /// 是否分页查询的属性。
        /// </summary>
        public override bool IsPageingSelect
        {
            get { return true; }
        }

        /// <summary>
        /// 升级表（老表到新表）
        /// </summary>
        /// <returns></returns>
        public override bool Upgrade()
        {
            // These settings page the old table by its primary key ascending, the same order
            // SelectCommandText uses.
            PageingTableName = OldTableName;
            Filter = "";
            SortColumn = OldPrimaryKey;
            Sorts = "ASC";
            StrColumn = "*";
            if (IsClearTable)
            {
                ClearTable();
            }
            // Order matters: Relation must be filled before the template is built from it, and
            // both the strategy and the template must be ready before base.Upgrade starts
            // inserting rows.
            InitFieldStrategy();
            InitRelation();
            InitInsertCommandText();
            return base.Upgrade();
        }

        /// <summary>
        /// 清除目标表的数据。
        /// </summary>
        protected virtual void ClearTable()
        {
            ConnTarget.Open();
            DbCommand cmd = ConnTarget.CreateCommand();
            cmd.CommandText = ("delete from " + NewTableName);
            cmd.ExecuteNonQuery();
            ConnTarget.Close();
        }

        /// <summary>
        /// 初始化字段规则。
        /// </summary>
        private void InitFieldStrategy()
        {
            // Any provider other than System.Data.SqlClient, including an unset one, gets the
            // Access strategy.
            if (TargetProvider == "System.Data.SqlClient")
            {
                m_FieldStrategy = new SqlField();
            }
            else
            {
                m_FieldStrategy = new AccessField();
            }
        }

        /// <summary>
        /// 根据记录集插入表数据。
        /// </summary>
        /// <param name="cmdTarget">目标表的DbCommand</param>
        /// <param name="rdrSource">源表的记录集。</param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            string sql = this.InsertCommandText;
            foreach (Relation relation in Relation)
            {
                // Each placeholder is replaced by the strategy's SQL text for that field's value.
                // The statement therefore runs with no parameters, and the strategy's output must
                // be valid SQL value text.
                sql = sql.Replace("@" + relation.NewField + " ", FieldStrategy.GetSqlFromFieldValue(rdrSource, relation));
            }
            cmdTarget.CommandText = sql;
            cmdTarget.ExecuteNonQuery();
        }

        /// <summary>
        /// 去掉SQL语句中最后一个逗号。
        /// </summary>
        /// <param name="sql">待处理的SQL。</param>
        /// <returns></returns>
        private static string RemoveCommaFromSql(string sql)
        {
            // Only one trailing comma is removed. A lone "," comes back unchanged because the
            // length must exceed 1.
            if (String.IsNullOrEmpty(sql)) return String.Empty;
            int sqlLength = sql.Length;
            if (sqlLength > 1 && (sql[sqlLength - 1] == ','))
            {
                return sql.Substring(0, sqlLength - 1);
            }
            return sql;
        }
    }
}

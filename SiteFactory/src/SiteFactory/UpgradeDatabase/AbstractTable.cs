using System;
using System.Data.Common;
using System.Text;
using DradeZo.Framework.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 表类的抽象类：一个升级步骤。从旧数据库（ConnSource）逐条读出记录，由 InsertRecord 写入新数据库
    /// （ConnTarget）；ConnSourceTemp 是旧数据库的第二个连接，供读取过程中的其它查询使用。
    /// </summary>
    public abstract class AbstractTable
    {
        /// <summary>
        /// 分页读取时每页的记录数。
        /// </summary>
        private const int PageSize = 500;

        private DbConnection m_ConnSource;
        private DbConnection m_ConnSourceTemp;
        private DbConnection m_ConnTarget;
        private string m_SourceProvider;
        private string m_TargetProvider;
        private string m_OldDataBaseVersion;
        private StringBuilder m_LogMessage;
        private bool m_CancelUpgrade;

        private string m_PageingTableName;
        private string m_Filter;
        private string m_SortColumn;
        private string m_Sorts;
        private string m_StrColumn;

        #region 抽象

        /// <summary>
        /// 新数据表
        /// </summary>
        public abstract string NewTableName { get; }

        /// <summary>
        /// 统计旧记录数的语句
        /// </summary>
        protected abstract string CountCommandText { get; }

        /// <summary>
        /// 读取旧记录的语句（不分页时）
        /// </summary>
        protected abstract string SelectCommandText { get; }

        /// <summary>
        /// 把一条旧记录写入新数据库
        /// </summary>
        protected abstract void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource);

        #endregion

        #region 属性

        /// <summary>
        /// 旧数据库连接
        /// </summary>
        public DbConnection ConnSource
        {
            get { return m_ConnSource; }
            set { m_ConnSource = value; }
        }

        /// <summary>
        /// 旧数据库的第二个连接
        /// </summary>
        public DbConnection ConnSourceTemp
        {
            get { return m_ConnSourceTemp; }
            set { m_ConnSourceTemp = value; }
        }

        /// <summary>
        /// 新数据库连接
        /// </summary>
        public DbConnection ConnTarget
        {
            get { return m_ConnTarget; }
            set { m_ConnTarget = value; }
        }

        /// <summary>
        /// 旧数据库的提供程序，如 System.Data.SqlClient、System.Data.OleDb
        /// </summary>
        public string SourceProvider
        {
            get { return m_SourceProvider; }
            set { m_SourceProvider = value; }
        }

        /// <summary>
        /// 新数据库的提供程序
        /// </summary>
        public string TargetProvider
        {
            get { return m_TargetProvider; }
            set { m_TargetProvider = value; }
        }

        /// <summary>
        /// 旧系统的版本，如“DradeZo® SiteWeaver™ 6.5”
        /// </summary>
        public string OldDataBaseVersion
        {
            get { return m_OldDataBaseVersion; }
            set { m_OldDataBaseVersion = value; }
        }

        /// <summary>
        /// 升级日志
        /// </summary>
        public StringBuilder LogMessage
        {
            get { return m_LogMessage; }
            set { m_LogMessage = value; }
        }

        /// <summary>
        /// 取消升级：在下一条记录之前停止。
        /// </summary>
        public bool CancelUpgrade
        {
            get { return m_CancelUpgrade; }
            set { m_CancelUpgrade = value; }
        }

        /// <summary>
        /// 是否分页读取旧记录（按 SortColumn 的值翻页）
        /// </summary>
        public virtual bool IsPageingSelect
        {
            get { return false; }
        }

        /// <summary>
        /// 分页读取的表（可以是连接）
        /// </summary>
        protected string PageingTableName
        {
            get { return m_PageingTableName; }
            set { m_PageingTableName = value; }
        }

        /// <summary>
        /// 分页读取的条件
        /// </summary>
        protected string Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        /// <summary>
        /// 分页读取的排序列，其值不重复
        /// </summary>
        protected string SortColumn
        {
            get { return m_SortColumn; }
            set { m_SortColumn = value; }
        }

        /// <summary>
        /// ASC 或 DESC
        /// </summary>
        protected string Sorts
        {
            get { return m_Sorts; }
            set { m_Sorts = value; }
        }

        /// <summary>
        /// 分页读取的列
        /// </summary>
        protected string StrColumn
        {
            get { return m_StrColumn; }
            set { m_StrColumn = value; }
        }

        /// <summary>
        /// 要升级的旧记录数
        /// </summary>
        public virtual int NumberToUpgrade
        {
            get
            {
                bool opened = OpenConnection(ConnSource);
                try
                {
                    DbCommand cmdSource = ConnSource.CreateCommand();
                    cmdSource.CommandText = CountCommandText;
                    return CLng(cmdSource.ExecuteScalar());
                }
                finally
                {
                    if (opened)
                    {
                        ConnSource.Close();
                    }
                }
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 写入一条记录之后
        /// </summary>
        public event EventHandler RecordInserted;

        protected virtual void OnRecordInserted(EventArgs e)
        {
            if (RecordInserted != null)
            {
                RecordInserted(this, e);
            }
        }

        /// <summary>
        /// 全部记录写入之后（连接仍打开），步骤在此做收尾的更新
        /// </summary>
        protected virtual void OnRecordFinished(EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 升级表（老表到新表）：打开三个连接，逐条读出旧记录并写入，最后关闭连接。取消时返回 false。
        /// </summary>
        public virtual bool Upgrade()
        {
            bool sourceOpened = OpenConnection(ConnSource);
            bool sourceTempOpened = OpenConnection(ConnSourceTemp);
            bool targetOpened = OpenConnection(ConnTarget);
            try
            {
                DbCommand cmdTarget = ConnTarget.CreateCommand();
                if (IsPageingSelect)
                {
                    UpgradePages(cmdTarget);
                }
                else
                {
                    DbCommand cmdSource = ConnSource.CreateCommand();
                    cmdSource.CommandText = SelectCommandText;
                    using (NullableDataReader rdrSource = new NullableDataReader(cmdSource.ExecuteReader()))
                    {
                        while (!CancelUpgrade && rdrSource.Read())
                        {
                            InsertRecord(cmdTarget, rdrSource);
                            OnRecordInserted(EventArgs.Empty);
                        }
                    }
                }
                if (CancelUpgrade)
                {
                    return false;
                }
                OnRecordFinished(EventArgs.Empty);
                return true;
            }
            finally
            {
                CloseConnection(ConnSource, sourceOpened);
                CloseConnection(ConnSourceTemp, sourceTempOpened);
                CloseConnection(ConnTarget, targetOpened);
            }
        }

        /// <summary>
        /// 分页读取：每页取 SortColumn 大于（DESC 时小于）上一页最后一个值的 PageSize 条记录。
        /// </summary>
        private void UpgradePages(DbCommand cmdTarget)
        {
            string keyColumn = SortColumn.Substring(SortColumn.LastIndexOf('.') + 1);
            string marker = SourceProvider == "System.Data.SqlClient" ? "@LastKey" : "?";
            object lastKey = null;
            while (!CancelUpgrade)
            {
                DbCommand cmdSource = ConnSource.CreateCommand();
                string where = Filter;
                if (lastKey != null)
                {
                    string keyFilter = SortColumn + (string.Equals(Sorts, "DESC", StringComparison.OrdinalIgnoreCase) ? " < " : " > ") + marker;
                    where = string.IsNullOrEmpty(where) ? keyFilter : "(" + where + ") AND " + keyFilter;
                    DbParameter parameter = cmdSource.CreateParameter();
                    parameter.ParameterName = "@LastKey";
                    parameter.Value = lastKey;
                    cmdSource.Parameters.Add(parameter);
                }
                cmdSource.CommandText = "SELECT TOP " + PageSize + " " + StrColumn + " FROM " + PageingTableName
                    + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where) + " ORDER BY " + SortColumn + " " + Sorts;
                int count = 0;
                using (NullableDataReader rdrSource = new NullableDataReader(cmdSource.ExecuteReader()))
                {
                    while (!CancelUpgrade && rdrSource.Read())
                    {
                        lastKey = rdrSource[keyColumn];
                        count++;
                        InsertRecord(cmdTarget, rdrSource);
                        OnRecordInserted(EventArgs.Empty);
                    }
                }
                if (count < PageSize)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 打开关闭着的连接；返回是否由此打开。
        /// </summary>
        private static bool OpenConnection(DbConnection connection)
        {
            if (connection.State != System.Data.ConnectionState.Closed)
            {
                return false;
            }
            connection.Open();
            return true;
        }

        private static void CloseConnection(DbConnection connection, bool opened)
        {
            if (opened)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// 给语句添加参数
        /// </summary>
        protected static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// 转换为整数，空值或无法转换时为 0。
        /// </summary>
        protected static int CLng(object input)
        {
            return DataConverter.CLng(input);
        }
    }
}

/*
 * Static facade that answers database schema queries, such as the list of databases or the details
 * of a table. Each public method hands its arguments to one data-access object and returns that
 * object's DataTable unchanged. The data-access object is built by a factory once, when the class
 * is first used. The private constructor means the class is only ever used through its static
 * members.
 */
using System.Data;
using DradeZo.Accessories;
using DradeZo.Components;
using DradeZo.Enumerations;
using DradeZo.IDal.TemplateProc;
using DradeZo.Model.TemplateProc;
using DradeZo.Providers;
using DradeZo.DalFactory.TemplateProc;

namespace DradeZo.Templates
{
    public sealed class LabelManage
    {

        #region 字段
        /// <summary>
        /// Built once during type initialization and shared by every call in this class, so every
        /// schema lookup goes through this one instance.
        /// </summary>
        static readonly ILabelManage dal = DradeZo.DalFactory.TemplateProc.LabelManage.CreateDal();
        static string m_LabelLibPath;
        #endregion 字段
        
        #region 构造/加载

        private LabelManage()
        {
        }
        #endregion

        #region 获取数据库表信息

        /// <summary>
        /// 获取当前连接系统数据库列表的表清单信息
        /// </summary>
        public static DataTable GetSystemSchemaDataBases()
        {
            // Uses the general overload with a null connection string and DataSourceType.None
            // instead of a connection supplied by the caller.
            return GetSchemaDataBase(null, DataSourceType.None);
        }

        /// <summary>
        /// 获取当前连接数据库列表的表清单信息
        /// </summary>
        /// <param name="dbconn">连接字符串</param>
        /// <param name="dataSourceType">连接的数据库类型</param>
        public static DataTable GetSchemaDataBase(string dbconn, DataSourceType dataSourceType)
        {
            return dal.GetSchemaDataBase(dbconn, dataSourceType);
        }


        /// <summary>
        /// 获取当前连接系统数据库列表的表信息
        /// </summary>
        /// <param name="tableName">表名</param>
        public static DataTable GetSchemaTable(string tableName, string dbconn, DataSourceType dataSourceType)
        {
            // tableName, dbconn and dataSourceType are passed through without any checks.
            return dal.GetSchemaTable(tableName, dbconn, dataSourceType);
        }
        #endregion 获取数据库表信息
    }
}

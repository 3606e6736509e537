using DradeZo.TemplateEngine.Model;

namespace DradeZo.TemplateEngine.Factory
{
    /// <summary>
    /// 标签的数据访问：按标签定义（EngineLabelInfo.LabelDefineData）的数据类型取数据，结果的 XML 写入
    /// LabelContent，出错时写入错误信息并设置 Error。
    /// </summary>
    public interface IEngineTemplateDataAccess
    {
        /// <summary>
        /// 执行 SQL 语句，返回影响的行数
        /// </summary>
        int GetSqlCommand(EngineLabelInfo labelInfo);

        /// <summary>
        /// SQL 查询
        /// </summary>
        EngineLabelInfo GetSqlQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// 执行存储过程，返回影响的行数
        /// </summary>
        int GetStoreCommand(EngineLabelInfo labelInfo);

        /// <summary>
        /// 存储过程查询
        /// </summary>
        EngineLabelInfo GetStoreQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// 外部 SQL Server 数据源的查询
        /// </summary>
        EngineLabelInfo GetOutSqlQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// XML 数据源
        /// </summary>
        EngineLabelInfo GetXmlQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// OleDb 数据源的查询
        /// </summary>
        EngineLabelInfo GetOleQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// Odbc 数据源的查询
        /// </summary>
        EngineLabelInfo GetOdbcQuery(EngineLabelInfo labelInfo);

        /// <summary>
        /// Oracle 数据源的查询
        /// </summary>
        EngineLabelInfo GetOracleQuery(EngineLabelInfo labelInfo);
    }
}

/*
 * Declares a contract for running SQL and getting back a DataSet, one scalar object or an
 * affected-row count. Each result form accepts a plain statement or a serializable command
 * surrogate.
 */
using System.Data;
using ZentaVio.Framework.Webservices.WebserviceObjects;
using System.Data.Common;

namespace ZentaVio.Framework.Webservices
{
    public interface IZentaVioWebservice
    {
        bool TestConnection(bool catchException);

        DataSet ExecuteSqlStatementReturnDataSet(string statement);
        DataSet ExecuteSqlCommandReturnDataSet(SerializableSqlCommandSurrogate command);
        /// <summary>
        /// Only the DataSet and scalar forms also take command text, a CommandType and
        /// DbParameters.
        /// </summary>
        DataSet ExecuteSqlReturnDataSet(string commandText, CommandType commandType, DbParameter[] commandParameters);

        object ExecuteSqlStatementReturnScalar(string statement);
        object ExecuteSqlCommandReturnScalar(SerializableSqlCommandSurrogate command);
        object ExecuteSqlReturnScalar(string commandText, CommandType commandType, DbParameter[] commandParameters);

        long ExecuteSqlStatementReturnRowsAffected(string statement);
        long ExecuteSqlCommandReturnRowsAffected(SerializableSqlCommandSurrogate command);
    }
}

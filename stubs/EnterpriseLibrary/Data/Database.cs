// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data.Database (Enterprise Library Data, not
// served by NuGet): the members the project's data access calls, over ADO.NET.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// A database reached through one connection string. Each call opens its own connection:
    /// ExecuteReader hands it to the reader, which closes it when it is closed, and the
    /// command's output parameters are filled then.
    /// </summary>
    public abstract class Database
    {
        private readonly string m_ConnectionString;
        private readonly DbProviderFactory m_Factory;

        protected Database(string connectionString, DbProviderFactory factory)
        {
            m_ConnectionString = connectionString;
            m_Factory = factory;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(CommandType.StoredProcedure, storedProcedureName);
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(CommandType.Text, query);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, null);
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            try
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                command.Connection = connection;
                DbDataAdapter adapter = m_Factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private DbConnection CreateConnection()
        {
            DbConnection connection = m_Factory.CreateConnection();
            connection.ConnectionString = m_ConnectionString;
            return connection;
        }

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            DbCommand command = m_Factory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        private void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, object value)
        {
            DbParameter parameter = command.CreateParameter();
            // The name is bound exactly as given, and GetParameterValue looks it up the same way.
            // The library's SqlDatabase puts "@" in front of a name that lacks it.
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(parameter);
        }
    }
}

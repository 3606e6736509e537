// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory (Enterprise Library Data,
// not served by NuGet): the one member the project's data access calls.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Creates the default database: the SQL Server named by the connection string
    /// "Connection String", the only one the project's configuration and code name.
    /// </summary>
    public static class DatabaseFactory
    {
        /// <summary>
        /// The name of the default database's connection string.
        /// </summary>
        public const string DefaultDatabase = "Connection String";

        public static Database CreateDatabase()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[DefaultDatabase];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The connection string \"" + DefaultDatabase + "\" is not configured.");
            }
            return new SqlDatabase(settings.ConnectionString);
        }
    }
}

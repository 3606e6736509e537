using System;

namespace ZentaVio.Framework
{
    /// <summary>
    /// Wraps information about a database column.
    /// This meta-data is used for example when generating dynamic SQL queries.
    /// </summary>

    public class ColumnProperties
    {
        /// <summary>
        /// Name of the database column
        /// </summary>
        public string DBColumnName;
        /// <summary>
        /// Name of the .NET Class property that represents the database column
        /// </summary>
        public string ClassPropertyName;
        /// <summary>
        /// Determines whether the current database column is used as a field filter.
        /// </summary>
        public bool InFieldFilter;
        /// <summary>
        /// Determines whether the database record was already populated
        /// from a database query.
        /// </summary>
        public bool Populated;
        /// <summary>
        /// Determines whether the data in the class is different from the data in the database.
        /// </summary>
        public bool DataChanged;
        /// <summary>
        /// Determines whether the database column represents the primary key
        /// </summary>
        public bool IsPrimaryKeyColumn;
        /// <summary>
        /// Data Type
        /// </summary>
        public string DataType;
        /// <summary>
        /// DataType in Database
        /// </summary>
        public string DbDataType;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnProperties(string dbColumnName, string classPropertyName, bool isPrimaryKeyColumn)
        {
            // This overload leaves DataType and DbDataType null, so code reading them must handle
            // a missing type.
            DBColumnName = dbColumnName;
            ClassPropertyName = classPropertyName;
            // Every new column starts as a field filter, so callers must clear this flag to keep a
            // column out of filtering.
            InFieldFilter = true;
            // A new column counts as neither loaded from the database nor changed until other code
            // sets these flags.
            Populated = false;
            DataChanged = false;
            IsPrimaryKeyColumn = isPrimaryKeyColumn;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnProperties(string dbColumnName, string classPropertyName, bool isPrimaryKeyColumn, string dataType, string dbDataType)
        {
            DBColumnName = dbColumnName;
            ClassPropertyName = classPropertyName;
            InFieldFilter = true;
            Populated = false;
            DataChanged = false;
            IsPrimaryKeyColumn = isPrimaryKeyColumn;
            // Both type names are stored exactly as given, with no check or conversion, so null or
            // empty values pass through.
            DataType = dataType;
            DbDataType = dbDataType;
        }
        #endregion
    }

}

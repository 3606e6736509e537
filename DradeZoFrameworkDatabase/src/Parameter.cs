/*
 * Holds one command parameter as a name, DbType and value that can all be changed later. The
 * constructor only stores its three arguments without checking them, so a null name or value
 * passes through unchanged.
 */
using System.Data;

namespace DradeZo.Framework.Database
{
    /// <summary>
    /// 一个命令参数：名称、类型与值
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, DbType dbType, object value)
        {
            Name = name;
            DBType = dbType;
            Value = value;
        }

        public string Name { get; set; }

        public DbType DBType { get; set; }

        public object Value { get; set; }
    }
}

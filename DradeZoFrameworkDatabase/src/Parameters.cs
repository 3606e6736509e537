/*
 * Collects Parameter objects in a list that keeps the order they were added. The convenience
 * constructor adds one input parameter, and AddInParameter appends another without checking for
 * duplicate names.
 */
using System.Collections.Generic;
using System.Data;

namespace DradeZo.Framework.Database
{
    /// <summary>
    /// 命令参数集合，按加入的顺序交给 DBHelper 的命令
    /// </summary>
    public class Parameters
    {
        private readonly List<Parameter> m_Entries = new List<Parameter>();

        public Parameters()
        {
        }

        public Parameters(string name, DbType dbType, object value)
        {
            AddInParameter(name, dbType, value);
        }

        /// <summary>
        /// 参数列表
        /// </summary>
        public IList<Parameter> Entries
        {
            // Returns the backing list itself, so callers that add to or remove from Entries
            // change this collection directly.
            get { return m_Entries; }
        }

        /// <summary>
        /// 添加输入参数
        /// </summary>
        public void AddInParameter(string name, DbType dbType, object value)
        {
            m_Entries.Add(new Parameter(name, dbType, value));
        }
    }
}

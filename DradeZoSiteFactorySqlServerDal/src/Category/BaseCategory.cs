/*
 * Stores categories as a tree in a table with node, parent and order columns (NodeId, ParentId and
 * OrderId unless other names are given), where a root row has ParentId equal to its own NodeId.
 * Inserts and updates read the table's columns and SQL types from syscolumns, pair each column
 * with the matching value from the category object, and pass that list to CreateSql to build the
 * statement text. Deletion walks the tree with a stack to remove a node together with all its
 * descendants. A similar stack walk turns a flat list into display order with indentation
 * prefixes, which subclasses can apply by overriding SetNameForTreeItems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.Configuration;
using System.Xml;
using DradeZo.SiteFactory.Model.Category;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Category;

namespace DradeZo.SiteFactory.SqlServerDal.Category
{
    public class BaseCategory
    {
        public BaseCategory(string tableName)
        {
            // The table and column names are placed directly into SQL text elsewhere in the class,
            // so they pass through DBHelper.FilterBadChar once here; this constructor keeps the
            // default column names.
            this.m_TableName = DBHelper.FilterBadChar(tableName);
            this.m_SqlTextList = null;
        }

        public BaseCategory(string tableName, string nodeId, string parentId, string orderId)
        {
            this.m_TableName = DBHelper.FilterBadChar(tableName);
            this.m_SqlTextList = null;
            this.m_NodeId = DBHelper.FilterBadChar(nodeId);
            this.m_ParentId = DBHelper.FilterBadChar(parentId);
            this.m_OrderId = DBHelper.FilterBadChar(orderId);
        }

        public virtual bool Add(BaseCategoryInfo baseInfo)
        {
            if (baseInfo == null)
            {
                return false;
            }
            string strWhere = string.Empty;
            // With a highest NodeId of 9, the new node gets 10. ParentId -1 marks a new root,
            // which points to itself and takes the highest OrderId in the whole table plus one.
            baseInfo.NodeId = GetMaxId(m_NodeId, string.Empty) + 1;
            if (baseInfo.ParentId == -1)
            {
                baseInfo.ParentId = baseInfo.NodeId;
                baseInfo.OrderId = GetMaxId(m_OrderId, string.Empty) + 1;
            }
            else
            {
                // For a child, OrderId counts only siblings: NodeId <> ParentId drops root rows,
                // including the parent itself if it is a root. If parent 4 has children with
                // OrderId 1 and 2, the new child gets 3.
                strWhere = string.Format("{0} <> {1} AND {1} = {2}", m_NodeId, m_ParentId, baseInfo.ParentId);
                baseInfo.OrderId = GetMaxId(m_OrderId, strWhere) + 1;
            }
            m_SqlTextList = GetSqlTextList(baseInfo);
            string strInsertSql = CreateSql.CreateInsert(m_SqlTextList, m_TableName);
            return DBHelper.ExecuteSql(strInsertSql);
        }

        public virtual bool Update(BaseCategoryInfo baseInfo)
        {
            if (baseInfo == null)
            {
                return false;
            }
            m_SqlTextList = GetSqlTextList(baseInfo);
            // The row is matched by NodeId alone; every other column, including ParentId and
            // OrderId, is rewritten from baseInfo.
            string strWhere = string.Format("{0} = {1}", m_NodeId, baseInfo.NodeId);
            string strUpdateSql = CreateSql.CreateUpdate(m_SqlTextList, m_TableName, strWhere);
            return DBHelper.ExecuteSql(strUpdateSql);
        }

        public virtual bool Delete(int Id)
        {
            // Deletes the node and every descendant found by GetArrChildIds in one statement.
            string strWhere = string.Format("{0} in ({1})", m_NodeId, GetArrChildIds(Id));
            string strDeleteSql = CreateSql.CreateDelete(m_TableName, strWhere);
            return DBHelper.ExecuteSql(strDeleteSql);
        }

        public virtual bool Order(IList<BaseCategoryInfo> list)
        {
            bool result = true;
            // The argument must be a List<BaseCategoryInfo> or the cast throws; sorting uses the
            // element type's default comparison and reorders the caller's list in place. The
            // result reflects only the last Update, and an empty list returns true.
            var arr = (List<BaseCategoryInfo>)list;
            arr.Sort();
            foreach (BaseCategoryInfo model in arr)
            {
                result = Update(model);
            }
            return result;
        }

        #region Public Method

        /// <summary>
        /// Returns the node id followed by all descendant ids, comma separated, found depth-first
        /// with an explicit stack; -1 is the end marker. Example: node 1 has children 2 and 3, read
        /// in that order, and 3 has child 5; 3 is popped first, then 5, then 2, giving "1,3,5,2".
        /// </summary>
        public virtual string GetArrChildIds(int NodeId)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(NodeId);
            Stack<int> stack = new Stack<int>();
            SetChildListByParentId(NodeId, stack);
            int currentValue = -1;
            do
            {
                // A popped value's children are pushed on the next pass, so its whole subtree is
                // emitted before the siblings still on the stack.
                if (currentValue != -1)
                {
                    SetChildListByParentId(currentValue, stack);
                    currentValue = -1;
                }
                if (stack.Count > 0)
                {
                    currentValue = stack.Pop();
                    strBuilder.Append(",").Append(currentValue);
                }
            } while (currentValue != -1);
            return strBuilder.ToString();
        }

        public IList<int> GetNodeIdListByParentId(int ParentId)
        {
            IList<int> resultList = new List<int>();
            string strSql = string.Format("SELECT {0} FROM {1} WHERE {2} = {3}", m_NodeId, m_TableName, m_ParentId, ParentId.ToString());

            using (var rdr = new NullableDataReader(DBHelper.ExecuteReaderSql(strSql)))
            {
                while (rdr.Read())
                {
                    // The node column is cast straight to int, so it must be an SQL int column.
                    resultList.Add((int)rdr[m_NodeId]);
                }
            }
            return resultList;
        }

        private bool SetChildListByParentId(int NodeId, Stack<int> stack)
        {
            bool flag = false;
            if (stack == null)
            {
                return false;
            }
            IList<int> nodeidList = new List<int>();
            nodeidList = GetNodeIdListByParentId(NodeId);
            foreach (int nid in nodeidList)
            {
                // Skips the id equal to the parent id, so a root, which is its own parent, is not
                // pushed as its own child and walked again without end.
                if (NodeId != nid)
                {
                    stack.Push(nid);
                    flag = true;
                }
            }
            return flag;
        }

        public IList<BaseCategoryInfo> GetPublicCatalogNameForContainerItems(IList<BaseCategoryInfo> baseInfoList)
        {
            return BaseCatalogInfoTreeItems(baseInfoList);
        }

        #endregion Public Method

        /// <summary>
        /// Hook for subclasses to apply the indentation prefix; the base version ignores the prefix
        /// and returns the item unchanged.
        /// </summary>
        protected virtual BaseCategoryInfo SetNameForTreeItems(string prefix, BaseCategoryInfo baseInfo)
        {
            return baseInfo;
        }

        private bool SetStack(int NodeId, int depth, IList<BaseCategoryInfo> SrcList, Stack<BaseCategoryInfo> DesStack)
        {
            bool flag = false;
            if (SrcList == null || DesStack == null)
            {
                return flag;
            }
            foreach (BaseCategoryInfo model in SrcList)
            {
                // NodeId 0 asks for roots (rows that are their own parent); any other value picks
                // the non-root rows whose parent is NodeId. Depth is set on the caller's objects,
                // and the result is true when anything was pushed.
                if (NodeId == 0 && model.NodeId == model.ParentId)
                {
                    model.Depth = depth;
                    DesStack.Push(model);
                    flag = true;
                }
                else if (NodeId != 0 && model.NodeId != model.ParentId && model.ParentId == NodeId)
                {
                    model.Depth = depth;
                    DesStack.Push(model);
                    flag = true;
                }
            }
            return flag;
        }

        private IList<BaseCategoryInfo> BaseCatalogInfoTreeItems(IList<BaseCategoryInfo> list)
        {
            Stack<BaseCategoryInfo> stack = new Stack<BaseCategoryInfo>();
            IList<BaseCategoryInfo> resultList = new List<BaseCategoryInfo>();
            StringBuilder strBuilder = new StringBuilder();
            int depth = 0;
            char nbsp = '\u00A0';
            // Roots are pushed first at depth 0; items are pushed in list order and popped from a
            // stack, so siblings come out in reverse of their input order.
            SetStack(0, depth, list, stack);
            BaseCategoryInfo model = null;
            do
            {
                if (model != null)
                {
                    if (SetStack(model.NodeId, depth + 1, list, stack))
                    {
                        depth++;
                    }
                    model = null;
                }
                if (stack.Count > 0)
                {
                    model = stack.Pop();
                    depth = model.Depth;
                    // Each level above the item adds three no-break spaces, and the item's own
                    // level adds two, └ and one more. Depth 2 gives five no-break spaces, └ and
                    // one more; depth 0 gives an empty prefix.
                    for (int i = 1; i <= model.Depth; i++)
                    {
                        strBuilder.Append(nbsp);
                        strBuilder.Append(nbsp);
                        if (i == model.Depth)
                        {
                            strBuilder.Append("└");
                            strBuilder.Append(nbsp);
                        }
                        else
                        {
                            strBuilder.Append(nbsp);
                        }
                    }
                    resultList.Add(SetNameForTreeItems(strBuilder.ToString(), model));
                    // Clears the builder so the next item starts with an empty prefix.
                    strBuilder.Remove(0, strBuilder.Length);
                }
            } while (model != null);
            return resultList;
        }

        private List<SqlTextInfo> GetSqlTextList(BaseCategoryInfo baseInfo)
        {
            //根据参数创建语句
            StringBuilder strBuilder = new StringBuilder();

            XmlReader reader = GetParameters();
            List<SqlTextInfo> list = new List<SqlTextInfo>();

            string value = string.Empty;

            try
            {
                while (reader.Read())
                {
                    string ColumnName = reader["ColumnName"];
                    // Columns named like the node, order or parent column match regardless of
                    // case. Every other column needs a public property with exactly the same name
                    // and a non-null value, or GetValue or ToString fails.
                    if (string.Compare(ColumnName, m_NodeId, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        value = baseInfo.NodeId.ToString();
                    }
                    else if (string.Compare(ColumnName, m_OrderId, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        value = baseInfo.OrderId.ToString();
                    }
                    else if (string.Compare(ColumnName, m_ParentId, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        value = baseInfo.ParentId.ToString();
                    }
                    else
                    {
                        Type testType = baseInfo.GetType();
                        var propertyInfo = testType.GetProperty(ColumnName);
                        value = propertyInfo.GetValue(baseInfo, null).ToString();
                    }
                    // DataType holds the SQL type name from systypes, which decides whether the
                    // value is marked Numerical or Text.
                    SqlTextType sqltextType = GetSqlTextType(reader["DataType"]);
                    SqlTextInfo sqltext = new SqlTextInfo(ColumnName, value, sqltextType);
                    list.Add(sqltext);
                }
            }
            catch (Exception ex)
            {
               throw ex;
            }
            return list;
        }

        private XmlReader GetParameters()
        {
            StringBuilder strBuilder = new StringBuilder();
            //sql Server 获取表字段
            strBuilder.Append("SELECT a.colid as ID,a.name as ColumnName,b.name as DataType,a.length as Length");
            strBuilder.Append(" FROM syscolumns a,systypes b");
            // Joining on xtype gives each column's type name; sysname is excluded because it
            // shares nvarchar's xtype and would duplicate those columns. Columns come back in
            // table order.
            strBuilder.Append(" WHERE a.id=object_id(@TableName) and a.xtype=b.xtype and b.name <> 'sysname' order by a.colid");
            // FOR XML RAW returns one row element per column, with ID, ColumnName, DataType and
            // Length attributes.
            strBuilder.Append(" FOR XML RAW");

            SqlConnection connection = new SqlConnection(con.ConnectionString);
            SqlCommand command = new SqlCommand(strBuilder.ToString(), connection);
            command.Parameters.AddWithValue("@TableName", (object)m_TableName ?? DBNull.Value);
            XmlReader reader = null;
            try
            {
                connection.Open();
                reader = command.ExecuteXmlReader();
                StringBuilder rows = new StringBuilder();
                // The rows are copied into a string and reread as an XML fragment, so the returned
                // reader no longer depends on the connection that the finally block closes.
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        rows.Append(reader.ReadOuterXml());
                    }
                    else
                    {
                        reader.Read();
                    }
                }
                reader.Close();
                reader = XmlReader.Create(new System.IO.StringReader(rows.ToString()), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
            }
            catch (Exception ex)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                reader = null;
                throw ex;
            }
            finally
            {
                command.Dispose();
                command = null;
                connection.Close();
                connection.Dispose();
            }
            return reader;
        }

        /// <summary>
        /// Maps the type names listed, including binary, image and uniqueidentifier, to Numerical;
        /// any other name, such as nvarchar or datetime, becomes Text.
        /// </summary>
        private SqlTextType GetSqlTextType(string TypeName)
        {
            switch (TypeName)
            {
                case "image":
                case "uniqueidentifier":
                case "tinyint":
                case "smallint":
                case "int":
                case "real":
                case "money":
                case "float":
                case "bit":
                case "decimal":
                case "numeric":
                case "smallmoney":
                case "bigint":
                case "varbinary":
                case "binary":
                    return SqlTextType.Numerical;

                default:
                    return SqlTextType.Text;
            }
        }

        /// <summary>
        /// Maximum of the given column over this table, optionally limited by a WHERE text such as
        /// the one Add builds.
        /// </summary>
        private int GetMaxId(string fieldName, string strWhere)
        {
            return DBHelper.GetMaxId(m_TableName, fieldName, strWhere);
        }

        /// <summary>
        /// A single static connection object, created from the "Connection String" entry when the
        /// type is first used; each call opens its own connection with its connection string.
        /// </summary>
        private static SqlConnection con =
    new SqlConnection(WebConfigurationManager.ConnectionStrings["Connection String"].ConnectionString);

        private string m_TableName;
        /// <summary>
        /// Default column names, which only the four-argument constructor replaces.
        /// </summary>
        private string m_NodeId = "NodeId";
        private string m_ParentId = "ParentId";
        private string m_OrderId = "OrderId";

        /// <summary>
        /// Column-value list built by the latest Add or Update call on this instance.
        /// </summary>
        private List<SqlTextInfo> m_SqlTextList;

    }
}

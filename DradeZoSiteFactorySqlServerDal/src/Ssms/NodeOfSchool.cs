/*
 * Stores and reads school organisation nodes in PE_NodeOfSchool for the INodeOfSchool interface.
 * Adds, updates, deletes and single-row reads go through DBHelper, while paged listing uses the
 * Enterprise Library Database directly. Add and Update send the six values from GetParameters to
 * stored procedures, and NodeOfSchoolFromrdr maps each row back into the same six fields. GetList
 * stores the procedure's @Total output in a field that GetTotalOfNodeOfSchool returns, so that
 * count belongs to the latest GetList call on the same instance.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 数据接口层学校组织结构数据访问
    /// </summary>
    public class NodeOfSchool : INodeOfSchool
    {
        #region INodeOfSchool 成员

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="nodeOfSchoolInfo">学校组织结构实体类</param>
        /// <returns>一个布尔值</returns>
        public bool Add(NodeOfSchoolInfo nodeOfSchoolInfo)
        {
            //向数据库中添加数据信息
            return DBHelper.ExecuteProc("PE_Ssms_NodeOfSchool_Add", GetParameters(nodeOfSchoolInfo));
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="nodeOfSchoolInfo">学校组织结构实体类</param>
        /// <returns>一个布尔值</returns>
        public bool Update(NodeOfSchoolInfo nodeOfSchoolInfo)
        {
            //更新数据库中的数据信息
            return DBHelper.ExecuteProc("PE_Ssms_NodeOfSchool_Update", GetParameters(nodeOfSchoolInfo));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">指定的NodeOfSchool</param>
        /// <returns>一个布尔值</returns>
        public bool Delete(string id)
        {
            //删除指定的NodeOfSchool项
            return DBHelper.ExecuteSql("Delete From PE_NodeOfSchool where NodeId = @ItemId", new Parameters("@ItemId", DbType.Int32, int.Parse(id)));
        }

        /// <summary>
        /// 返回实体类
        /// </summary>
        /// <param name="id">指定的NodeOfSchool</param>
        /// <returns>一个实体类</returns>
        public NodeOfSchoolInfo GetNodeOfSchoolById(int id)
        {
            //生成指定实体类的实例
            NodeOfSchoolInfo info = new NodeOfSchoolInfo();

            // Returns null rather than an empty object when no row has this NodeId.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_NodeOfSchool where NodeId=@ItemId"
                , new Parameters("@ItemId", DbType.Int32, id))) // 根据ID从数据库中获得一个NodeOfSchoolInfo的实例
            {
                // Only the first row read is mapped into the entity.
                if (rdr.Read())
                {
                    info = NodeOfSchoolFromrdr(rdr);
                }
                else
                {
                    info = null;
                }
            }

            return info;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="startRowIndexId">开始索引</param>
        /// <param name="maxNumberRows">每页行数</param>
        /// <returns>一个集合</returns>
        public IList<NodeOfSchoolInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            //数据库实例
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = DatabaseFactory.CreateDatabase();

            //生成一个集合类的实体类
            IList<NodeOfSchoolInfo> list = new List<NodeOfSchoolInfo>();
            // Pages through the shared PE_Common_GetList procedure, newest id first
            // (NodeOfSchoolID descending). The empty filter leaves every row eligible.
            System.Data.Common.DbCommand cmd = database.GetStoredProcCommand("PE_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "NodeOfSchoolID");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(cmd, "@Filter", DbType.String, "");
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_NodeOfSchool");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);

            //从数据库中获得数据
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    // Every row goes through NodeOfSchoolFromrdr, which needs all six columns, and
                    // the "*" column list provides them.
                    list.Add(NodeOfSchoolFromrdr(rdr));
                }
            }

            //在数据库中返回该集合内的记录总数
            m_TotalOfNodeOfSchool = (int)database.GetParameterValue(cmd, "@Total");

            // The list is empty, not null, when the requested page has no rows.
            return list;
        }

        /// <summary>
        /// 获取总数量
        /// </summary>
        /// <returns>一个int</returns>
        public int GetTotalOfNodeOfSchool()
        {
            // Returns 0 until GetList has run on this instance, and afterwards the total from the
            // most recent call.
            return m_TotalOfNodeOfSchool;
        }

        #endregion

        #region tools

        /// <summary>
        /// 返回参数集合
        /// </summary>
        /// <param name="nodeOfSchoolInfo">学校组织结构实体类</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(NodeOfSchoolInfo nodeOfSchoolInfo)
        {
            //参数集合
            Parameters parameters = new Parameters();

            //添加参数
            parameters.AddInParameter("@NodeId", DbType.Int32, nodeOfSchoolInfo.NodeId);
            parameters.AddInParameter("@NodeName", DbType.String, nodeOfSchoolInfo.NodeName);
            parameters.AddInParameter("@Description", DbType.String, nodeOfSchoolInfo.Description);
            parameters.AddInParameter("@ParentId", DbType.Int32, nodeOfSchoolInfo.ParentId);
            // NodeCode is sent as an Int32, which matches the int that NodeOfSchoolFromrdr reads
            // back.
            parameters.AddInParameter("@NodeCode", DbType.Int32, nodeOfSchoolInfo.NodeCode);
            parameters.AddInParameter("@OrderId", DbType.Int32, nodeOfSchoolInfo.OrderId);

            return parameters;
        }

        /// <summary>
        /// 返回实体类
        /// </summary>
        /// <param name="rdr">数据集</param>
        /// <returns>实体类</returns>
        private static NodeOfSchoolInfo NodeOfSchoolFromrdr(NullableDataReader rdr)
        {
            // The reader must expose NodeId, NodeName, Description, ParentId, NodeCode and OrderId
            // by name. Both GetNodeOfSchoolById and GetList select * for this reason.
            NodeOfSchoolInfo nodeOfSchoolInfo = new NodeOfSchoolInfo();
            nodeOfSchoolInfo.NodeId = rdr.GetInt32("NodeId");
            nodeOfSchoolInfo.NodeName = rdr.GetString("NodeName");
            nodeOfSchoolInfo.Description = rdr.GetString("Description");
            nodeOfSchoolInfo.ParentId = rdr.GetInt32("ParentId");
            nodeOfSchoolInfo.NodeCode = rdr.GetInt32("NodeCode");
            nodeOfSchoolInfo.OrderId = rdr.GetInt32("OrderId");

            return nodeOfSchoolInfo;
        }

        /// <summary>
        /// Only GetList writes this field. Because it belongs to one instance,
        /// GetTotalOfNodeOfSchool must be called on the same object.
        /// </summary>
        int m_TotalOfNodeOfSchool;
        #endregion
    }
}

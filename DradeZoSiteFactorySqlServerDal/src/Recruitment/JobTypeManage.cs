/*
 * Keeps job categories in PE_TR_JobType as a parent/child tree, where top-level rows have ParentID
 * 0 and child rows carry their parent's TypeID. Add works out a new TypeID and a per-parent
 * OrderID before inserting, and Update writes whatever the caller supplies. Single reads and small
 * lists go through DBHelper. GetList pages rows through the shared PR_Common_GetList procedure and
 * saves its @Total output in m_TotalOfJobType, so GetTotalOfJobType is only meaningful after a
 * GetList call on the same instance. Three private mappers build JobTypeInfo from reader rows,
 * each filling only the fields its query selects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.SqlServerDal.Recruitment
{
    public class JobTypeManage : IJobTypeManage
    {
        /// <summary>
        /// Row count reported by the paging procedure on the most recent GetList call; it stays 0
        /// until GetList has run on this instance.
        /// </summary>
        int m_TotalOfJobType;

        #region IJobTypeManage 成员
        /// <summary>
        /// 添加职业类别
        /// </summary>
        public bool Add(JobTypeInfo jobTypeInfo)
        {
            // The table does not generate IDs here, so Add overwrites any TypeId and OrderId the
            // caller set. The new TypeID is one above the table's largest. OrderID is one above
            // the largest among rows with the same ParentId, so siblings ordered 1..3 give the new
            // row 4.
            const string sqlStr =
                "INSERT INTO PE_TR_JobType(TypeID,ParentID,TypeName,OrderID) VALUES (@TypeID,@ParentID,@TypeName,@OrderID)";
            //获取最大ID
            jobTypeInfo.TypeId = GetMaxId() + 1;
            //获取最大序号
            jobTypeInfo.OrderId = GetMaxOrderId(jobTypeInfo.ParentId) + 1;
            return DBHelper.ExecuteSql(sqlStr, GetParameters(jobTypeInfo));
        }

        /// <summary>
        /// 更新职业类别
        /// </summary>
        public bool Update(JobTypeInfo jobTypeInfo)
        {
            // The row is found by the caller's TypeId, and OrderID is written as given, so
            // reordering or moving a category under another parent is done entirely by the values
            // on jobTypeInfo.
            const string sqlStr =
                "UPDATE PE_TR_JobType SET ParentID = @ParentID, TypeName = @TypeName, OrderID = @OrderID WHERE TypeID = @TypeID";
            return DBHelper.ExecuteSql(sqlStr, GetParameters(jobTypeInfo));
        }

        /// <summary>
        /// 删除职业类别
        /// </summary>
        public bool Delete(string id)
        {
            //检查并组合正确的ID字符串
            id = DBHelper.ToValidId(id);
            // After ToValidId turns id into a comma-separated list, one statement removes each
            // listed category and every row whose ParentID is in the list. Deleting a parent
            // therefore also deletes its direct children.
            return DBHelper.ExecuteSql("Delete From PE_TR_JobType where TypeID IN (" + id + ") OR ParentID IN (" + id + ")");
        }

       /// <summary>
       /// 根据ID读取一条记录
       /// </summary>
       /// <param name="id">职业ID</param>
       /// <returns>职业资料实体</returns>
       public JobTypeInfo GetJobTypeById(int id)
       {
            // Yields null when no row has this TypeID; the JobTypeInfo created on the next line is
            // replaced on both branches.
            const string sqlStr = "SELECT * FROM PE_TR_JobType WHERE TypeID=@TypeId";
            var jobType = new JobTypeInfo();
           using (var rdr = DBHelper.ExecuteReaderSql(sqlStr, new Parameters("@TypeId",DbType.Int32,id )))
           {
               if (rdr.Read())
               {
                   jobType = ParentTypeFromrdr(rdr);
               }
               else
               {
                   jobType = null;
               }
           }
           return jobType;
       }

       /// <summary>
        /// 获取父级类别
        /// </summary>
        /// <param name="id">责任类别ID</param>
        /// <returns>父级类别</returns>
        public IList<JobTypeInfo> GetParentType(int id)
        {
            // Returns the top-level categories (ParentID 0) ordered by OrderID, leaving out the
            // category whose TypeID is id. The category passed in therefore never appears among
            // the candidates offered as a parent.
            const string sqlStr = "SELECT TypeID,TypeName,ParentID,OrderID FROM PE_TR_JobType WHERE ParentID=0 AND TypeID!=@TypeId ORDER BY OrderID ASC";
            var jobTypeList = new List<JobTypeInfo>();

            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr, new Parameters("@TypeId", DbType.Int32, id)))
            {
                while (rdr.Read())
                {
                    jobTypeList.Add(ParentTypeFromrdr(rdr));
                }
            }
            return jobTypeList;
        }

        /// <summary>
        /// 判断资料是否含有子资料
        /// </summary>
        /// <param name="id">资料ID</param>
        /// <returns>是否含有子资料</returns>
        public bool HasChild(int id)
        {
            const string sqlStr = "SELECT * FROM PE_TR_JobType WHERE ParentID=@TypeId";

            // True when at least one row names id as its ParentID, meaning the category has at
            // least one direct child.
            return DBHelper.ExistsSql(sqlStr, new Parameters("@TypeId", DbType.Int32, id));
        }

        /// <summary>
        /// 根据ParentId获取子类
        /// </summary>
        /// <param name="id">父级类别ID</param>
        /// <returns>特定一个类别下的子类</returns>
        public IList<JobTypeInfo> GetTypeByParentID(int id)
        {
            // Direct children of id in OrderID order; passing 0 returns the top-level categories.
            const string sqlStr = "SELECT * FROM PE_TR_JobType WHERE ParentID=@ParentID ORDER BY OrderID ASC";
            var jobtypeList = new List<JobTypeInfo>();
            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr, new Parameters("@ParentID", DbType.Int32, id)))
            {
                while (rdr.Read())
                {
                    jobtypeList.Add(ParentTypeFromrdr(rdr));
                }
            }

            return jobtypeList;
        }

        /// <summary>
        /// 根据职业ID获取职业信息 
        /// </summary>
        /// <param name="id">需要获取的ID</param>
        /// <param name="parent">是否为最大级</param>
        /// <returns>JobTypeInfo实例化集合</returns>
        public IList<JobTypeInfo> GetTypeSelected(string id, bool parent)
        {
            var jobTypeList = new List<JobTypeInfo>();

            // When parent is false, only rows with a non-zero ParentID among the given IDs are
            // returned, so top-level categories are dropped. When parent is true the ParentID test
            // is removed. Both forms sort by TypeID.
            var sqlStr = "SELECT TypeID,ParentID,TypeName FROM PE_TR_JobType WHERE ParentID!=0 AND TypeID in (" + DBHelper.ToValidId(id) +") ORDER BY TypeID ASC";
            if (parent)
            {
                sqlStr = "SELECT TypeID,ParentID ,TypeName FROM PE_TR_JobType WHERE TypeID in (" + DBHelper.ToValidId(id) + ") ORDER BY TypeID ASC";
            }

            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr))
            {
                while (rdr.Read())
                {
                    // SelectTypeFromrdr is used because these queries do not select OrderID.
                    jobTypeList.Add(SelectTypeFromrdr(rdr));
                }
            }
            return jobTypeList;
        }

        /// <summary>
        /// 读取职业分类列表
        /// </summary>
        public IList<JobTypeInfo> GetList(int startRowIndexId, int maxNumberRows, string parent)
        {
            // Uses the default database from Enterprise Library configuration instead of DBHelper,
            // because the paging procedure's output parameter must be read back.
            var db = DatabaseFactory.CreateDatabase();

            IList<JobTypeInfo> jobTypeList = new List<JobTypeInfo>();

            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "J.OrderID");
            // The self-join in @TableName pairs each row J with its parent T, so every listed row
            // carries the parent's name as ParentName.
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "J.TypeID, J.ParentID, J.TypeName, T.TypeName AS ParentName");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            // The string "All" means no filter. Any other value goes through ToNumber and CLng and
            // is embedded as J.ParentID='n', so only children of that parent are listed.
            if (parent == "All")
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            else
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "J.ParentID='" + DataConverter.CLng(DBHelper.ToNumber(parent)) + "'");
            }
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_JobType J LEFT JOIN  PE_TR_JobType T ON J.ParentID = T.TypeID");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    jobTypeList.Add(JobTypeFromrdr(rdr));
                }
            }

            // ADO.NET fills output parameters only after the reader is closed, which is why @Total
            // is read after the using block.
            m_TotalOfJobType = Convert.ToInt32(db.GetParameterValue(dbCommand, "@Total"));

            return jobTypeList;
        }

        //返回最大职业ID
        public int GetMaxId()
        {
            const string tableName = "PE_TR_JobType";
            const string filed = "TypeID";
            // Largest TypeID in the whole table, as returned by DBHelper.GetMaxId; Add adds 1 to
            // it.
            return DBHelper.GetMaxId(tableName, filed);
        }

        //返回同级别最大顺序号
        public int GetMaxOrderId(int id)
        {
            const string tableName = "PE_TR_JobType";
            const string filed = "OrderID";
            // The where clause limits the search to siblings under ParentID id, so OrderID
            // numbering restarts under each parent.
            string where = "ParentID='" + id + "'";
            return DBHelper.GetMaxId(tableName, filed, where);
        }

        /// <summary>
        /// 获取专业分类总数
        /// </summary>
        /// <returns>专业分类总数</returns>
        public int GetTotalOfJobType()
        {
            // Returns the total saved by the last GetList call, not a fresh count.
            return m_TotalOfJobType;
        }
        #endregion

        /// <summary>
        /// The four names match the placeholders in both the INSERT and the UPDATE, so Add and
        /// Update share this one parameter set.
        /// </summary>
        private static Parameters GetParameters(JobTypeInfo jobTypeInfo)
        {
            var parms = new Parameters();
            parms.AddInParameter("@TypeID", DbType.Int32, jobTypeInfo.TypeId);
            parms.AddInParameter("@ParentID", DbType.Int32, jobTypeInfo.ParentId);
            parms.AddInParameter("@TypeName", DbType.String, jobTypeInfo.TypeName);
            parms.AddInParameter("@OrderID", DbType.Int32, jobTypeInfo.OrderId);
            return parms;
        }

        /// <summary>
        /// 创建职业类型实例类
        /// </summary>
        /// <param name="rdr">记录指针</param>
        /// <returns>JobTypeInfo实例类</returns>
        private static JobTypeInfo JobTypeFromrdr(NullableDataReader rdr)
        {
            // Reads the ParentName column, which only GetList's joined query supplies.
            return new JobTypeInfo
                                  {
                                      TypeId = rdr.GetInt32("TypeID"),
                                      ParentId = rdr.GetInt32("ParentID"),
                                      TypeName = rdr.GetString("TypeName"),
                                      ParentName = rdr.GetString("ParentName")
                                  };
        }

        /// <summary>
        /// 创建父级职业类型实例类
        /// </summary>
        /// <param name="rdr">记录指针</param>
        /// <returns>JobTypeInfo实例类</returns>
        private static JobTypeInfo ParentTypeFromrdr(NullableDataReader rdr)
        {
            // Needs OrderID, which the queries in GetJobTypeById, GetParentType and
            // GetTypeByParentID all return.
            var jobTypeInfo = new JobTypeInfo
                                  {
                                      TypeId = rdr.GetInt32("TypeID"),
                                      TypeName = rdr.GetString("TypeName"),
                                      ParentId = rdr.GetInt32("ParentID"),
                                      OrderId = rdr.GetInt32("OrderID")
                                  };

            return jobTypeInfo;
        }

        /// <summary>
        /// 创建选中职业类型实例类
        /// </summary>
        /// <param name="rdr">记录指针</param>
        /// <returns>JobTypeInfo实例类</returns>
        private static JobTypeInfo SelectTypeFromrdr(NullableDataReader rdr)
        {
            // PTID joins the parent and own IDs with a bar: ParentID 3 and TypeID 12 give "3|12".
            return new JobTypeInfo
            {
                TypeId = rdr.GetInt32("TypeID"),
                PTID = rdr.GetInt32("ParentID") + "|" + rdr.GetInt32("TypeID"),
                TypeName = rdr.GetString("TypeName"),
            };
        }
    }
}

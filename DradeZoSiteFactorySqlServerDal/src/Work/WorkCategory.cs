/*
 * Stores and reads work categories in PE_WorkCategory, and their links to custom forms in
 * PE_WorkCategoryCustomForm, for the IWorkCategory contract. Every method makes its own DBHelper
 * call with named parameters and keeps no state between calls. New rows in both tables get their
 * ID from the current largest ID plus one, and that ID is written back onto the passed object
 * before the insert. Rows read back are mapped by the two public FromDateReader helpers.
 * Single-row lookups return an object built with the true argument when nothing matches.
 */
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Work;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.SqlServerDal.Work
{
    public class WorkCategory : IWorkCategory
    {
        /// <summary>
        /// 添加一个工作内容
        /// </summary>
        public bool Add(WorkCategoryInfo workCategoryInfo)
        {
            // The new ID is DBHelper's largest existing ID plus one, e.g. 8 when the largest is 7.
            // It is stored on workCategoryInfo so the caller can read it after Add, even if the
            // insert then reports failure.
            workCategoryInfo.Id = DBHelper.GetMaxId("PE_WorkCategory", "ID") + 1;
            string sql = "INSERT INTO PE_WorkCategory (ID,ParentID,OrderID,Name,Description,FlowId)" +
                             "VALUES(@ID,@ParentID,@OrderID,@Name,@Description,@FlowId)";
            var parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, workCategoryInfo.Id);
            parms.AddInParameter("@ParentID", DbType.Int32, workCategoryInfo.ParentId);
            parms.AddInParameter("@OrderID", DbType.Int32, workCategoryInfo.OrderId);
            parms.AddInParameter("@Name", DbType.String, workCategoryInfo.Name);
            parms.AddInParameter("@Description", DbType.String, workCategoryInfo.Description);
            parms.AddInParameter("@FlowId", DbType.Int32, workCategoryInfo.FlowId);

            // The result is whatever DBHelper.ExecuteSql reports for the insert.
            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 删除一个工作内容
        /// </summary>
        public bool Delete(int id)
        {
            // Only the category row with this ID is deleted. Rows whose ParentID points to it stay
            // in place. Its bindings in PE_WorkCategoryCustomForm are left alone here and are
            // removed by DeleteBoundCustomForm.
            string sql = "DELETE FROM PE_WorkCategory WHERE ID=@ID";
            var parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, id);

            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 删除与工作内容捆绑的自定义表单
        /// </summary>
        public bool DeleteBoundCustomForm(int workCateoryId)
        {
            // Deletes every custom form binding of the given category at once, not a single
            // binding.
            string sql = "DELETE FROM PE_WorkCategoryCustomForm WHERE WorkCategoryID=@WorkCategoryID";
            var parms = new Parameters();
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, workCateoryId);
            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 获取绑定自定义表单列表
        /// </summary>
        public IList<WorkCategoryCustomFormInfo> GetBoundCustomFormList(int workCateoryId)
        {
            // Returns an empty list rather than null when the category has no bound forms. No
            // ORDER BY is given, so row order is left to the database.
            IList<WorkCategoryCustomFormInfo> list = new List<WorkCategoryCustomFormInfo>();
            const string sql = "SELECT * FROM PE_WorkCategoryCustomForm WHERE WorkCategoryID=@WorkCategoryID";
            var parms = new Parameters();
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, workCateoryId);
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                while (dr.Read())
                {
                    list.Add(WorkCategoryCustomFormInfoFromDateReader(dr));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取绑定自定义表单
        /// </summary>
        public WorkCategoryCustomFormInfo GetBoundCustomForm(int workCateoryId, int customFormId)
        {
            // Starts with the placeholder built from the true argument, so a missing pair returns
            // it instead of null.
            var info = new WorkCategoryCustomFormInfo(true);
            // Both IDs must match, so one category and form pair yields at most the single row
            // read below.
            const string sql =
                "SELECT * FROM PE_WorkCategoryCustomForm WHERE WorkCategoryID=@WorkCategoryID AND CustomFormID=@CustomFormID";
            var parms = new Parameters();
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, workCateoryId);
            parms.AddInParameter("@CustomFormID", DbType.Int32, customFormId);
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                if (dr.Read())
                {
                    info = WorkCategoryCustomFormInfoFromDateReader(dr);
                }
            }
            return info;
        }

        /// <summary>
        /// 添加自定义表单到工作内容捆绑关系
        /// </summary>
        public bool AddBoundCustomForm(WorkCategoryCustomFormInfo workCategoryCustomFormInfo)
        {
            // Uses the same largest-plus-one ID rule as Add, applied to the binding table, with
            // the ID written onto the passed object first.
            workCategoryCustomFormInfo.Id = DBHelper.GetMaxId("PE_WorkCategoryCustomForm", "ID") + 1;
            string sql = "INSERT INTO PE_WorkCategoryCustomForm (ID,CustomFormId,WorkCategoryId,TemplateOfAdmin," +
                             "TemplateOfUser,TemplateOfAdminView)VALUES(@ID,@CustomFormId,@WorkCategoryId,@TemplateOfAdmin," +
                             "@TemplateOfUser,@TemplateOfAdminView)";
            var parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, workCategoryCustomFormInfo.Id);
            parms.AddInParameter("@CustomFormId", DbType.Int32, workCategoryCustomFormInfo.CustomFormId);
            parms.AddInParameter("@WorkCategoryId", DbType.Int32, workCategoryCustomFormInfo.WorkCategoryId);
            parms.AddInParameter("@TemplateOfAdmin", DbType.String, workCategoryCustomFormInfo.TemplateOfAdmin);
            parms.AddInParameter("@TemplateOfUser", DbType.String, workCategoryCustomFormInfo.TemplateOfUser);
            parms.AddInParameter("@TemplateOfAdminView", DbType.String, workCategoryCustomFormInfo.TemplateOfAdminView);
            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 更新一个工作内容
        /// </summary>
        public bool Update(WorkCategoryInfo workCategoryInfo)
        {
            // ID appears only in the WHERE clause, so an update never changes a category's key. If
            // no row has that ID nothing changes, and the result is whatever ExecuteSql reports.
            string sql = "UPDATE PE_WorkCategory SET ParentID=@ParentID,OrderID=@OrderID," +
                             "Name=@Name,Description=@Description,FlowId=@FlowId WHERE ID=@ID";
            var parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, workCategoryInfo.Id);
            parms.AddInParameter("@ParentID", DbType.Int32, workCategoryInfo.ParentId);
            parms.AddInParameter("@OrderID", DbType.Int32, workCategoryInfo.OrderId);
            parms.AddInParameter("@Name", DbType.String, workCategoryInfo.Name);
            parms.AddInParameter("@Description", DbType.String, workCategoryInfo.Description);
            parms.AddInParameter("@FlowId", DbType.Int32, workCategoryInfo.FlowId);
            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 通过Id获取一个工作内容
        /// </summary>
        public WorkCategoryInfo GetWorkCategoryById(int id)
        {
            // This placeholder is returned unchanged when no row has the given ID.
            var info = new WorkCategoryInfo(true);
            string sql = "SELECT * FROM PE_WorkCategory WHERE ID=@ID";
            var parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, id);

            using (NullableDataReader dr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                if (dr.Read())
                {
                    info = WorkCategoryInfoFromDateReader(dr);
                }
            }
            return info;
        }

        /// <summary>
        /// 通过父ID列出工作内容
        /// </summary>
        public IList<WorkCategoryInfo> GetWorkCategoryListByParentId(int parentId)
        {
            IList<WorkCategoryInfo> list = new List<WorkCategoryInfo>();
            // Returns only direct children of parentId, not deeper descendants. Order is left to
            // the database since no ORDER BY is given.
            string sql = "SELECT * FROM PE_WorkCategory WHERE ParentID=@ParentID";
            var parms = new Parameters();
            parms.AddInParameter("@ParentID", DbType.Int32, parentId);
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                while (dr.Read())
                {
                    list.Add(WorkCategoryInfoFromDateReader(dr));
                }
            }
            return list;
        }

        #region 从数据阅读器返回相关的实体类

        /// <summary>
        /// 从数据阅读器返回一个工作内容与自定义表单实体类
        /// </summary>
        public WorkCategoryCustomFormInfo WorkCategoryCustomFormInfoFromDateReader(NullableDataReader dr)
        {
            // Maps the current row of a PE_WorkCategoryCustomForm reader by column name. The
            // caller must have advanced the reader with a successful Read.
            var info = new WorkCategoryCustomFormInfo();
            info.Id = dr.GetInt32("ID");
            info.CustomFormId = dr.GetInt32("CustomFormId");
            info.WorkCategoryId = dr.GetInt32("WorkCategoryId");
            info.TemplateOfAdmin = dr.GetString("TemplateOfAdmin");
            info.TemplateOfUser = dr.GetString("TemplateOfUser");
            info.TemplateOfAdminView = dr.GetString("TemplateOfAdminView");
            return info;
        }

        /// <summary>
        /// 从数据阅读器返回一个工作内容的实体类
        /// </summary>
        public WorkCategoryInfo WorkCategoryInfoFromDateReader(NullableDataReader dr)
        {
            // Maps the current row of a PE_WorkCategory reader the same way. These column names
            // must match those written by Add and Update.
            var info = new WorkCategoryInfo();
            info.Id = dr.GetInt32("ID");
            info.Name = dr.GetString("Name");
            info.OrderId = dr.GetInt32("OrderID");
            info.ParentId = dr.GetInt32("ParentID");
            info.Description = dr.GetString("Description");
            info.FlowId = dr.GetInt32("FlowID");
            return info;
        }

        #endregion
    }
}

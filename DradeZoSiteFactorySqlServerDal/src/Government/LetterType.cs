/*
 * Manages letter types in PE_GV_LetterType: adding and updating through stored procedures,
 * deleting, single lookups, a name check and a paged list. GetList runs PR_Common_GetList with no
 * filter and keeps its @Total output in m_TotalOfLetterType, which GetTotalOfLetterType returns.
 * Delete removes a type and also every PE_GV_Letters row carrying that type, in one batch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 政务信件类型数据访问
    /// </summary>
    public class LetterType : ILetterType
    {
        //记录数集。
        private int m_TotalOfLetterType;

        #region 实现ILetterType接口
        /// <summary>
        /// 添加政务信件类型
        /// </summary>
        /// <param name="letterTypeInfo">政务信件类型实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Add(LetterTypeInfo letterTypeInfo)
        {
            // The ID comes from GetNewId and is stored in the entity before GetParameters reads
            // it, so the caller sees the assigned LetterTypeId afterwards.
            int letterTypeId = GetNewId();
            letterTypeInfo.LetterTypeId = letterTypeId;
            return DBHelper.ExecuteProc("PR_GV_LetterType_Add", GetParameters(letterTypeInfo));
        }

        public int GetNewId()
        {
            // One more than the value DBHelper.GetMaxId gives for the LetterTypeId column. Calling
            // this alone writes nothing, so the number is stored only when Add's procedure runs.
            return DBHelper.GetMaxId("PE_GV_LetterType", "LetterTypeId") + 1;
        }

        /// <summary>
        /// 更新政务信件类型
        /// </summary>
        /// <param name="letterTypeInfo">政务信件类型实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Update(LetterTypeInfo letterTypeInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_LetterType_Update", GetParameters(letterTypeInfo));
        }

        /// <summary>
        /// 根据政务信件类型ID删除一个政务信件类型
        /// </summary>
        /// <param name="id">政务信件类型ID</param>
        /// <returns>true成功    false失败</returns>
        public bool Delete(int id)
        {
            // Two statements in one batch share @LetterTypeId. The type row is deleted first, then
            // every letter in PE_GV_Letters with that type, so deleting a type also deletes its
            // letters.
            return DBHelper.ExecuteSql("Delete From PE_GV_LetterType where LetterTypeId = @LetterTypeId;" + "Delete From PE_GV_Letters Where LetterTypeId = @LetterTypeId",
                                       new Parameters("@LetterTypeId", DbType.Int32, id));
        }

        /// <summary>
        /// 获取一个政务信件类型
        /// </summary>
        /// <param name="id">政务信件类型ID</param>
        /// <returns>政务信件类型实体</returns>
        public LetterTypeInfo GetLetterTypeById(int id)
        {
            LetterTypeInfo letterTypeInfo = new LetterTypeInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_LetterType WHERE LetterTypeId=@LetterTypeId",
                                                                      new Parameters("@LetterTypeId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    letterTypeInfo = LetterTypeFromrdr(rdr);
                }
                else
                {
                    // With no matching row, the LetterTypeInfo(true) constructor supplies the
                    // result, so callers never receive null.
                    letterTypeInfo = new LetterTypeInfo(true);

                }
            }

            return letterTypeInfo;
        }

        /// <summary>
        /// 获取政务信件类型记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <returns>记录集</returns>
        public IList<LetterTypeInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<LetterTypeInfo> listLetterTypeInfo = new List<LetterTypeInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Sorted by LetterTypeID descending with an empty filter, so every type is paged.
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "LetterTypeID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_LetterType");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listLetterTypeInfo.Add(LetterTypeFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, because output parameters are filled only once
            // the reader is closed. GetTotalOfLetterType returns this value.
            m_TotalOfLetterType = (Int32)database.GetParameterValue(dbCommand, "@Total");
            return listLetterTypeInfo;
        }

        /// <summary>
        /// 获取政务信件类型的记录总数
        /// </summary>
        /// <returns>记录总数</returns>
        public int GetTotalOfLetterType()
        {
            return m_TotalOfLetterType;
        }
        #endregion

        //得到参数集实体
        private static Parameters GetParameters(LetterTypeInfo letterTypeInfo)
        {
            Parameters parameters = new Parameters();
            // Only the ID and the name are sent; the Add and Update procedures both receive this
            // same pair.
            parameters.AddInParameter("@LetterTypeId", DbType.Int32, letterTypeInfo.LetterTypeId);
            parameters.AddInParameter("@LetterTypeName", DbType.String, letterTypeInfo.LetterTypeName);
            return parameters;
        }

        private static LetterTypeInfo LetterTypeFromrdr(NullableDataReader rdr)
        {
            LetterTypeInfo letterTypeInfo = new LetterTypeInfo();
            letterTypeInfo.LetterTypeId = rdr.GetInt32("LetterTypeId");
            letterTypeInfo.LetterTypeName = rdr.GetString("LetterTypeName");
            return letterTypeInfo;
        }

        /// <summary>
        /// 检查信箱名称是否存在
        /// </summary>
        /// <returns>true存在    false不存在</returns>
        public bool IsExistTypeName(string letterTypeName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@LetterTypeName", DbType.String, letterTypeName);
            // Matches the whole name for equality through a parameter. The true or false outcome
            // comes from DBHelper.ExistsSql applied to the COUNT(*) result.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_LetterType WHERE LetterTypeName = @LetterTypeName", parameters);
        }

        /// <summary>
        /// 根据信箱Id返回信箱名称
        /// </summary>
        /// <param name="letterId">信箱Id</param>
        /// <returns>信箱名称</returns>
        public string GetNameById(int letterId)
        {
            string letterBoxName = string.Empty;
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@LetterTypeId", DbType.Int32, letterId);
            // Despite its name, letterId is matched against the LetterTypeId column.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT LetterTypeName FROM PE_GV_LetterType WHERE LetterTypeId = @LetterTypeId", parameters))
            {
                // If several rows match, the last one read wins. If none match, the empty string
                // set at the start is returned.
                while (rdr.Read())
                {
                    letterBoxName = rdr.GetString("LetterTypeName");
                }
            }
            return letterBoxName;
        }
    }
}

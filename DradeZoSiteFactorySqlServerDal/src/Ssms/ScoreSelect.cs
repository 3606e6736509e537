/*
 * Stores saved score-query definitions as ScoreSelectInfo rows in PE_SS_ScoreSelect. getParms
 * serializes the whole info object into the SelectCondition column, alongside SelectID, SelectName
 * and Owner. ScoreSelectFromrdr deserializes that text back, then overwrites the id, name and
 * owner with the column values. GetList pages through PR_Common_GetList and keeps the reported
 * total in an instance field that getTotal returns, so getTotal must follow a GetList call on the
 * same instance.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Ssms;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class ScoreSelect : IScoreSelect
    {
        /// <summary>
        /// Total row count from the latest GetList on this instance. It is 0 until GetList runs.
        /// </summary>
        private int m_TotalOfScoreSelect;//set in GetList
        /// <summary>
        ///  增加一条数据
        /// </summary>
        public bool Add(ScoreSelectInfo info)
        {
            // The new id is the current maximum SelectID plus one. It is set before getParms runs,
            // so the serialized condition carries it too.
            info.SelectID = this.GetMaxID() + 1;
            Parameters param = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_ScoreSelect_Add", param);

        }
        /// <summary>
        ///  更新一条数据
        /// </summary>
        public bool Update(ScoreSelectInfo info)
        {
            Parameters param = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_ScoreSelect_Update", param);
        }
        public bool Delete(string condition)
        {
            // condition is a comma-separated id list. It goes through DBHelper.ToValidId before it
            // is placed in the IN list.
            string sql = @" DELETE PE_SS_Scoreselect WHERE Selectid IN ("
                              + DBHelper.ToValidId(condition) + ")";
            return DBHelper.ExecuteSql(sql);
        }
        /// <summary>
        /// 获取信息列表  
        /// </summary>
        public IList<ScoreSelectInfo> GetList(int startRowIndexId, int maxNumberRows, string owner)
        {
            Database database = DatabaseFactory.CreateDatabase();
            List<ScoreSelectInfo> list = new List<ScoreSelectInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "SelectId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_ScoreSelect");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            if (!string.IsNullOrEmpty(owner))
            { 
                // The owner text is quoted into the filter with each single quote doubled, so ab'c
                // becomes 'ab''c'. An empty or null owner adds no filter.
                database.AddInParameter(dbCommand, "@Filter", DbType.String, " Owner ='" + owner.Replace("'", "''") + "'");
            }
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    list.Add(ScoreSelectFromrdr(reader));
                }
            }
            // Read after the reader is disposed, because output parameters are filled once the
            // reader closes.
            m_TotalOfScoreSelect = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        //获取最大的ID 
        public int GetMaxID()
        {
            return DBHelper.GetMaxId("PE_SS_ScoreSelect", "SelectID");
        }
        //根据ID 获取一个Model
        public ScoreSelectInfo GetInfoByID(int selectID)
        {
            Parameters parameters = new Parameters("@id", DbType.Int32, selectID);
            ScoreSelectInfo obj = new ScoreSelectInfo();
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SS_Scoreselect WHERE Selectid=@id", parameters))
            {
                // With no matching row the default ScoreSelectInfo is returned; with several
                // matching rows, the last one read is returned.
                while (reader.Read())
                {
                    obj = ScoreSelectFromrdr(reader);
                }
            }
            return obj;
        }

        //列表中总记录数
        public int getTotal()
        {
            return m_TotalOfScoreSelect;
        }

        //生成需要的Parameters
        private Parameters getParms(ScoreSelectInfo info)
        {
            DradeZo.Framework.Common.Serialize<ScoreSelectInfo> serialize = new DradeZo.Framework.Common.Serialize<ScoreSelectInfo>();
            serialize.SerializeField(info);
            Parameters param = new Parameters();
            param.AddInParameter("@SelectID",DbType.Int32, info.SelectID);
            param.AddInParameter("@SelectName", DbType.String, info.SelectName);
            // SelectCondition holds the serialized form of the whole info object, including the
            // SelectID set before this call.
            param.AddInParameter("@SelectCondition", DbType.String, serialize.SerializeField(info));
            param.AddInParameter("@Owner", DbType.String, info.Owner);
            return param;
        }

        /// <summary>
        /// 获取Model
        /// </summary> 
        private ScoreSelectInfo ScoreSelectFromrdr(NullableDataReader rdr)
        {
            string message = rdr.GetString("SelectCondition");
            Serialize<ScoreSelectInfo> serialize = new Serialize<ScoreSelectInfo>();
            // The deserialized object supplies every other field. The three columns read next take
            // precedence for id, name and owner.
            ScoreSelectInfo obj = serialize.DeserializeField(message);
            obj.SelectID = rdr.GetInt32("SelectID");
            obj.SelectName  = rdr.GetString("SelectName");
            obj.Owner  = rdr.GetString("Owner");
            return obj;
        }
    }
}

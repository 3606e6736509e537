/*
 * Maintains the rows of PE_SS_Purview, each of which links an admin name to an id whose kind is
 * given by IdType, and answers lookups over them. Add assigns a new PurviewId from GetMaxId and
 * then passes the four GetParameters values to a stored procedure. Delete removes every entry for
 * an id-and-type pair. The lookup methods build typed parameters, then join, map or keep the last
 * value read from the matching rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 数据接口层权限数据访问
    /// </summary>
    public class Purview : IPurview
    {
        #region IPurview 成员

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="purviewInfo">权限实体类</param>
        /// <returns>一个布尔值</returns>
        public bool Add(PurviewInfo purviewInfo)
        {
            //向数据库中添加数据信息
            Parameters parameters = new Parameters();

            //生成新的Id，并添加到purviewInfo
            int newId = GetMaxId() + 1;
            // The new id must be stored on purviewInfo before GetParameters reads it, so this
            // assignment has to come first. For example, if GetMaxId returns 40, the entry gets
            // PurviewId 41.
            purviewInfo.PurviewId = newId;
            parameters.AddInParameter("@PurviewId", DbType.Int32, purviewInfo.PurviewId);
            //存储过程
            return DBHelper.ExecuteProc("PR_Ssms_Purview_Add", GetParameters(purviewInfo));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ssmsId">编号</param>
        /// <param name="idType">ID类别</param>
        /// <returns>一个布尔值</returns>
        public bool Delete(int ssmsId,int idType)
        {
            //删除
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SsmsId", DbType.Int32, ssmsId);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            // Removes the entries of every admin for this id and type, not the entry of one admin
            // only.
            return DBHelper.ExecuteSql("DELETE FROM PE_SS_Purview WHERE SsmsId = @SsmsId AND IdType = @IdType", parameters);
        }

        #endregion

        #region tools

        /// <summary>
        ///  返回参数集合
        /// </summary>
        /// <param name="purviewInfo">权限实体类</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(PurviewInfo purviewInfo)
        {
            //参数集合
            Parameters parameters = new Parameters();
            //添加参数
            parameters.AddInParameter("@PurviewId", DbType.Int32, purviewInfo.PurviewId);
            parameters.AddInParameter("@AdminName", DbType.String, purviewInfo.AdminName);
            parameters.AddInParameter("@SsmsId", DbType.Int32, purviewInfo.SsmsId);
            parameters.AddInParameter("@IdType", DbType.Int32, purviewInfo.IdType);
            return parameters;
        }

        /// <summary>
        /// 返回实体类
        /// </summary>
        /// <param name="rdr">数据集</param>
        /// <returns>实体类</returns>
        private static PurviewInfo TestFromrdr(NullableDataReader rdr)
        {
            PurviewInfo purviewInfo = new PurviewInfo();
            purviewInfo.PurviewId = rdr.GetInt32("PurviewId");
            purviewInfo.AdminName = rdr.GetString("AdminName");
            purviewInfo.SsmsId = rdr.GetInt32("SsmsId");
            purviewInfo.IdType = rdr.GetInt32("IdType");
            return purviewInfo;
        }
        #endregion

        /// <summary>
        /// 查找最大Id
        /// </summary>
        public int GetMaxId()
        {
            // Add adds one to this value to produce the next PurviewId.
            return DBHelper.GetMaxId("PE_SS_Purview", "PurviewID");
        }

        /// <summary>
        /// 查找指定权限的所有管理员名称
        /// </summary>
        /// <param name="idType">权限分类</param>
        /// <param name="ssmsId">id</param>
        /// <returns>管理员名称</returns>
        public string GetAdminNameById(int idType, int ssmsId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            parameters.AddInParameter("@SsmsId", DbType.Int32, ssmsId);
            string adminName = string.Empty;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT AdminName FROM PE_SS_Purview WHERE IdType = @IdType AND SsmsId = @SsmsId", parameters))
            {
                while (rdr.Read())
                {
                    // Each name is followed by one space, so rows "a" and "b" build "a b ".
                    adminName = adminName + rdr.GetString("AdminName") + " ";
                }
            }
            // Cuts the final space, leaving "a b" in that example. The check is required: with no
            // rows, Substring(0, -1) on an empty string would throw ArgumentOutOfRangeException.
            if (!String.IsNullOrEmpty(adminName))
            {
                adminName = adminName.Substring(0, adminName.Length - 1);
            }
            return adminName;
        }

        /// <summary>
        /// 查找指定的权限是否存在
        /// </summary>
        /// <param name="adminName">管理员名称</param>
        /// <param name="idType">权限分类</param>
        /// <param name="ssmsId">id</param>
        /// <returns>是不是存在</returns>
        public bool IsExist(string adminName, int idType, int ssmsId)
        {
            // All spaces are removed before matching, so "a b" is looked up as "ab". A null
            // adminName throws at this call.
            adminName = adminName.Replace(" ", "");
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@AdminName", DbType.String, adminName);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            parameters.AddInParameter("@SsmsId", DbType.Int32,ssmsId);

            return DBHelper.ExistsSql("SELECT * FROM PE_SS_Purview WHERE AdminName = @AdminName AND IdType = @IdType AND SsmsId = @SsmsId", parameters);
        }
        /// <summary>
        /// 查找指定的权限
        /// </summary>
        /// <param name="adminName">管理员名称</param>
        /// <returns>权限编号与权限分类的字典</returns>
        public Dictionary<int,int> GetDicPurviewBy(string adminName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@AdminName", DbType.String, adminName);
            Dictionary<int, int> dicPurview = new Dictionary<int, int>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SS_Purview WHERE AdminName = @AdminName", parameters))
            {
                while (rdr.Read())
                {
                    // Keyed by PurviewID with IdType as the value. An admin with no entries gets
                    // an empty dictionary.
                    dicPurview.Add(rdr.GetInt32("PurviewID"), rdr.GetInt32("IdType"));
                }
            }
            return dicPurview;
        }
        /// <summary>
        /// 根据权限编号，权限分类查找相应的id
        /// </summary>
        /// <param name="purviewId">权限编号</param>
        /// <param name="idType">权限分类</param>
        /// <returns>id</returns>
        public int GetSsmsIdBy(int purviewId, int idType)
        {
            // Stays 0 when no entry matches both the purview id and the type. If several rows
            // match, the last one read wins.
            int SsmsId = 0;
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PurviewId", DbType.Int32, purviewId);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);      
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SsmsId FROM PE_SS_Purview WHERE PurviewId=@PurviewId AND IdType = @IdType", parameters))
            {
                while (rdr.Read())
                {
                   SsmsId=rdr.GetInt32("SsmsId");
                }
            }
            return SsmsId;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 上传文件（PE_Files）及文件与信息的关系（PE_InfoFilesRelation）的数据访问
    /// </summary>
    public class Files : IFiles
    {
        private int m_CountNumber;

        #region IFiles 成员

        /// <summary>
        /// 记下一个上传的文件，并把它的ID写回 fileInfo.Id
        /// </summary>
        public bool Add(AttachFileInfo fileInfo)
        {
            Parameters parms = new Parameters("@Name", DbType.String, fileInfo.Name);
            parms.AddInParameter("@Path", DbType.String, fileInfo.Path);
            parms.AddInParameter("@Size", DbType.Int64, fileInfo.Size);
            parms.AddInParameter("@UserName", DbType.String, fileInfo.UserName);
            parms.AddInParameter("@FileType", DbType.String, fileInfo.FileType);
            parms.AddInParameter("@UploadTime", DbType.DateTime, fileInfo.UploadTime == DateTime.MinValue ? DateTime.Now : fileInfo.UploadTime);
            fileInfo.Id = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("INSERT INTO PE_Files(Name, Path, Size, UserName, FileType, UploadTime) VALUES(@Name, @Path, @Size, @UserName, @FileType, @UploadTime) SELECT @@IDENTITY", parms));
            return fileInfo.Id > 0;
        }

        /// <summary>
        /// 分页取得上传的文件，按ID倒序；userName、fileType、keyword 为空时不按它筛选，fileType 为 Image 时取图片文件
        /// </summary>
        public IList<AttachFileInfo> GetUserFiles(int startRowIndexId, int maxNumberRows, string userName, string fileType, string keyword)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(userName))
            {
                filters.Add("UserName='" + userName.Replace("'", "''") + "'");
            }
            if (fileType == "Image")
            {
                // 上传时文件类型记为“扩展名文件”
                filters.Add("FileType IN (N'jpg文件', N'jpeg文件', N'jpe文件', N'gif文件', N'png文件', N'bmp文件')");
            }
            else if (!string.IsNullOrEmpty(fileType))
            {
                filters.Add("FileType='" + fileType.Replace("'", "''") + "'");
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                filters.Add("Name LIKE '%" + DBHelper.FilterBadChar(keyword).Replace("'", "''") + "%'");
            }
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(command, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(command, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(command, "@SortColumn", DbType.String, "ID");
            db.AddInParameter(command, "@StrColumn", DbType.String, "*");
            db.AddInParameter(command, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(command, "@Filter", DbType.String, string.Join(" AND ", filters.ToArray()));
            db.AddInParameter(command, "@TableName", DbType.String, "PE_Files");
            db.AddOutParameter(command, "@Total", DbType.Int32, 0);
            IList<AttachFileInfo> list = new List<AttachFileInfo>();
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (rdr.Read())
                {
                    AttachFileInfo info = new AttachFileInfo();
                    info.Id = rdr.GetInt32("ID");
                    info.Name = rdr.GetString("Name");
                    info.Path = rdr.GetString("Path");
                    info.Size = (long)rdr.GetDecimal("Size");
                    info.UserName = rdr.GetString("UserName");
                    info.FileType = rdr.GetString("FileType");
                    info.UploadTime = rdr.GetNullableDateTime("UploadTime") ?? DateTime.MinValue;
                    list.Add(info);
                }
            }
            m_CountNumber = (int)db.GetParameterValue(command, "@Total");
            return list;
        }

        /// <summary>
        /// 上一次 GetUserFiles 的文件总数
        /// </summary>
        public int GetCountNumber()
        {
            return m_CountNumber;
        }

        /// <summary>
        /// 记下一个文件属于某信息
        /// </summary>
        public bool AddInfoFilesRelation(int infoId, int relationType, string filePath)
        {
            Parameters parms = new Parameters("@InfoID", DbType.Int32, infoId);
            parms.AddInParameter("@RelationType", DbType.Int32, relationType);
            parms.AddInParameter("@FilePath", DbType.String, filePath);
            if (DBHelper.ExistsSql("SELECT InfoID FROM PE_InfoFilesRelation WHERE InfoID=@InfoID AND RelationType=@RelationType AND FilePath=@FilePath", parms))
            {
                return true;
            }
            return DBHelper.ExecuteSql("INSERT INTO PE_InfoFilesRelation(InfoID, RelationType, FilePath) VALUES(@InfoID, @RelationType, @FilePath)", parms);
        }

        /// <summary>
        /// 删除某信息的所有文件关系
        /// </summary>
        public bool DeleteInfoFilesRelation(int infoId, int relationType)
        {
            Parameters parms = new Parameters("@InfoID", DbType.Int32, infoId);
            parms.AddInParameter("@RelationType", DbType.Int32, relationType);
            return DBHelper.ExecuteSql("DELETE FROM PE_InfoFilesRelation WHERE InfoID=@InfoID AND RelationType=@RelationType", parms);
        }

        /// <summary>
        /// 某信息的文件
        /// </summary>
        public IList<string> GetInfoFilesRelationList(int infoId, int relationType)
        {
            Parameters parms = new Parameters("@InfoID", DbType.Int32, infoId);
            parms.AddInParameter("@RelationType", DbType.Int32, relationType);
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT FilePath FROM PE_InfoFilesRelation WHERE InfoID=@InfoID AND RelationType=@RelationType ORDER BY FilePath", parms))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetString("FilePath"));
                }
            }
            return list;
        }

        #endregion
    }
}

using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:内容的阅读权限与收费（PE_ContentPermission）
    /// </summary>
    public class PermissionContent : IPermissionContent
    {
        #region IPermissionContent 成员

        public ContentPermissionInfo GetContentPermissionInfoById(int generalId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_ContentPermission WHERE GeneralID = @GeneralID",
                new Parameters("@GeneralID", DbType.Int32, generalId)))
            {
                if (!rdr.Read())
                {
                    return null;
                }
                var info = new ContentPermissionInfo();
                info.GeneralId = rdr.GetInt32("GeneralID");
                info.PermissionType = rdr.GetInt32("PermissionType");
                info.ArrGroupId = rdr.GetString("ArrGroupID");
                info.InfoPoint = rdr.GetInt32("InfoPoint");
                info.ChargeType = rdr.GetInt32("ChargeType");
                info.PitchTime = rdr.GetInt32("PitchTime");
                info.ReadTimes = rdr.GetInt32("ReadTimes");
                info.DividePercent = rdr.GetInt32("DividePercent");
                return info;
            }
        }

        public bool Save(ContentPermissionInfo contentPermissionInfo)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, contentPermissionInfo.GeneralId);
            DBHelper.ExecuteSql("DELETE FROM PE_ContentPermission WHERE GeneralID = @GeneralID", parameters);
            parameters.AddInParameter("@PermissionType", DbType.Int32, contentPermissionInfo.PermissionType);
            parameters.AddInParameter("@ArrGroupID", DbType.String, contentPermissionInfo.ArrGroupId);
            parameters.AddInParameter("@InfoPoint", DbType.Int32, contentPermissionInfo.InfoPoint);
            parameters.AddInParameter("@ChargeType", DbType.Int32, contentPermissionInfo.ChargeType);
            parameters.AddInParameter("@PitchTime", DbType.Int32, contentPermissionInfo.PitchTime);
            parameters.AddInParameter("@ReadTimes", DbType.Int32, contentPermissionInfo.ReadTimes);
            parameters.AddInParameter("@DividePercent", DbType.Int32, contentPermissionInfo.DividePercent);
            return DBHelper.ExecuteSql("INSERT INTO PE_ContentPermission (GeneralID, PermissionType, ArrGroupID, InfoPoint, ChargeType, PitchTime, "
                + "ReadTimes, DividePercent) VALUES (@GeneralID, @PermissionType, @ArrGroupID, @InfoPoint, @ChargeType, @PitchTime, @ReadTimes, @DividePercent)",
                parameters);
        }

        #endregion
    }
}

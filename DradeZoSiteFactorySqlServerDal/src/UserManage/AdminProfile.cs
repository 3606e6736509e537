using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 管理员个人设置（PE_AdminProfile）的数据访问
    /// </summary>
    public class AdminProfile : IAdminProfile
    {
        #region IAdminProfile 成员

        /// <summary>
        /// 获取管理员的个人设置
        /// </summary>
        public AdminProfileInfo GetAdminProfile(string adminName)
        {
            string sql = "SELECT AdminName, WebPartSetting, QuickLinksConfig FROM PE_AdminProfile WHERE AdminName = @AdminName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@AdminName", DbType.String, adminName)))
            {
                if (rdr.Read())
                {
                    AdminProfileInfo info = new AdminProfileInfo();
                    info.AdminName = rdr.GetString("AdminName");
                    info.WebPartSetting = rdr.GetString("WebPartSetting");
                    info.QuickLinksConfig = rdr["QuickLinksConfig"] as string;
                    return info;
                }
            }
            AdminProfileInfo nullInfo = new AdminProfileInfo(true);
            nullInfo.AdminName = adminName;
            return nullInfo;
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(AdminProfileInfo info)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_AdminProfile (AdminName, WebPartSetting, QuickLinksConfig) VALUES (@AdminName, @WebPartSetting, @QuickLinksConfig)", GetParameters(info));
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public bool Update(AdminProfileInfo info)
        {
            return DBHelper.ExecuteSql("UPDATE PE_AdminProfile SET WebPartSetting = @WebPartSetting, QuickLinksConfig = @QuickLinksConfig WHERE AdminName = @AdminName", GetParameters(info));
        }

        #endregion

        private static Parameters GetParameters(AdminProfileInfo info)
        {
            Parameters parameters = new Parameters("@AdminName", DbType.String, info.AdminName);
            parameters.AddInParameter("@WebPartSetting", DbType.String, info.WebPartSetting);
            parameters.AddInParameter("@QuickLinksConfig", DbType.String, info.QuickLinksConfig);
            return parameters;
        }
    }
}

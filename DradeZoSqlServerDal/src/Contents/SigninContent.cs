using System.Data;
using DradeZo.Enumerations;
using DradeZo.Framework.Database;
using DradeZo.IDal.Contents;
using DradeZo.Model.Contents;

namespace DradeZo.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:需签收的内容（PE_SigninContent）
    /// </summary>
    public sealed class SigninContent : ISigninContent
    {
        public bool Add(SigninContentInfo signinContentInfo)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_SigninContent (GeneralID, Title, SigninType, Priority, EndTime, Status) "
                + "VALUES (@GeneralID, @Title, @SigninType, @Priority, @EndTime, @Status)", GetParameters(signinContentInfo));
        }

        public bool Update(SigninContentInfo signinContentInfo)
        {
            return DBHelper.ExecuteNonQuerySql("UPDATE PE_SigninContent SET Title = @Title, SigninType = @SigninType, Priority = @Priority, "
                + "EndTime = @EndTime, Status = @Status WHERE GeneralID = @GeneralID", GetParameters(signinContentInfo)) > 0;
        }

        public bool UpdateContentSigninType(int generalId, SigninType signinType)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@SigninType", DbType.Int32, (int)signinType);
            return DBHelper.ExecuteNonQuerySql("UPDATE PE_CommonModel SET SigninType = @SigninType WHERE GeneralID = @GeneralID", parameters) > 0;
        }

        public SigninContentInfo GetSigninContentByGeneralId(int generalId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SigninContent WHERE GeneralID = @GeneralID",
                new Parameters("@GeneralID", DbType.Int32, generalId)))
            {
                if (!rdr.Read())
                {
                    return new SigninContentInfo(true);
                }
                var info = new SigninContentInfo();
                info.GeneralId = rdr.GetInt32("GeneralID");
                info.Title = rdr.GetString("Title");
                info.SigninType = (SigninType)rdr.GetInt32("SigninType");
                info.Priority = rdr.GetInt32("Priority");
                info.EndTime = rdr.GetDateTime("EndTime");
                info.Status = (SigninStatus)rdr.GetInt32("Status");
                return info;
            }
        }

        public bool Delete(int generalId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SigninContent WHERE GeneralID = @GeneralID", new Parameters("@GeneralID", DbType.Int32, generalId));
        }

        private static Parameters GetParameters(SigninContentInfo signinContentInfo)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, signinContentInfo.GeneralId);
            parameters.AddInParameter("@Title", DbType.String, signinContentInfo.Title);
            parameters.AddInParameter("@SigninType", DbType.Int32, (int)signinContentInfo.SigninType);
            parameters.AddInParameter("@Priority", DbType.Int32, signinContentInfo.Priority);
            parameters.AddInParameter("@EndTime", DbType.DateTime, signinContentInfo.EndTime);
            parameters.AddInParameter("@Status", DbType.Int32, (int)signinContentInfo.Status);
            return parameters;
        }
    }
}

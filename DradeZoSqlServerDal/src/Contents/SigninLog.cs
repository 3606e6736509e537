using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.IDal.Contents;
using DradeZo.Model.Contents;

namespace DradeZo.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:签收记录（PE_SigninLog）
    /// </summary>
    public sealed class SigninLog : ISigninLog
    {
        public int GetNotSigninContentCountByUserName(string userName)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_SigninLog WHERE UserName = @UserName AND IsSignin = 0",
                new Parameters("@UserName", DbType.String, userName)));
        }

        public bool Add(SigninLogInfo signinLogInfo)
        {
            var parameters = GetParameters(signinLogInfo.GeneralId, signinLogInfo.UserName);
            parameters.AddInParameter("@IsSignin", DbType.Boolean, signinLogInfo.IsSignin);
            parameters.AddInParameter("@SigninTime", DbType.DateTime, signinLogInfo.SigninTime);
            parameters.AddInParameter("@IP", DbType.String, signinLogInfo.IP);
            return DBHelper.ExecuteSql("INSERT INTO PE_SigninLog (GeneralID, UserName, IsSignin, SigninTime, IP) "
                + "VALUES (@GeneralID, @UserName, @IsSignin, @SigninTime, @IP)", parameters);
        }

        public SigninLogInfo GetSigninLog(int generalId, string userName)
        {
            IList<SigninLogInfo> list = GetList("SELECT * FROM PE_SigninLog WHERE GeneralID = @GeneralID AND UserName = @UserName",
                GetParameters(generalId, userName));
            return list.Count > 0 ? list[0] : new SigninLogInfo(true);
        }

        public bool Signin(int generalId, string userName, bool isSignin, string ip)
        {
            var parameters = GetParameters(generalId, userName);
            parameters.AddInParameter("@IsSignin", DbType.Boolean, isSignin);
            parameters.AddInParameter("@SigninTime", DbType.DateTime, DateTime.Now);
            parameters.AddInParameter("@IP", DbType.String, ip);
            return DBHelper.ExecuteNonQuerySql("UPDATE PE_SigninLog SET IsSignin = @IsSignin, SigninTime = @SigninTime, IP = @IP "
                + "WHERE GeneralID = @GeneralID AND UserName = @UserName", parameters) > 0;
        }

        public bool Delete(int generalId, string userName)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SigninLog WHERE GeneralID = @GeneralID AND UserName = @UserName", GetParameters(generalId, userName));
        }

        public bool Delete(int generalId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SigninLog WHERE GeneralID = @GeneralID", new Parameters("@GeneralID", DbType.Int32, generalId));
        }

        public string GetSigninUsers(int generalId)
        {
            var users = new StringBuilder();
            foreach (SigninLogInfo signinLogInfo in GetList(generalId))
            {
                StringHelper.AppendString(users, signinLogInfo.UserName);
            }
            return users.ToString();
        }

        public IList<SigninLogInfo> GetList(int generalId)
        {
            return GetList("SELECT * FROM PE_SigninLog WHERE GeneralID = @GeneralID ORDER BY UserName", new Parameters("@GeneralID", DbType.Int32, generalId));
        }

        private static Parameters GetParameters(int generalId, string userName)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@UserName", DbType.String, userName);
            return parameters;
        }

        private static IList<SigninLogInfo> GetList(string strSql, Parameters parameters)
        {
            IList<SigninLogInfo> list = new List<SigninLogInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    var info = new SigninLogInfo();
                    info.GeneralId = rdr.GetInt32("GeneralID");
                    info.UserName = rdr.GetString("UserName");
                    info.IsSignin = rdr.GetBoolean("IsSignin");
                    info.SigninTime = rdr.GetDateTime("SigninTime");
                    info.IP = rdr.GetString("IP");
                    list.Add(info);
                }
            }
            return list;
        }
    }
}

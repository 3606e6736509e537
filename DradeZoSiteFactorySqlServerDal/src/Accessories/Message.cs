using System;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 短消息（PE_Message）的数据访问
    /// </summary>
    public class Message : IMessage
    {
        #region IMessage 成员

        /// <summary>
        /// 添加短消息
        /// </summary>
        public bool Add(MessageInfo messageInfo)
        {
            Parameters parms = new Parameters("@Title", DbType.String, messageInfo.Title);
            parms.AddInParameter("@Content", DbType.String, messageInfo.Content);
            parms.AddInParameter("@Sender", DbType.String, messageInfo.Sender);
            parms.AddInParameter("@Incept", DbType.String, messageInfo.Incept);
            parms.AddInParameter("@SendTime", DbType.DateTime, messageInfo.SendTime == DateTime.MinValue ? DateTime.Now : messageInfo.SendTime);
            parms.AddInParameter("@IsSend", DbType.Int32, messageInfo.IsSend);
            parms.AddInParameter("@IsRead", DbType.Boolean, messageInfo.IsRead);
            return DBHelper.ExecuteSql("INSERT INTO PE_Message(Title, Content, Sender, Incept, SendTime, IsSend, IsRead) VALUES(@Title, @Content, @Sender, @Incept, @SendTime, @IsSend, @IsRead)", parms);
        }

        /// <summary>
        /// 某会员收到的已发送而未读的短消息数
        /// </summary>
        public int UnreadMessageCount(string incept)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Message WHERE Incept=@Incept AND IsSend=1 AND IsRead=0", new Parameters("@Incept", DbType.String, incept)));
        }

        #endregion
    }
}

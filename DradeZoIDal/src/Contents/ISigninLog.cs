using System.Collections.Generic;
using DradeZo.Model.Contents;

namespace DradeZo.IDal.Contents
{
    /// <summary>
    /// 签收记录数据访问接口
    /// </summary>
    public interface ISigninLog
    {
        /// <summary>
        /// 会员还没签收的内容数
        /// </summary>
        int GetNotSigninContentCountByUserName(string userName);

        bool Add(SigninLogInfo signinLogInfo);

        /// <summary>
        /// 会员对内容的签收记录；没有时 IsNull 为 true
        /// </summary>
        SigninLogInfo GetSigninLog(int generalId, string userName);

        /// <summary>
        /// 会员签收（isSignin 为 true）或取消签收内容
        /// </summary>
        bool Signin(int generalId, string userName, bool isSignin, string ip);

        bool Delete(int generalId, string userName);

        bool Delete(int generalId);

        /// <summary>
        /// 需签收内容的会员名，以逗号分隔
        /// </summary>
        string GetSigninUsers(int generalId);

        IList<SigninLogInfo> GetList(int generalId);
    }
}

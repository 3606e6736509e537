using DradeZo.Enumerations;
using DradeZo.Model.Contents;

namespace DradeZo.IDal.Contents
{
    /// <summary>
    /// 需签收的内容数据访问接口
    /// </summary>
    public interface ISigninContent
    {
        bool Add(SigninContentInfo signinContentInfo);

        /// <summary>
        /// 修改签收设置；没有此内容的签收设置时返回 false
        /// </summary>
        bool Update(SigninContentInfo signinContentInfo);

        /// <summary>
        /// 修改内容（PE_CommonModel）的签收方式
        /// </summary>
        bool UpdateContentSigninType(int generalId, SigninType signinType);

        /// <summary>
        /// 内容的签收设置；没有时 IsNull 为 true
        /// </summary>
        SigninContentInfo GetSigninContentByGeneralId(int generalId);

        bool Delete(int generalId);
    }
}

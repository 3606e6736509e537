/*
 * Wraps the member of the current request; Id is zero when no member info is present.
 */
namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 当前请求的会员
    /// </summary>
    public class UserIdentity
    {
        public UserIdentity(IUser userInfo)
        {
            UserInfo = userInfo;
        }

        public IUser UserInfo { get; }

        public int Id => UserInfo?.UserId ?? 0;
    }
}

/*
 * Marks a member login name field, passing the display name to BaseAttribute.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 会员名（登录名）
    /// </summary>
    public class UserNameAttribute : BaseAttribute
    {
        public UserNameAttribute(string displayName) : base(displayName)
        {
        }
    }
}

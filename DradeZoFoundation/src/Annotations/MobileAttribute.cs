/*
 * Marks a mobile phone number field; it only carries a display name.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 手机号码
    /// </summary>
    public class MobileAttribute : BaseAttribute
    {
        public MobileAttribute(string displayName) : base(displayName)
        {
        }
    }
}

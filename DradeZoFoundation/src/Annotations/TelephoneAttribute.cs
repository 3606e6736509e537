/*
 * Marks a telephone number field, passing the display name to BaseAttribute.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 电话号码
    /// </summary>
    public class TelephoneAttribute : BaseAttribute
    {
        public TelephoneAttribute(string displayName) : base(displayName)
        {
        }
    }
}

/*
 * Marks an ID card number field; it only carries a display name.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 身份证号
    /// </summary>
    public class IdCardAttribute : BaseAttribute
    {
        public IdCardAttribute(string displayName) : base(displayName)
        {
        }
    }
}

/*
 * Marks an email address field; it only carries a display name.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 电子邮件地址
    /// </summary>
    public class EmailAttribute : BaseAttribute
    {
        public EmailAttribute(string displayName) : base(displayName)
        {
        }
    }
}

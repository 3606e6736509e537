/*
 * Date attribute for birthdays, inheriting DateAttribute's DefaultValue and the base display
 * settings.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 生日（日期）
    /// </summary>
    public class BirthDayAttribute : DateAttribute
    {
        public BirthDayAttribute(string displayName) : base(displayName)
        {
        }
    }
}

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 日期时间
    /// </summary>
    public class DateTimeAttribute : BaseAttribute
    {
        public DateTimeAttribute(string displayName) : base(displayName)
        {
        }
    }
}

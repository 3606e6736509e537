namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 文本字段的基类
    /// </summary>
    public abstract class StringAttribute : BaseAttribute
    {
        protected StringAttribute()
        {
        }

        protected StringAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 最大长度（数据库列的长度）；0 为不限
        /// </summary>
        public int MaxLength { get; set; }
    }
}

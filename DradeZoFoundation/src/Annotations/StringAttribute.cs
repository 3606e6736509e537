/*
 * Base for text field attributes, holding the maximum text length and a separately settable column
 * length that falls back to it.
 */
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
        /// 最大长度；0 为不限
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// 数据库列的长度；没有设置时同 <see cref="MaxLength"/>
        /// </summary>
        public int ColumnMaxLength
        {
            get => columnMaxLength ?? MaxLength;
            set => columnMaxLength = value;
        }

        /// <summary>
        /// Stays null until the setter runs; once it is set, even to 0, ColumnMaxLength stops
        /// following MaxLength.
        /// </summary>
        private int? columnMaxLength;
    }
}

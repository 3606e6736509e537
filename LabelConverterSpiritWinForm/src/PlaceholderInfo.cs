namespace LabelConverterSpirit.WinForm
{
    /// <summary>
    /// 占位符信息实体
    /// </summary>
    public class PlaceholderInfo
    {
        /// <summary>
        /// lhs
        /// </summary>
        private string _lhs;

        /// <summary>
        /// rhs
        /// </summary>
        private string _rhs;

        /// <summary>
        /// 初始化 <see cref="PlaceholderInfo"/> 类的新实例。
        /// </summary>
        public PlaceholderInfo(string lhs, string rhs)
        {
            // Both strings are stored unchanged, with no check for null, empty or duplicate
            // markers. Rules on which marker is valid have to be kept by the code that builds
            // these.
            Lhs = lhs;
            Rhs = rhs;
        }

        /// <summary>
        /// lhs
        /// </summary>
        public string Lhs { get => _lhs; set => _lhs = value; }

        /// <summary>
        /// rhs
        /// </summary>
        public string Rhs { get => _rhs; set => _rhs = value; }
    }
}

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 密码
    /// </summary>
    public class PasswordAttribute : BaseAttribute
    {
        public PasswordAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 最短长度
        /// </summary>
        public int MinLength { get; set; }
        /// <summary>
        /// 是否显示密码强度
        /// </summary>
        public bool DisplayStrength { get; set; }
        /// <summary>
        /// 是否要求强密码
        /// </summary>
        public bool StrongPasswordEnabled { get; set; }
    }
}

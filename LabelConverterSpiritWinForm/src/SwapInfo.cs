using System.Text.RegularExpressions;

namespace LabelConverterSpirit.WinForm
{
    /// <summary>
    /// 单条标注转化信息
    /// </summary>
    public class SwapInfo
    {
        /// <summary>
        /// 左部
        /// </summary>
        private Regex _lhs;

        /// <summary>
        /// 右部
        /// </summary>
        private string _rhs;

        /// <summary>
        /// 第三部
        /// </summary>
        private Regex _third;

        /// <summary>
        /// 动作：是直接替换，还是继续处理后续的内容
        /// </summary>
        private string _act;

        /// <summary>
        /// 初始化 <see cref="SwapInfo"/> 类的新实例。
        /// </summary>
        public SwapInfo()
        {

        }

        /// <summary>
        /// 初始化 <see cref="SwapInfo"/> 类的新实例。
        /// </summary>
        /// <param name="lhs">左部正则项</param>
        /// <param name="rhs">右部正则项</param>
        /// <param name="swapMode">转化模式</param>
        /// <param name="third">第三部正则项</param>
        public SwapInfo(Regex lhs, string rhs,string swapMode, Regex third)
        {
            // Fields are assigned through the properties, which store whatever they are given.
            // None of the four arguments is checked, so a null Lhs, Rhs, Oth or Act is kept as is.
            // The parameter order (lhs, rhs, swapMode, third) differs from the order of
            // assignment. Named or positional arguments must follow the parameter list, so
            // swapMode is the third argument and the third regex is the fourth.
            Lhs = lhs;
            Rhs = rhs;
            Oth = third;
            Act = swapMode;
        }

        /// <summary>
        /// 左部
        /// </summary>
        public Regex Lhs { get => _lhs; set => _lhs = value; }

        /// <summary>
        /// 右部
        /// </summary>
        public string Rhs { get => _rhs; set => _rhs = value; }

        /// <summary>
        /// 第三部
        /// </summary>
        public Regex Oth { get => _third; set => _third = value; }

        /// <summary>
        /// 动作：是直接替换，还是继续处理后续的内容
        /// </summary>
        public string Act { get => _act; set => _act = value; }
    }
}

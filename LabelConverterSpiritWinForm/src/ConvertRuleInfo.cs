using System.Collections.Generic;

namespace LabelConverterSpirit.WinForm
{
    /// <summary>
    /// 规则
    /// </summary>
    public class ConvertRuleInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        private SwapInfo _name;

        /// <summary>
        /// 参数
        /// </summary>
        private IList<SwapInfo> _parameters;

        /// <summary>
        /// 名称
        /// </summary>
        public SwapInfo Name { get => _name; set => _name = value; }

        /// <summary>
        /// 参数
        /// </summary>
        public IList<SwapInfo> Params { get => _parameters; set => _parameters = value; }
    }
}

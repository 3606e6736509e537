using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 全站的 IP 访问限制
    /// </summary>
    [DisplayName("IP访问限制")]
    public class IPLimitConfig : BaseConfig<IPLimitConfig>
    {
        /// <summary>
        /// 前台的限制（<see cref="IPLimitViewModel"/> 的 JSON）
        /// </summary>
        [Text("前台IP限制")]
        public string FrontIPLimit { get; set; }
    }
}

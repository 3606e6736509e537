using System.Collections.Generic;

namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 取一种数据的 IP 访问限制
    /// </summary>
    public interface IIPLimitProvider
    {
        /// <summary>
        /// 数据自己的限制
        /// </summary>
        string GetIPLimit(int id);

        /// <summary>
        /// 数据上级（节点、站点）的限制
        /// </summary>
        IEnumerable<string> GetParentIPLimit(int id);
    }
}

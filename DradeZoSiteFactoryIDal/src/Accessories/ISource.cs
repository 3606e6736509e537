using System.Collections.Generic;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 来源数据访问接口
    /// </summary>
    public interface ISource
    {
        /// <summary>
        /// 是否有此名称且已审核的来源
        /// </summary>
        bool ExistsPassedSource(string sourceName);

        /// <summary>
        /// 已审核的来源中最常用的 topNum 个（固顶的在前）
        /// </summary>
        IList<string> GetTopSources(int topNum);
    }
}

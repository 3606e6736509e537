using System.Collections.Generic;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 作者数据访问接口
    /// </summary>
    public interface IAuthor
    {
        /// <summary>
        /// 已审核的作者中最常用的 topNum 个（固顶的在前）
        /// </summary>
        IList<string> GetTopAuthors(int topNum);
    }
}

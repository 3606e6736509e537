using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 促销方案数据访问接口
    /// </summary>
    public interface IPresentProject
    {
        /// <summary>
        /// 添加促销方案
        /// </summary>
        bool Add(PresentProjectInfo presentProjectInfo);

        /// <summary>
        /// 修改促销方案
        /// </summary>
        bool Update(PresentProjectInfo presentProjectInfo);

        /// <summary>
        /// 删除促销方案，ID以逗号分隔
        /// </summary>
        bool Delete(string projectIds);

        /// <summary>
        /// 禁用或启用促销方案
        /// </summary>
        bool Locked(int projectId, bool disabled);

        /// <summary>
        /// 按ID取得促销方案，没有时 IsNull 为 true
        /// </summary>
        PresentProjectInfo GetPresentProjectById(int projectId);

        /// <summary>
        /// 促销方案列表，新的在前
        /// </summary>
        IList<PresentProjectInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 促销方案数
        /// </summary>
        int GetTotalOfPresentProject();

        /// <summary>
        /// 是否有促销方案用了此促销商品
        /// </summary>
        bool ExistsPresent(int presentId);

        /// <summary>
        /// 今天有效、订单金额在其区间内的第一个启用的促销方案，没有时 IsNull 为 true
        /// </summary>
        PresentProjectInfo GetPresentProjectByTotalMoney(decimal totalMoney);
    }
}

/*
 * Manages promotion schemes that give presents for orders whose amount falls within a set range,
 * passing every call to the data layer. Besides adding, editing, deleting by id list and enabling
 * or disabling schemes, it reports whether any scheme uses a given present. It also finds the
 * scheme that applies to an order total.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 促销方案
    /// </summary>
    public sealed class PresentProject
    {
        private PresentProject() { }

        private static readonly IPresentProject dal = DataAccess.CreatePresentProject();

        /// <summary>
        /// 添加促销方案
        /// </summary>
        public static bool Add(PresentProjectInfo presentProjectInfo)
        {
            return dal.Add(presentProjectInfo);
        }

        /// <summary>
        /// 修改促销方案
        /// </summary>
        public static bool Update(PresentProjectInfo presentProjectInfo)
        {
            return dal.Update(presentProjectInfo);
        }

        /// <summary>
        /// 删除促销方案，ID以逗号分隔
        /// </summary>
        public static bool Delete(string projectIds)
        {
            // projectIds is a comma list such as "2,5", passed on as given.
            return dal.Delete(projectIds);
        }

        /// <summary>
        /// 禁用或启用促销方案
        /// </summary>
        public static bool Locked(int projectId, bool disabled)
        {
            // disabled true switches the scheme off and false switches it back on; both directions
            // go through this one method.
            return dal.Locked(projectId, disabled);
        }

        /// <summary>
        /// 按ID取得促销方案，没有时 IsNull 为 true
        /// </summary>
        public static PresentProjectInfo GetPresentProjectById(int projectId)
        {
            return dal.GetPresentProjectById(projectId);
        }

        /// <summary>
        /// 促销方案列表，新的在前
        /// </summary>
        public static IList<PresentProjectInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 促销方案数
        /// </summary>
        public static int GetTotalOfPresentProject()
        {
            return dal.GetTotalOfPresentProject();
        }

        /// <summary>
        /// 是否有促销方案用了此促销商品
        /// </summary>
        public static bool ExistsPresent(int presentId)
        {
            // Counts only schemes; Product.ExistsPresent answers the same question for products.
            return dal.ExistsPresent(presentId);
        }

        /// <summary>
        /// 今天有效、订单金额在其区间内的第一个启用的促销方案，没有时 IsNull 为 true
        /// </summary>
        public static PresentProjectInfo GetPresentProjectByTotalMoney(decimal totalMoney)
        {
            // A single scheme comes back even when several ranges hold the total. Which one counts
            // as first is decided by the data layer.
            return dal.GetPresentProjectByTotalMoney(totalMoney);
        }
    }
}

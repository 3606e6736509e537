/*
 * Adds a promotional good as a trade-up item. GetItemInfo checks that the good's ID is listed in
 * the project's comma-separated present list. If it is, SetPresent fills one unit at the project's
 * price with sale type 3.
 */
using System;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 促销方案的满额赠品（换购）：订单金额达到方案的金额时，以方案的换购价加入一件方案中的促销商品
    /// </summary>
    [Serializable]
    public class ConcretePresentProject : AbstractItemInfo
    {
        private readonly int m_PresentId;
        private readonly PresentProjectInfo m_PresentProjectInfo;

        /// <summary>
        /// 促销方案 presentProjectInfo 中的促销商品 presentId
        /// </summary>
        public ConcretePresentProject(int presentId, PresentProjectInfo presentProjectInfo)
        {
            m_PresentId = presentId;
            m_PresentProjectInfo = presentProjectInfo;
        }

        /// <summary>
        /// 算出换购的促销商品；商品不在方案中时 IsNull 为 true
        /// </summary>
        public override void GetItemInfo()
        {
            // List entries must match exactly: with the list "3,12", ID 1 is not found even though
            // "1" appears in "12". A null list counts as empty.
            bool inProject = m_PresentProjectInfo != null && !m_PresentProjectInfo.IsNull
                && Array.IndexOf((m_PresentProjectInfo.PresentId ?? string.Empty).Split(','), m_PresentId.ToString()) >= 0;
            if (!inProject)
            {
                IsNull = true;
                return;
            }
            // Even when the ID is listed, the item is null if the present record itself is
            // missing.
            SetPresent(Present.GetPresentById(m_PresentId), 1, m_PresentProjectInfo.Price, 3, "满额换购：" + m_PresentProjectInfo.ProjectName);
        }
    }
}

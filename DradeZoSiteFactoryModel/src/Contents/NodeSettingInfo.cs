using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 栏目的其他设置（PE_Nodes.Settings 中的 XML）
    /// </summary>
    [Serializable]
    public class NodeSettingInfo
    {
        #region 属性

        private int m_PresentExp;
        /// <summary>
        /// 会员在本栏目发表一篇内容所得的积分
        /// </summary>
        public int PresentExp
        {
            get { return m_PresentExp; }
            set { m_PresentExp = value; }
        }

        private int m_PresentPoint;
        /// <summary>
        /// 会员在本栏目发表一篇内容所得的点数
        /// </summary>
        public int PresentPoint
        {
            get { return m_PresentPoint; }
            set { m_PresentPoint = value; }
        }

        private int m_PresentMoney;
        /// <summary>
        /// 会员在本栏目发表一篇内容所得的资金
        /// </summary>
        public int PresentMoney
        {
            get { return m_PresentMoney; }
            set { m_PresentMoney = value; }
        }

        #endregion
    }
}

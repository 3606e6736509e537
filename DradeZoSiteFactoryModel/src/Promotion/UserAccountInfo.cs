using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 推广会员的收款帐户（PE_PM_UserAccount）
    /// </summary>
    [Serializable]
    public class UserAccountInfo
    {
        /// <summary>
        /// 初始化 UserAccountInfo 类的新实例。
        /// </summary>
        public UserAccountInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserAccountInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 帐户ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 银行名称
        /// </summary>
        public string Bank { get; set; }

        /// <summary>
        /// 开户行
        /// </summary>
        public string OpeningBank { get; set; }

        /// <summary>
        /// 开户人
        /// </summary>
        public string HolderName { get; set; }

        /// <summary>
        /// 银行帐号
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNum { get; set; }
    }
}

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员组中会员的自动升级参数，以 XML 序列化后保存在 PE_UserGroups.UserGroupUpgradeSetting 中：
    /// 会员的资金、点券或积分达到条件时升级到 UpgradeToUserGroup；升级时扣除 Need 的数量或赠送 Add 的数量
    /// </summary>
    public class UserGroupUpgradeSettingInfo
    {
        /// <summary>
        /// 升级到的会员组ID
        /// </summary>
        public int UpgradeToUserGroup { get; set; }

        /// <summary>
        /// 是否自动升级（否则由会员确认）
        /// </summary>
        public bool IsAutoUpgrade { get; set; }

        /// <summary>
        /// 资金余额达到此数时升级
        /// </summary>
        public int Money { get; set; }

        /// <summary>
        /// 累计消费资金达到此数时升级
        /// </summary>
        public int ConsumeMoney { get; set; }

        /// <summary>
        /// 点券达到此数时升级
        /// </summary>
        public int Point { get; set; }

        /// <summary>
        /// 累计消费点券达到此数时升级
        /// </summary>
        public int ConsumePoint { get; set; }

        /// <summary>
        /// 积分达到此数时升级
        /// </summary>
        public int UserExp { get; set; }

        /// <summary>
        /// 升级时扣除的资金
        /// </summary>
        public int AutoUpgradeNeedMoney { get; set; }

        /// <summary>
        /// 升级时赠送的资金
        /// </summary>
        public int AutoUpgradeAddMoney { get; set; }

        /// <summary>
        /// 升级时扣除的点券
        /// </summary>
        public int AutoUpgradeNeedPoint { get; set; }

        /// <summary>
        /// 升级时赠送的点券
        /// </summary>
        public int AutoUpgradeAddPoint { get; set; }

        /// <summary>
        /// 升级时扣除的有效期（天）
        /// </summary>
        public int AutoUpgradeNeedValidDate { get; set; }

        /// <summary>
        /// 升级时赠送的有效期（天）
        /// </summary>
        public int AutoUpgradeAddValidDate { get; set; }

        /// <summary>
        /// 升级时扣除的积分
        /// </summary>
        public int AutoUpgradeNeedUserExp { get; set; }

        /// <summary>
        /// 升级时赠送的积分
        /// </summary>
        public int AutoUpgradeAddUserExp { get; set; }
    }
}

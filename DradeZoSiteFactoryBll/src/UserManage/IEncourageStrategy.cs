namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 给会员增减奖励（点券、资金、有效期等）的方式
    /// </summary>
    /// <typeparam name="T">奖励的数量的类型</typeparam>
    public interface IEncourageStrategy<T>
    {
        /// <summary>
        /// 给会员增加奖励（value 为负时减少），userIds 为以逗号分隔的会员ID；isRecord 为 true 时为每个会员记一笔明细
        /// （remark 为原因，memo 为备注）。有会员不存在或没有改成时返回 false
        /// </summary>
        bool IncreaseForUsers(string userIds, T value, string remark, bool isRecord, string memo);
    }
}

using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员点券记录（PE_UserPointLog）
    /// </summary>
    public class UserPointLogInfo
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        public int LogId { get; set; }

        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 点券数
        /// </summary>
        public int Point { get; set; }

        /// <summary>
        /// 收支：1 为收入，2 为支出
        /// </summary>
        public int IncomePayOut { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime LogTime { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 操作时的 IP 地址
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer { get; set; }

        /// <summary>
        /// 内部记录
        /// </summary>
        public string Memo { get; set; }
    }
}

using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员有效期记录（PE_UserValidLog）：会员组有效期的增减
    /// </summary>
    public class UserValidLogInfo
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
        /// 增减的有效期天数
        /// </summary>
        public int ValidNum { get; set; }

        /// <summary>
        /// 增减：1 为增加，2 为扣除（UserValidLogType）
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

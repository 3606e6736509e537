namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 一名录入者（管理员或会员）的稿酬统计
    /// </summary>
    public class RemunerationStatisticsViewModel
    {
        /// <summary>
        /// 会员Id（会员投稿时）
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 录入者（管理员名）
        /// </summary>
        public string Inputter { get; set; }

        /// <summary>
        /// 是否会员
        /// </summary>
        public bool IsUser { get; set; }

        /// <summary>
        /// 信息数
        /// </summary>
        public int InfoCount { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        public int Words { get; set; }

        /// <summary>
        /// 图片数
        /// </summary>
        public int Photos { get; set; }

        /// <summary>
        /// 稿酬合计
        /// </summary>
        public decimal TotalRemuneration { get; set; }

        /// <summary>
        /// 已支付稿酬
        /// </summary>
        public decimal PaidRemuneration { get; set; }

        /// <summary>
        /// 未支付稿酬
        /// </summary>
        public decimal UnPaidRemuneration { get; set; }

        /// <summary>
        /// 无需支付的稿酬
        /// </summary>
        public decimal WithoutPaidRemuneration { get; set; }
    }
}

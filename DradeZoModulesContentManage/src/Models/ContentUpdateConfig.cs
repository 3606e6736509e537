using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容更新提醒的设置：定时检查节点内容是否按更新周期更新，即将逾期或已逾期时提醒管理员
    /// </summary>
    [DisplayName("内容更新提醒设置")]
    public class ContentUpdateConfig : BaseConfig<ContentUpdateConfig>
    {
        /// <summary>
        /// 是否启用自动提醒
        /// </summary>
        [Boolean("启用自动提醒")]
        public bool EnableAutoRemind { get; set; }

        /// <summary>
        /// 提醒的定时表达式（Cron）
        /// </summary>
        [Cron("提醒时间")]
        public string CronExpressions { get; set; } = "0 8 * * *";

        /// <summary>
        /// 距逾期几天内提醒
        /// </summary>
        [Integer("即将逾期提醒天数")]
        public int ExpiredRemindDays { get; set; } = 3;

        /// <summary>
        /// 提醒的方式与内容
        /// </summary>
        [Complex("提醒设置")]
        public ContentUpdateRemindConfig ContentUpdateRemindConfig { get; set; } = new ContentUpdateRemindConfig();
    }
}

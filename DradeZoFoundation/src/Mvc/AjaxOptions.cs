namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 以 Ajax 加载局部内容的选项（写为元素的 data-ajax-* 属性）
    /// </summary>
    public class AjaxOptions
    {
        /// <summary>
        /// 请求方法
        /// </summary>
        public string HttpMethod { get; set; } = "GET";

        /// <summary>
        /// 更新的目标元素（CSS 选择器）
        /// </summary>
        public string UpdateTargetId { get; set; }

        /// <summary>
        /// 插入方式：replace、before、after
        /// </summary>
        public string InsertionMode { get; set; } = "replace";

        /// <summary>
        /// 加载中显示的元素
        /// </summary>
        public string LoadingElementId { get; set; }

        /// <summary>
        /// 成功后调用的脚本函数
        /// </summary>
        public string OnSuccess { get; set; }
    }
}

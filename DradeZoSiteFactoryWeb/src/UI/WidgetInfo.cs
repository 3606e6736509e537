namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 工作台上的一个挂件：widgets.xml 中的一个 widget 元素
    /// </summary>
    public class WidgetInfo
    {
        /// <summary>
        /// 初始化 WidgetInfo 类的新实例。
        /// </summary>
        public WidgetInfo()
        {
        }

        /// <summary>
        /// 没有此挂件时以 true 构造的实例。
        /// </summary>
        public WidgetInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空（工作台上没有此挂件）
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 挂件编号
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 挂件名称，也是 Controls/Widgets 下挂件的文件夹名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 所在的栏：left 为左栏，其他为右栏
        /// </summary>
        public string Left { get; set; }

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool ShowTitle { get; set; }
    }
}

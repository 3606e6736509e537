namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 挂件设置控件（Controls/Widgets/挂件名/Edit.ascx，或通用的 Controls/Widgets/WidgetEdit.ascx）的基类；
    /// 设置页（Admin/Profile/WidgetEdit.aspx）加载它时给出要设置的挂件编号。
    /// </summary>
    public class BaseWidgetEdit : BaseUserControl
    {
        /// <summary>
        /// 要设置的挂件编号
        /// </summary>
        public string WidID { get; set; }
    }
}

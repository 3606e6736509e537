namespace DradeZo.TemplateEngine.Model
{
    /// <summary>
    /// 模板页面的类型
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// 列表页
        /// </summary>
        List,

        /// <summary>
        /// 分页的列表页
        /// </summary>
        ListPage,

        /// <summary>
        /// 相关信息页（来源、作者、心情等的列表）
        /// </summary>
        RelatedPage,

        /// <summary>
        /// 商店的公共页
        /// </summary>
        Shop_PublicPage
    }
}

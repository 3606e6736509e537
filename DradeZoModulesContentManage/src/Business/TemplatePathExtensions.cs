namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 模板路径中的站点标识符
    /// </summary>
    public static class TemplatePathExtensions
    {
        /// <summary>
        /// 路径中的 {SiteIdentifier} 换为站点标识符
        /// </summary>
        public static string ReplaceIdentifier(this string path, string siteIdentifier)
        {
            return path?.Replace("{SiteIdentifier}", siteIdentifier);
        }
    }
}

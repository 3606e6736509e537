namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 内容管理列表类型（请求参数 managelisttype 的值）
    /// </summary>
    public static class ArticleListTypeKeys
    {
        public const string ContentRejection = "ContentRejection";
    }
}

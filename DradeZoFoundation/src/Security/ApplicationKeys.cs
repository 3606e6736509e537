namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 应用（模块）权限键
    /// </summary>
    public static class ApplicationKeys
    {
        public const string ContentManage = "ContentManage";
    }
}

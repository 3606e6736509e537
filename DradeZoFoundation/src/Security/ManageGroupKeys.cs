namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 权限分组键
    /// </summary>
    public static class ManageGroupKeys
    {
        public const string BaseContent = "BaseContent";
    }
}

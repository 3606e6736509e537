namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 操作权限键
    /// </summary>
    public static class ManageKeys
    {
        public const string Manage = "Manage";
        public const string DeletedList = "DeletedList";
        public const string NotApproveList = "NotApproveList";
        public const string History = "History";
    }
}

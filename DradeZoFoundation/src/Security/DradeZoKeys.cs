namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 权限、请求与历史记录中使用的键名
    /// </summary>
    public static class DradeZoKeys
    {
        /// <summary>
        /// 后台管理权限键
        /// </summary>
        public static class Manager
        {
            public const string ContentManage = "ContentManage";
            public const string BaseContent = "BaseContent";
            public const string Manage = "Manage";
            public const string DeletedList = "DeletedList";
            public const string NotApproveList = "NotApproveList";
        }

        /// <summary>
        /// 栏目权限键
        /// </summary>
        public static class NodePermission
        {
            public const string History = "History";
        }

        /// <summary>
        /// 模块名
        /// </summary>
        public static class Module
        {
            public const string UserManage = "UserManage";
        }

        /// <summary>
        /// 请求与历史数据中的字段名
        /// </summary>
        public static class RequestKey
        {
            public const string Status = "Status";
            public const string AuditProcessStepStatus = "AuditProcessStepStatus";
            public const string AuditProcessStepStatusDisplayText = "AuditProcessStepStatusDisplayText";
            public const string IsNotApprove = "IsNotApprove";
        }

        /// <summary>
        /// 历史版本比较中新旧数据的键
        /// </summary>
        public static class VersionKey
        {
            public const string NewData = "NewData";
            public const string OldData = "OldData";
        }
    }
}

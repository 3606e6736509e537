using System;
using System.Collections.Generic;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 删除站点、部门、会员组时各模块要一同删除的关联数据，按模块名登记
    /// </summary>
    public static class RelationDeleteManager
    {
        /// <summary>
        /// 删除站点时（参数为站点Id）
        /// </summary>
        public static Dictionary<string, Action<int>> SiteRelations { get; } = new Dictionary<string, Action<int>>();

        /// <summary>
        /// 初始化站点数据时（参数为站点Id）
        /// </summary>
        public static Dictionary<string, Action<int>> InitSiteDatas { get; } = new Dictionary<string, Action<int>>();

        /// <summary>
        /// 删除部门时（参数为部门Id）
        /// </summary>
        public static Dictionary<string, Action<int>> DepartmentRelations { get; } = new Dictionary<string, Action<int>>();

        /// <summary>
        /// 删除会员组时（参数为会员组Id）
        /// </summary>
        public static Dictionary<string, Action<int>> UserGroupRelations { get; } = new Dictionary<string, Action<int>>();
    }

    /// <summary>
    /// 会员合并、修改时各模块要一同处理的事，按模块名登记
    /// </summary>
    public static class UserRelationManager
    {
        /// <summary>
        /// 合并会员时（主会员Id，被合并的会员Id）
        /// </summary>
        public static Dictionary<string, Action<int, int>> MergeUserEvents { get; } = new Dictionary<string, Action<int, int>>();

        /// <summary>
        /// 修改会员时（修改前、修改后的会员，JSON）
        /// </summary>
        public static Dictionary<string, Action<string, string>> ModifyUserEvents { get; } = new Dictionary<string, Action<string, string>>();
    }
}

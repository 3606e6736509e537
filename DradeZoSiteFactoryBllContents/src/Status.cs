using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 内容状态
    /// </summary>
    public sealed class Status
    {
        private Status() { }

        private static readonly IStatus dal = DataAccess.CreateStatus();

        /// <summary>
        /// 所有状态
        /// </summary>
        public static IList<StatusInfo> GetStatusList()
        {
            return dal.GetStatusList();
        }

        /// <summary>
        /// 状态码的名称；没有此状态时为空
        /// </summary>
        public static string GetStatusNameByStatusCode(int statusCode)
        {
            foreach (StatusInfo statusInfo in dal.GetStatusList())
            {
                if (statusInfo.StatusCode == statusCode)
                {
                    return statusInfo.StatusName;
                }
            }
            return string.Empty;
        }
    }
}

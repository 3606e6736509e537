using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-管理权限
    /// </summary>
    public sealed class Purview
    {
        private Purview() { }
        /// <summary>
        /// Both this class and SsmsAdminCache create their own instance from the same factory.
        /// </summary>
        private static readonly IPurview dal = DataAccess.CreatePurview();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(PurviewInfo purviewInfo)
        {
            return dal.Add(purviewInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int ssmsId, int idType)
        {
            // A record is identified by its Id together with its type, because school, grade and
            // class Ids can overlap. The types are 1 for school, 2 for grade and 3 for class, as
            // read by SsmsAdminCache.
            return dal.Delete(ssmsId, idType);
        } 

        #region 自定义方法
        /// <summary>
        /// 根据Id类型返回管理员的用户名集合
        /// </summary>
        /// <param name="idType">类型</param>
        /// <param name="ssmsId">Id</param>
        public static string GetAdminNameById(int idType, int ssmsId)
        {
            return dal.GetAdminNameById(idType, ssmsId);
        }

         /// <summary>
        /// 判断管理员的用户名，类型，Id记录是否已存在
        /// </summary>
        /// <param name="adminName">用户名</param>
        /// <param name="idType">类型</param>
        /// <param name="ssmsId">Id</param>
        public static bool IsExist(string adminName, int idType, int ssmsId)
        {
            // Run this before Add to avoid storing the same administrator, type and Id twice.
            return dal.IsExist(adminName, idType, ssmsId);
        }

        /// <summary>
        /// 根据管理员用户名返回权限Dictionary
        /// </summary>
        /// <param name="adminName">用户名</param>
        public static Dictionary<int, int> GetDicPurviewBy(string adminName)
        {
            // The key is the right's PurviewId and the value is its type, so a school, grade and
            // class with the same Id keep their grants apart; SsmsAdminCache reads the Id by both.
            return dal.GetDicPurviewBy(adminName);
        }
        #endregion
    }
}

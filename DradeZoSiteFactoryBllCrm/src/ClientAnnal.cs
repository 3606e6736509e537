using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户联系记录
    /// </summary>
    public sealed class ClientAnnal
    {
        private static readonly IClientAnnal dal = DataAccess.CreateClientAnnal();

        private ClientAnnal()
        {
        }

        /// <summary>
        /// 添加联系记录
        /// </summary>
        public static bool Add(ClientAnnalInfo clientAnnalInfo)
        {
            return dal.Add(clientAnnalInfo);
        }

        /// <summary>
        /// 更新联系记录
        /// </summary>
        public static bool Update(ClientAnnalInfo clientAnnalInfo)
        {
            return dal.Update(clientAnnalInfo);
        }

        /// <summary>
        /// 删除所选联系记录，返回删除的条数
        /// </summary>
        public static int Delete(string clientAnnalIdList)
        {
            return dal.Delete(clientAnnalIdList);
        }

        /// <summary>
        /// 根据ID获取联系记录
        /// </summary>
        public static ClientAnnalInfo GetClientAnnalByID(int clientAnnalId)
        {
            return dal.GetClientAnnalByID(clientAnnalId);
        }

        /// <summary>
        /// 联系记录列表
        /// </summary>
        public static IList<ClientAnnalInfo> GetList(int startRowIndex, int maximumRows, int searchType, string field, string keyword)
        {
            return dal.GetList(startRowIndex, maximumRows, searchType, field, keyword);
        }

        /// <summary>
        /// 联系记录列表的记录总数
        /// </summary>
        public static int GetTotal(int searchType, string field, string keyword)
        {
            return dal.GetTotal();
        }
    }
}

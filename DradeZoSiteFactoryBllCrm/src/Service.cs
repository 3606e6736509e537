using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户服务
    /// </summary>
    public sealed class Service
    {
        private static readonly IService dal = DataAccess.CreateService();

        private Service()
        {
        }

        /// <summary>
        /// 添加服务记录
        /// </summary>
        public static bool Add(ServiceInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新服务记录
        /// </summary>
        public static bool Update(ServiceInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除所选服务记录
        /// </summary>
        public static bool Delete(string itemIdList)
        {
            return dal.Delete(itemIdList);
        }

        /// <summary>
        /// 根据ID获取服务记录
        /// </summary>
        public static ServiceInfo GetServiceById(int itemId)
        {
            return dal.GetServiceById(itemId);
        }

        /// <summary>
        /// 客户的服务积分总数
        /// </summary>
        public static int GetServicePointByClientID(int clientId)
        {
            return dal.GetServicePointByClientID(clientId);
        }

        /// <summary>
        /// 服务记录某一选项字段（ServiceType、ServiceMode、Result、TakeTime、ConfirmScore）的文字
        /// </summary>
        public static string GetFiledNameById(string fieldName, int id)
        {
            return Choiceset.GetDataText("PE_ServiceItem", fieldName, id);
        }

        /// <summary>
        /// 服务记录列表
        /// </summary>
        public static IList<ServiceInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword, int type)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, DradeZo.Framework.Common.DataConverter.CLng(searchType), field, keyword, type);
        }

        /// <summary>
        /// 服务记录列表的记录总数
        /// </summary>
        public static int GetTotalOfService(string searchType, string field, string keyword, int type)
        {
            return dal.GetTotalOfService();
        }
    }
}

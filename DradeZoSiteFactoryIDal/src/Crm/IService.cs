using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户服务数据访问接口
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// 添加服务记录，新ID写回 info
        /// </summary>
        bool Add(ServiceInfo info);

        /// <summary>
        /// 更新服务记录
        /// </summary>
        bool Update(ServiceInfo info);

        /// <summary>
        /// 删除所选服务记录
        /// </summary>
        bool Delete(string itemIdList);

        /// <summary>
        /// 根据ID获取服务记录，没有时 IsNull 为 true
        /// </summary>
        ServiceInfo GetServiceById(int itemId);

        /// <summary>
        /// 客户的服务积分总数
        /// </summary>
        int GetServicePointByClientID(int clientId);

        /// <summary>
        /// 服务列表：type 为 ServiceFinish；searchType 10 时 field 为 ClientID（按客户）或 ComplexSearch（高级搜索）
        /// </summary>
        IList<ServiceInfo> GetList(int startRowIndex, int maximumRows, int searchType, string field, string keyword, int type);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfService();
    }
}

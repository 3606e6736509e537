using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户联系记录数据访问接口
    /// </summary>
    public interface IClientAnnal
    {
        /// <summary>
        /// 添加联系记录，新ID写回 clientAnnalInfo
        /// </summary>
        bool Add(ClientAnnalInfo clientAnnalInfo);

        /// <summary>
        /// 更新联系记录
        /// </summary>
        bool Update(ClientAnnalInfo clientAnnalInfo);

        /// <summary>
        /// 删除所选联系记录，返回删除的条数
        /// </summary>
        int Delete(string clientAnnalIdList);

        /// <summary>
        /// 根据ID获取联系记录，没有时 IsNull 为 true
        /// </summary>
        ClientAnnalInfo GetClientAnnalByID(int clientAnnalId);

        /// <summary>
        /// 联系记录列表：searchType 0 全部、1 十天内、2 一个月内（keyword 为 all 时含别人录入的），10 某客户的，100 高级搜索
        /// </summary>
        IList<ClientAnnalInfo> GetList(int startRowIndex, int maximumRows, int searchType, string field, string keyword);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotal();
    }
}

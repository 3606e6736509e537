using System.Collections.Generic;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 联系人数据访问接口
    /// </summary>
    public interface IContacter
    {
        /// <summary>
        /// 添加联系人；ContacterId 为 0 时取最大ID加一并写回
        /// </summary>
        bool Add(ContacterInfo contacterInfo);

        /// <summary>
        /// 更新联系人
        /// </summary>
        bool Update(ContacterInfo contacterInfo);

        /// <summary>
        /// 删除所选联系人
        /// </summary>
        bool Delete(string contacterIdList);

        /// <summary>
        /// 删除客户某一类型的联系人
        /// </summary>
        bool Delete(int clientId, ContacterType userType);

        /// <summary>
        /// 获取最大联系人ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 根据ID获取联系人，没有时 IsNull 为 true
        /// </summary>
        ContacterInfo GetContacterById(int contacterId);

        /// <summary>
        /// 客户的第一个联系人（个人客户即其本人资料），没有时 IsNull 为 true
        /// </summary>
        ContacterInfo GetContacterByClientId(int clientId);

        /// <summary>
        /// 会员对应的联系人，没有时 IsNull 为 true
        /// </summary>
        ContacterInfo GetContacterByUserName(string userName);

        /// <summary>
        /// 客户的联系人：ID 与真实姓名
        /// </summary>
        Dictionary<int, string> GetContacterListByClientId(int clientId);

        /// <summary>
        /// 客户某一类型的联系人
        /// </summary>
        IList<ContacterInfo> GetInfoListByUserType(int clientId, ContacterType userType);

        /// <summary>
        /// 真实姓名、办公电话、移动电话、QQ 或 Email 等于 value 的联系人
        /// </summary>
        IList<ContacterInfo> CheckSameData(string fieldName, string value);

        /// <summary>
        /// 联系人列表：type 3 主联系人、4 其他联系人；searchType 1 按姓名、11 按客户ID、100 高级搜索
        /// </summary>
        IList<ContacterInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword, int type);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfContacter();
    }
}

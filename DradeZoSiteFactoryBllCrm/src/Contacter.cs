using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 联系人
    /// </summary>
    public sealed class Contacter
    {
        private static readonly IContacter dal = DataAccess.CreateContacter();

        private Contacter()
        {
        }

        /// <summary>
        /// 添加联系人
        /// </summary>
        public static bool Add(ContacterInfo contacterInfo)
        {
            return dal.Add(contacterInfo);
        }

        /// <summary>
        /// 更新联系人
        /// </summary>
        public static bool Update(ContacterInfo contacterInfo)
        {
            return dal.Update(contacterInfo);
        }

        /// <summary>
        /// 删除所选联系人
        /// </summary>
        public static bool Delete(string contacterIdList)
        {
            return dal.Delete(contacterIdList);
        }

        /// <summary>
        /// 删除客户某一类型的联系人
        /// </summary>
        public static bool Delete(int clientId, ContacterType userType)
        {
            return dal.Delete(clientId, userType);
        }

        /// <summary>
        /// 获取最大联系人ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 根据ID获取联系人
        /// </summary>
        public static ContacterInfo GetContacterById(int contacterId)
        {
            return dal.GetContacterById(contacterId);
        }

        /// <summary>
        /// 客户的联系人（个人客户即其本人资料）
        /// </summary>
        public static ContacterInfo GetContacterByClientId(int clientId)
        {
            return dal.GetContacterByClientId(clientId);
        }

        /// <summary>
        /// 会员对应的联系人
        /// </summary>
        public static ContacterInfo GetContacterByUserName(string userName)
        {
            return dal.GetContacterByUserName(userName);
        }

        /// <summary>
        /// 客户的联系人：ID 与真实姓名
        /// </summary>
        public static Dictionary<int, string> GetContacterListByClientId(int clientId)
        {
            return dal.GetContacterListByClientId(clientId);
        }

        /// <summary>
        /// 客户某一类型的联系人
        /// </summary>
        public static IList<ContacterInfo> GetInfoListByUserType(int clientId, ContacterType userType)
        {
            return dal.GetInfoListByUserType(clientId, userType);
        }

        /// <summary>
        /// 某项联系方式相同的联系人
        /// </summary>
        public static IList<ContacterInfo> CheckSameData(string fieldName, string value)
        {
            return dal.CheckSameData(fieldName, value);
        }

        /// <summary>
        /// 联系人列表
        /// </summary>
        public static IList<ContacterInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int type)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, keyword, type);
        }

        /// <summary>
        /// 联系人列表的记录总数
        /// </summary>
        public static int GetTotalOfContacter(int searchType, string keyword, int type)
        {
            return dal.GetTotalOfContacter();
        }
    }
}

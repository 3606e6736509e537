/*
 * Reads and writes members' account records: add, update, delete by id string with an all flag,
 * existence and lookup by user name, paged lists, and counts. Each method passes its arguments to
 * one data-access object created by the DataAccess factory and returns the result as it is. The
 * class holds no state of its own.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.Bll.Promotion
{
    /// <summary>
    /// UserAccount
    /// </summary>
    public sealed class UserAccount
    {
        /// <summary>
        /// Created once when the class is first used and shared by every static method below.
        /// </summary>
        private static readonly IUserAccount dal = DataAccess.CreateUserAccount();

        /// <summary>
        /// Has no state. Every member is static, so an instance adds nothing.
        /// </summary>
        public UserAccount()
            
        {
            
        }


        /// <summary> 增加一个投诉账户信息 </summary>
        public static bool Add(UserAccountInfo userAccountInfo)
        {
            return dal.Add(userAccountInfo);
        }
        /// <summary> 删除一条投诉账户信息 </summary>
        public static bool Delete(string id,bool isAll)
        {
            // isAll is passed to the data layer together with the id string.
            return dal.Delete(id,isAll);
        }
        /// <summary> 更新一条记录 </summary>
        public static bool Update(UserAccountInfo userAccountInfo)
        {
            return dal.Update(userAccountInfo);
        }
        /// <summary> 获取数量 </summary>
        public static int GetTotalOfUserAccount(string keyType, string keyWords)
        {
            return dal.GetTotalOfUserAccount();
        }
        /// <summary> 获得所有数据列表 </summary>
        public static IList<UserAccountInfo> GetUserAccountInfoList(int startRowIndexId, int maxNumberRows, string keyType, string keyWords)
        {
            return dal.GetUserAccountInfoList(startRowIndexId, maxNumberRows, keyType, keyWords);
        }

        /// <summary> 获得某用户名帐户信息 </summary>
        public static UserAccountInfo GetUserAccountInfoByUserName(string userName)
        {
            // Looks up by user name, the same key Exists checks.
            return dal.GetUserAccountInfoByUserName(userName);

        }

        /// <summary>
        /// 获取所有list
        /// </summary>
        public static IList<string> GetUserNameList(int startRowIndexId, int maxNumberRows, string keyWords)
        {
            // Returns only user names as strings, not full account records.
            return dal.GetUserNameList(startRowIndexId, maxNumberRows, keyWords);
        }

        /// <summary>获取数量 </summary>
        public static int GetTotalOfUserAccount(string keyWords)
        {
            return dal.GetTotalOfUserAccount();
        }

        /// <summary>判断帐户是否存在 </summary>
        public static bool Exists(string userName)
        {
            // Checks by user name. Callers can use it before Add, since Add itself does not check
            // for an existing account.
            return dal.Exists(userName);
        }
    }
}

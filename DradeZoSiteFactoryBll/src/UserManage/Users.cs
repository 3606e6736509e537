using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员
    /// </summary>
    public sealed class Users
    {
        private Users() { }

        private static readonly IUsers dal = DataAccess.CreateUsers();

        /// <summary>
        /// 根据会员名获取会员，没有时 IsNull 为 true
        /// </summary>
        public static UserInfo GetUsersByUserName(string userName)
        {
            return dal.GetUsersByUserName(userName);
        }

        #region 问答积分

        /// <summary>
        /// 增加会员的问答积分
        /// </summary>
        public static bool AddQAPoint(int point, string userName)
        {
            return dal.AddQAPoint(point, userName);
        }

        /// <summary>
        /// 减少会员的问答积分
        /// </summary>
        public static bool MinusQAPoint(int point, string userName)
        {
            return dal.AddQAPoint(-point, userName);
        }

        #endregion
        /// <summary>
        /// 根据会员ID获取会员，没有时 IsNull 为 true
        /// </summary>
        public static UserInfo GetUserById(int userId)
        {
            UserInfo userInfo = dal.GetUserById(userId);
            if (!userInfo.IsNull)
            {
                userInfo.GroupName = UserGroups.GetUserGroupById(userInfo.GroupId).GroupName;
            }
            return userInfo;
        }

        /// <summary>
        /// 更新会员
        /// </summary>
        public static bool Update(UserInfo userInfo)
        {
            return dal.Update(userInfo);
        }

        /// <summary>
        /// 保存会员自己的权限设置（不继承会员组权限时使用）
        /// </summary>
        public static bool SaveUserPurview(UserPurviewInfo purviewInfo, int userId)
        {
            return dal.SaveUserPurview(new Serialize<UserPurviewInfo>().SerializeField(purviewInfo), userId);
        }

        #region 注册与登录

        /// <summary>
        /// 验证会员的登录：会员名和密码相符时返回会员的状态（小于 100），并把会员的资料填入 userInfo；
        /// 没有此会员或密码不对时返回 100。userInfo.UserPassword 为输入的密码，或（与用户中心整合登录时）会员表中保存的 MD5。
        /// </summary>
        public static UserStatus ValidateUser(UserInfo userInfo)
        {
            UserInfo user = dal.GetUsersByUserName(userInfo.UserName);
            if (user.IsNull || string.IsNullOrEmpty(userInfo.UserPassword)
                || !(StringHelper.ValidateMD5(user.UserPassword, StringHelper.MD5(userInfo.UserPassword))
                     || string.Equals(user.UserPassword, userInfo.UserPassword, StringComparison.OrdinalIgnoreCase)))
            {
                return (UserStatus)100;
            }
            userInfo.UserId = user.UserId;
            userInfo.GroupId = user.GroupId;
            userInfo.LastPassword = user.LastPassword;
            userInfo.Email = user.Email;
            userInfo.Status = user.Status;
            userInfo.UserCultureName = user.UserCultureName;
            return user.Status;
        }

        /// <summary>
        /// 去掉会员名中不能有的字符（空白、引号及 DataSecurity.FilterBadChar 去掉的字符）
        /// </summary>
        public static string UserNamefilter(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }
            return Regex.Replace(DataSecurity.FilterBadChar(userName.Trim()), "['\\s]", string.Empty);
        }

        /// <summary>
        /// 是否已有此会员名
        /// </summary>
        public static bool Exists(string userName)
        {
            return dal.Exists(userName);
        }

        /// <summary>
        /// 会员列表：groupId 大于 0 时只列该组的会员；listType 50 为属于客户 keyword（客户ID）的会员
        /// </summary>
        public static IList<UserInfo> GetAllUsers(int startRowIndexId, int maxNumberRows, int groupId, string keyword, int listType)
        {
            return dal.GetAllUsers(startRowIndexId, maxNumberRows, groupId, keyword, listType);
        }

        /// <summary>
        /// 符合 GetAllUsers 条件的会员数
        /// </summary>
        public static int GetNumberOfUsersOnline(int groupId, string keyword, int listType)
        {
            return dal.GetAllUsers(0, 0, groupId, keyword, listType).Count;
        }

        /// <summary>
        /// 是否有属于客户 clientId 的会员
        /// </summary>
        public static bool ExistsUserByClientId(int clientId)
        {
            return dal.ExistsUserByClientId(clientId);
        }

        /// <summary>
        /// 属于客户 clientId 的会员的会员名，没有时为空字符串
        /// </summary>
        public static string GetUserNameByClientId(int clientId)
        {
            return dal.GetUserNameByClientId(clientId);
        }

        /// <summary>
        /// 有效期的显示：还剩的天数，已过期或没有截止时间时说明之
        /// </summary>
        public static string GetValidNum(int endDays)
        {
            if (endDays == int.MaxValue)
            {
                return "无限期";
            }
            return endDays < 0 ? "已过期" : endDays + "天";
        }

        /// <summary>
        /// 以此邮箱注册的会员，没有时 IsNull 为 true
        /// </summary>
        public static UserInfo GetUsersByEmail(string email)
        {
            return dal.GetUsersByEmail(email);
        }

        /// <summary>
        /// 添加会员及其联系人资料（联系人的会员名即会员的会员名）
        /// </summary>
        public static bool Add(UserInfo userInfo, ContacterInfo contacterInfo)
        {
            if (!dal.Add(userInfo))
            {
                return false;
            }
            contacterInfo.UserName = userInfo.UserName;
            return DataAccess.CreateContacter().Add(contacterInfo);
        }

        /// <summary>
        /// 最新注册的 topNum 个会员（不含 userName）的会员名，以“|”分隔，供选择会员的字段控件列出
        /// </summary>
        public static string GetStrArrayUsers(int topNum, string userName)
        {
            return string.Join("|", new List<string>(dal.GetTopUserNames(topNum, userName)).ToArray());
        }

        /// <summary>
        /// 增减会员的点券（point 为负时减少）
        /// </summary>
        public static bool AddPoint(int point, string userName)
        {
            return dal.AddPoint(point, userName);
        }

        /// <summary>
        /// 增减会员的资金余额（money 为负时减少）
        /// </summary>
        public static bool AddBalance(decimal money, string userName)
        {
            return dal.AddBalance(money, userName);
        }

        /// <summary>
        /// 把会员移到会员组 groupId
        /// </summary>
        public static bool ChangeGroupByUserName(string userName, int groupId)
        {
            return dal.ChangeGroupByUserName(userName, groupId);
        }

        /// <summary>
        /// 改会员的有效期截止时间
        /// </summary>
        public static bool UpdateEndTime(DateTime endTime, string userName)
        {
            return dal.UpdateEndTime(endTime, userName);
        }

        /// <summary>
        /// 把联系人（会员注册时填写）的自定义字段写入会员模型表 tableName
        /// </summary>
        public static bool AddUserOption(string tableName, ContacterInfo contacterInfo)
        {
            return dal.AddUserOption(tableName, contacterInfo);
        }

        /// <summary>
        /// 记一笔会员积分的收支（IncomePayout 1 为收入，2 为支出）并改会员的积分
        /// </summary>
        public static bool UpdateUserExp(UserExpLogInfo userExpLogInfo)
        {
            int expNum = userExpLogInfo.IncomePayout == 2 ? -userExpLogInfo.ExpNum : userExpLogInfo.ExpNum;
            if (!dal.UpdateUserExp(userExpLogInfo.UserName, expNum))
            {
                return false;
            }
            IUserExpLog expLog = DataAccess.CreateUserExpLog();
            userExpLogInfo.LogId = expLog.GetMaxId() + 1;
            userExpLogInfo.LogTime = DateTime.Now;
            userExpLogInfo.IP = PEContext.Current.UserHostAddress;
            return expLog.Add(userExpLogInfo);
        }

        #endregion

        /// <summary>
        /// 给会员（其联系资料中的手机）发短信，返回发送结果的提示（&lt;li&gt; 项）
        /// </summary>
        public static string SendMessageToUser(UserInfo userInfo, string content)
        {
            ContacterInfo contacter = Contacter.GetContacterByUserName(userInfo.UserName);
            string mobile = contacter == null ? string.Empty : contacter.Mobile;
            if (string.IsNullOrEmpty(mobile))
            {
                return "<li>会员" + userInfo.UserName + "没有手机号码，没有发送短信！</li>";
            }
            try
            {
                SmsMessage.SendMessage(mobile, content, "0", DateTime.Now.ToString(), PEContext.Current.Admin.AdminName);
                return "<li>已发送短信给会员" + userInfo.UserName + "！</li>";
            }
            catch (Exception ex)
            {
                return "<li>发送短信给会员" + userInfo.UserName + "失败：" + ex.Message + "</li>";
            }
        }
    }
}

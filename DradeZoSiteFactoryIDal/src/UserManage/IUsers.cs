using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员数据访问接口
    /// </summary>
    public interface IUsers
    {
        /// <summary>
        /// 根据会员名获取会员，没有时 IsNull 为 true
        /// </summary>
        UserInfo GetUsersByUserName(string userName);

        #region 问答积分

        /// <summary>
        /// 根据会员ID列表（以逗号分隔）获取会员
        /// </summary>
        IList<UserInfo> GetUsersByUserId(string userIdList);

        /// <summary>
        /// 获取注册时间在指定范围内的会员
        /// </summary>
        IList<UserInfo> GetUsersByRegTime(string startTime, string endTime);

        /// <summary>
        /// 根据会员组ID列表（以逗号分隔）获取会员
        /// </summary>
        IList<UserInfo> GetUsersByGroupId(string groupIdList);

        /// <summary>
        /// 分页获取会员：groupId 大于 0 时为该会员组的会员，listType 为 50 时为客户ID（keyword）的会员；maxNumberRows 为 0 时取全部
        /// </summary>
        IList<UserInfo> GetAllUsers(int startRowIndexId, int maxNumberRows, int groupId, string keyword, int listType);

        /// <summary>
        /// 增减会员的问答积分（point 为负时减少）
        /// </summary>
        bool AddQAPoint(int point, string userName);

        /// <summary>
        /// 增减会员的点券（point 为负时减少）
        /// </summary>
        bool AddPoint(int point, string userName);

        /// <summary>
        /// 增减会员的资金余额（money 为负时减少）
        /// </summary>
        bool AddBalance(decimal money, string userName);

        /// <summary>
        /// 改会员的有效期截止时间
        /// </summary>
        bool UpdateEndTime(DateTime endTime, string userName);

        /// <summary>
        /// 把会员移到会员组 groupId
        /// </summary>
        bool ChangeGroupByUserName(string userName, int groupId);

        /// <summary>
        /// 最新注册的 topNum 个会员的会员名，不含 userName
        /// </summary>
        IList<string> GetTopUserNames(int topNum, string userName);

        #endregion
        /// <summary>
        /// 根据会员ID获取会员，没有时 IsNull 为 true
        /// </summary>
        UserInfo GetUserById(int userId);

        /// <summary>
        /// 更新会员
        /// </summary>
        bool Update(UserInfo userInfo);

        /// <summary>
        /// 保存会员自己的权限设置（UserPurviewInfo 的 XML 序列化）
        /// </summary>
        bool SaveUserPurview(string userSetting, int userId);

        /// <summary>
        /// 添加会员；UserId 为 0 时取最大ID加一并写回
        /// </summary>
        bool Add(UserInfo userInfo);

        /// <summary>
        /// 是否已有此会员名
        /// </summary>
        bool Exists(string userName);

        /// <summary>
        /// 是否有属于客户 clientId 的会员
        /// </summary>
        bool ExistsUserByClientId(int clientId);

        /// <summary>
        /// 属于客户 clientId 的会员的会员名，没有时为空字符串
        /// </summary>
        string GetUserNameByClientId(int clientId);

        /// <summary>
        /// 以此邮箱注册的会员，没有时 IsNull 为 true
        /// </summary>
        UserInfo GetUsersByEmail(string email);

        /// <summary>
        /// 会员的积分加上 expNum（可为负数）
        /// </summary>
        bool UpdateUserExp(string userName, int expNum);

        /// <summary>
        /// 把联系人的自定义字段（FieldLevel 1）写入会员模型表 tableName（ID 为联系人ID）
        /// </summary>
        bool AddUserOption(string tableName, ContacterInfo contacterInfo);
    }
}

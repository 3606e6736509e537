using System;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 会员问答积分数据访问接口
    /// </summary>
    public interface IUserQAPoint
    {
        /// <summary>
        /// 增减指定会员的QA积分(可以指定一个或多个会员,多个会员用逗号隔开)
        /// </summary>
        bool AddQAPointForUsers(string toUserIdList, int userQAPoint);

        /// <summary>
        /// 增减指定起始--结束注册日期的会员的QA积分
        /// </summary>
        bool AddQAPointForRegDate(DateTime startDate, DateTime endDate, int userQAPoint);

        /// <summary>
        /// 增减指定会员组中的会员的QA积分
        /// </summary>
        bool AddQAPointForGroups(string groupListId, int userQAPoint);

        /// <summary>
        /// 增减所有会员的QA积分
        /// </summary>
        bool AddQAPointForAll(int userQAPoint);
    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.IDal.Recruitment
{
    /// <summary>
    /// 简历数据访问接口
    /// </summary>
    public interface IResumeManage
    {
        /// <summary>
        /// 返回简历总数
        /// </summary>
        int GetTotalOfResume();

        /// <summary>
        /// 查询简历
        /// </summary>
        IList<ResumeInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword);

        /// <summary>
        /// 增加简历
        /// </summary>
        bool Add(ResumeInfo resumeInfo);

        /// <summary>
        /// 得到最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 更新简历
        /// </summary>
        bool Update(ResumeInfo resumeInfo);

        /// <summary>
        /// 删除简历
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 根据会员名称得到简历数量
        /// </summary>
        int GetIDCountbyUserName(string UserName);

        /// <summary>
        /// 根据编号得到简历信息
        /// </summary>
        ResumeInfo GetResumeById(int id);

        /// <summary>
        /// 根据会员名称得到简历信息
        /// </summary>
        ResumeInfo GetResumeByUserName(string username);
    }
}

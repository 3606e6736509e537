using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.IDal.Recruitment
{
    /// <summary>
    /// 职位申请数据访问接口
    /// </summary>
    public interface IApplyJob
    {
        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfCareeers();

        /// <summary>
        /// 获取CareersList
        /// </summary>
        IList<ApplyJobInfo> GetCareersList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfApplyJob();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(ApplyJobInfo applyJobInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(ApplyJobInfo applyJobInfo);

        /// <summary>
        /// Returns true when no application exists yet for this job and résumé pair, so true means the pair is not a duplicate.
        /// </summary>
        bool Repeat(int jobId, int resumeId);

        /// <summary>
        /// Returns true only when no application references the job.
        /// </summary>
        bool DelOK(int jobId);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ApplyJobInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, string type);

        /// <summary>
        /// 获取ApplyJobInfoById
        /// </summary>
        ApplyJobInfo GetApplyJobInfoById(int id);

        /// <summary>
        /// Changes only Auditing and leaves the other columns as they are.
        /// </summary>
        bool UpdateAudting(int id, int auditing);
    }
}

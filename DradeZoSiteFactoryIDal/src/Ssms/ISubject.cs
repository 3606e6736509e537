using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 科目(基础数据)数据访问接口
    /// </summary>
    public interface ISubject
    {
        /// <summary>
        /// 添加科目，新ID写回 subjectInfo
        /// </summary>
        bool Add(SubjectInfo subjectInfo);

        /// <summary>
        /// 更新科目
        /// </summary>
        bool Update(SubjectInfo subjectInfo);

        /// <summary>
        /// 删除科目及其考试科目、成绩、目标分数和带班
        /// </summary>
        bool Delete(int subjectId);

        /// <summary>
        /// 根据ID获取科目
        /// </summary>
        SubjectInfo GetSubjectById(int id);

        /// <summary>
        /// 获取科目分页列表；type 为 "1" 时倒序
        /// </summary>
        IList<SubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string type);

        /// <summary>
        /// 获取科目分页列表
        /// </summary>
        IList<SubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int status);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfSubject();

        /// <summary>
        /// 根据科目ID获取科目名称
        /// </summary>
        string GetSubjectsNameBysubjectId(int subjectId);

        /// <summary>
        /// 根据科目名称获取科目ID
        /// </summary>
        int GetSubjectIdBySubjectsName(string subjectsName);

        /// <summary>
        /// 根据状态获取科目数量
        /// </summary>
        int SubjectNum(int status);

        /// <summary>
        /// 科目名称是否存在
        /// </summary>
        bool ExistssubjectName(string subjectName);

        /// <summary>
        /// 锁定删除科目
        /// </summary>
        bool LockedSubject(int subjectId, int status);

        /// <summary>
        /// 获取正常科目的ID集合
        /// </summary>
        ArrayList GetSubjectId();

        /// <summary>
        /// 根据科目ID串获取 [ID串, 名称串]
        /// </summary>
        string[] GetSubjectDicById(string arrayId, int status);
    }
}

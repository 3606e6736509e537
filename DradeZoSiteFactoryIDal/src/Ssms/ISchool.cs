using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 学校数据访问接口
    /// </summary>
    public interface ISchool
    {
        /// <summary>
        /// 添加学校，新ID写回 schoolInfo
        /// </summary>
        bool Add(SchoolInfo schoolInfo);

        /// <summary>
        /// 更新学校
        /// </summary>
        bool Update(SchoolInfo schoolInfo);

        /// <summary>
        /// 删除学校及其年级、班级、学生、教师、成绩和课表
        /// </summary>
        bool Delete(int schoolId);

        /// <summary>
        /// 根据ID获取学校
        /// </summary>
        SchoolInfo GetSchoolById(int id);

        /// <summary>
        /// 获取学校分页列表；Disabled 为 "all" 时列出全部
        /// </summary>
        IList<SchoolInfo> GetList(int startRowIndexId, int maxNumberRows, string Disabled);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfSchool();

        /// <summary>
        /// 获取最大学校ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 设置排序ID
        /// </summary>
        bool SetOrderId(int schoolId, int orderId);

        /// <summary>
        /// 启用禁用学校
        /// </summary>
        bool DisableSchool(int schoolId, bool disabled);

        /// <summary>
        /// 根据学校ID获取学校名称
        /// </summary>
        string GetSchoolNameById(int schoolId);

        /// <summary>
        /// 获取学校名称列表
        /// </summary>
        Dictionary<int, string> GetSchoolList();

        /// <summary>
        /// 根据学校ID获取学校标识码
        /// </summary>
        string GetSchoolCodeBySchoolId(int schoolId);

        /// <summary>
        /// 检查学校名称是否存在
        /// </summary>
        bool CheckSchoolName(string schoolName);
    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.IDal.Recruitment
{
    /// <summary>
    /// 职位类别数据访问接口
    /// </summary>
    public interface IJobTypeManage
    {
        /// <summary>
        /// 添加职业类别
        /// </summary>
        bool Add(JobTypeInfo jobTypeInfo);

        /// <summary>
        /// 更新职业类别
        /// </summary>
        bool Update(JobTypeInfo jobTypeInfo);

        /// <summary>
        /// 删除职业类别
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 根据ID读取一条记录
        /// </summary>
        JobTypeInfo GetJobTypeById(int id);

        /// <summary>
        /// 获取父级类别
        /// </summary>
        IList<JobTypeInfo> GetParentType(int id);

        /// <summary>
        /// 判断资料是否含有子资料
        /// </summary>
        bool HasChild(int id);

        /// <summary>
        /// 根据ParentId获取子类
        /// </summary>
        IList<JobTypeInfo> GetTypeByParentID(int id);

        /// <summary>
        /// 根据职业ID获取职业信息
        /// </summary>
        IList<JobTypeInfo> GetTypeSelected(string id, bool parent);

        /// <summary>
        /// 读取职业分类列表
        /// </summary>
        IList<JobTypeInfo> GetList(int startRowIndexId, int maxNumberRows, string parent);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 获取最大排序号
        /// </summary>
        int GetMaxOrderId(int id);

        /// <summary>
        /// 获取专业分类总数
        /// </summary>
        int GetTotalOfJobType();
    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 问答头衔数据访问接口
    /// </summary>
    public interface IHonor
    {
        /// <summary>
        /// 获取用户等级的最大Id
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 查看用户等级分类是否存在
        /// </summary>
        bool Exist(int honorTypeId);

        /// <summary>
        /// 单个插入-添加用户等级
        /// </summary>
        bool Add(HonorInfo honorInfo);

        /// <summary>
        /// 更新用户等级
        /// </summary>
        bool Update(HonorInfo honorInfo);

        /// <summary>
        /// 更新用户等级
        /// </summary>
        bool UpdateHonor(int honorId, int type, string grade, string honor, int minPoint, int maxPoint);

        /// <summary>
        /// 删除用户等级
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 获取用户等级最大分值
        /// </summary>
        int GetMaxPointByHonorTypeId(int honorTypeId);

        /// <summary>
        /// 检测用户等级分值是否在某等级范围内
        /// </summary>
        bool CheckIsIncluded(int honorId, int honorTypeId, int minPoint, int maxPoint);

        /// <summary>
        /// 获取全部用户等级Id
        /// </summary>
        string GetHonorId(string honorTypeId);

        /// <summary>
        /// 根据用户等级Id获取用户等级
        /// </summary>
        HonorInfo GetHonorById(int id);

        /// <summary>
        /// 分页获取用户等级
        /// </summary>
        IList<HonorInfo> GetList(int startRowIndexId, int maxNumberRows, int honorTypeId);

        /// <summary>
        /// 获取用户等级条数
        /// </summary>
        int GetTotalOfHonor();
    }
}

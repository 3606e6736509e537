using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 学校组织结构数据访问接口
    /// </summary>
    public interface INodeOfSchool
    {
        /// <summary>
        /// 添加节点
        /// </summary>
        bool Add(NodeOfSchoolInfo nodeOfSchoolInfo);

        /// <summary>
        /// 更新节点
        /// </summary>
        bool Update(NodeOfSchoolInfo nodeOfSchoolInfo);

        /// <summary>
        /// 删除节点
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 根据ID获取节点，没有时返回 null
        /// </summary>
        NodeOfSchoolInfo GetNodeOfSchoolById(int id);

        /// <summary>
        /// 获取节点分页列表
        /// </summary>
        IList<NodeOfSchoolInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfNodeOfSchool();
    }
}

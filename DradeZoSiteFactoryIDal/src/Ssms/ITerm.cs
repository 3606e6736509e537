using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 学期数据访问接口
    /// </summary>
    public interface ITerm
    {
        /// <summary>
        /// 添加学期，新ID写回 termInfo
        /// </summary>
        bool Add(TermInfo termInfo);

        /// <summary>
        /// 更新学期
        /// </summary>
        bool Update(TermInfo termInfo);

        /// <summary>
        /// 删除学期
        /// </summary>
        bool Delete(int termId);

        /// <summary>
        /// 根据ID获取学期，没有时返回 null
        /// </summary>
        TermInfo GetTermById(int id);

        /// <summary>
        /// 获取学期分页列表
        /// </summary>
        IList<TermInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取最大学期ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 学期名称是否存在
        /// </summary>
        bool ExistsTermName(string TermName);

        /// <summary>
        /// 设置学期状态，其它学期均置为 false
        /// </summary>
        bool DisableTerm(int termId, bool disabled);

        /// <summary>
        /// 取消所有学期的状态
        /// </summary>
        bool SetStatus();

        /// <summary>
        /// 获取当前学期的名称
        /// </summary>
        string GetActivetiesTermName();

        /// <summary>
        /// 获取当前学期ID
        /// </summary>
        int GetActivetiesTermId();

        /// <summary>
        /// 获取学期名称
        /// </summary>
        string GetTermNameBy(int termId);

        /// <summary>
        /// 获取学期备注
        /// </summary>
        string GetTermRemarkBy(int termId);
    }
}

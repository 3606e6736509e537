using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户投诉数据访问接口
    /// </summary>
    public interface IComplain
    {
        /// <summary>
        /// 添加投诉记录，新ID写回 info
        /// </summary>
        bool Add(ComplainItemInfo info);

        /// <summary>
        /// 更新投诉记录
        /// </summary>
        bool Update(ComplainItemInfo info);

        /// <summary>
        /// 删除所选投诉记录
        /// </summary>
        bool Delete(string itemIdList);

        /// <summary>
        /// 根据ID获取投诉记录，没有时 IsNull 为 true
        /// </summary>
        ComplainItemInfo GetComplainById(int itemId);

        /// <summary>
        /// 投诉列表：type 4～7 为状态 0～3；field 0 按客户ID、3 按会员名、99 高级搜索
        /// </summary>
        IList<ComplainItemInfo> GetList(int startRowIndex, int maximumRows, int searchType, int field, string keyword, int type);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotal();
    }
}

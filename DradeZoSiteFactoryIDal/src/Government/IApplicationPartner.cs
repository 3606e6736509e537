using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 申请表的合作单位数据访问接口
    /// </summary>
    public interface IApplicationPartner
    {
        /// <summary>
        /// 增加记录
        /// </summary>
        bool Add(ApplicationPartnerInfo applicationPartnerInfo);

        /// <summary>
        /// 更新记录
        /// </summary>
        bool Update(ApplicationPartnerInfo applicationPartnerInfo);

        /// <summary>
        /// 根据Id，删除记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// Returns null when no row has the Id; the object created first is replaced on both paths.
        /// </summary>
        ApplicationPartnerInfo GetApplicationPartnerById(int id);

        /// <summary>
        /// Pages through every row, newest first by Id, with no filter.
        /// </summary>
        IList<ApplicationPartnerInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfApplicationPartner();
    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 问题类型分配的数据访问接口
    /// </summary>
    public interface IQuestionAllot
    {
        /// <summary>
        /// 把问题类型分配给管理员（已分配时不重复）
        /// </summary>
        bool Add(int typeId, int adminId);

        /// <summary>
        /// 取消分配
        /// </summary>
        bool Delete(int typeId, int adminId);

        /// <summary>
        /// 全部分配
        /// </summary>
        IList<QuestionAllotInfo> GetList();

        /// <summary>
        /// 管理员的分配
        /// </summary>
        IList<QuestionAllotInfo> GetListByAdminId(int adminId);
    }
}

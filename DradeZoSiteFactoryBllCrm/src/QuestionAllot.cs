using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 问题类型分配给管理员
    /// </summary>
    public sealed class QuestionAllot
    {
        private static readonly IQuestionAllot dal = DataAccess.CreateQuestionAllot();

        private QuestionAllot()
        {
        }

        /// <summary>
        /// 把问题类型分配给管理员
        /// </summary>
        public static bool Add(int typeId, int adminId)
        {
            return dal.Add(typeId, adminId);
        }

        /// <summary>
        /// 取消分配
        /// </summary>
        public static bool Delete(int typeId, int adminId)
        {
            return dal.Delete(typeId, adminId);
        }

        /// <summary>
        /// 全部分配
        /// </summary>
        public static IList<QuestionAllotInfo> GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 管理员的分配
        /// </summary>
        public static IList<QuestionAllotInfo> GetListByAdminId(int adminId)
        {
            return dal.GetListByAdminId(adminId);
        }
    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户投诉
    /// </summary>
    public sealed class Complain
    {
        private static readonly IComplain dal = DataAccess.CreateComplain();

        private Complain()
        {
        }

        /// <summary>
        /// 添加投诉记录
        /// </summary>
        public static bool Add(ComplainItemInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新投诉记录
        /// </summary>
        public static bool Update(ComplainItemInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除所选投诉记录
        /// </summary>
        public static bool Delete(string itemIdList)
        {
            return dal.Delete(itemIdList);
        }

        /// <summary>
        /// 根据ID获取投诉记录
        /// </summary>
        public static ComplainItemInfo GetComplainById(int itemId)
        {
            return dal.GetComplainById(itemId);
        }

        /// <summary>
        /// 投诉记录某一选项字段的文字；回访评分（ConfirmScore）与服务记录共用其选项
        /// </summary>
        public static string GetFiledNameById(string fieldName, int id)
        {
            return Choiceset.GetDataText(fieldName == "ConfirmScore" ? "PE_ServiceItem" : "PE_ComplainItem", fieldName, id);
        }

        /// <summary>
        /// 记录状态的文字
        /// </summary>
        public static string GetStatus(int status)
        {
            switch (status)
            {
                case 0:
                    return "未处理";
                case 1:
                    return "处理中";
                case 2:
                    return "已处理";
                case 3:
                    return "已回访";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 投诉记录列表
        /// </summary>
        public static IList<ComplainItemInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, int field, string keyword, int type)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, field, keyword, type);
        }

        /// <summary>
        /// 投诉记录列表的记录总数
        /// </summary>
        public static int GetTotal(int searchType, int field, string keyword, int type)
        {
            return dal.GetTotal();
        }
    }
}

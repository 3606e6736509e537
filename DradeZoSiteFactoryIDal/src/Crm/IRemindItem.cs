using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 预约提醒数据访问接口
    /// </summary>
    public interface IRemindItem
    {
        /// <summary>
        /// 添加提醒，新ID写回 info
        /// </summary>
        bool Add(RemindItemInfo info);

        /// <summary>
        /// 更新提醒
        /// </summary>
        bool Update(RemindItemInfo info);

        /// <summary>
        /// 删除所选提醒（PR_Crm_RemindItem_Delete）
        /// </summary>
        bool Delete(string remindId);

        /// <summary>
        /// 根据ID获取提醒，没有时 IsNull 为 true
        /// </summary>
        RemindItemInfo GetInfoByRemindId(int remindId);

        /// <summary>
        /// 提醒列表；searchType 100 时按 Field 与 FieldValue 查
        /// </summary>
        IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword, string FieldValue, string Field);

        /// <summary>
        /// 提醒列表
        /// </summary>
        IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword);

        /// <summary>
        /// 获取最大提醒ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 满足条件的提醒
        /// </summary>
        DataTable GetRemindList(string condition);

        /// <summary>
        /// 上一次列表的记录总数
        /// </summary>
        int GetTotal();

        /// <summary>
        /// 设置是否已处理
        /// </summary>
        void SetStatus(int remindId, bool value);

        /// <summary>
        /// 到期的提醒与其创建者（PR_Crm_RemindItem_GetInfoByTime）
        /// </summary>
        DataSet GetInfoList(int time);
    }
}

using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.IDal.Work
{
    /// <summary>
    /// 工作数据访问接口
    /// </summary>
    public interface IWorkManage
    {
        /// <summary>
        /// 增加一项工作及其自定义表单数据（编号为最大编号加一，写回 WorkId）
        /// </summary>
        bool Add(WorkInfo workInfo, DataTable customFormData);

        /// <summary>
        /// 修改工作及其自定义表单数据
        /// </summary>
        bool Update(WorkInfo workInfo, DataTable customFormData);

        /// <summary>
        /// 修改工作的状态
        /// </summary>
        bool UpdateStatus(int workId, int status);

        /// <summary>
        /// 修改某分类下所有工作的状态
        /// </summary>
        bool UpdateByCategoryId(int categoryId, int status);

        /// <summary>
        /// 删除工作及其在自定义表单数据表中的行
        /// </summary>
        bool Delete(int workId, string formTableName);

        /// <summary>
        /// 按流程与状态重新确定处理工作的下一步角色
        /// </summary>
        bool UpdateWorkNextProcessRoles(int workId, int workFlowId, int status);

        /// <summary>
        /// 工作在自定义表单数据表中的行
        /// </summary>
        DataTable GetCustomFormData(string customFormTableName, int id);

        /// <summary>
        /// 按ID取得工作，没有时为空记录
        /// </summary>
        WorkInfo GetWorkInfoById(int workId);

        /// <summary>
        /// 按分类、状态、角色与关键字分页取得工作
        /// </summary>
        IList<WorkInfo> GetWorkList(int startRowIndexId, int maxNumberRows, int workCategoryId, int sortType, int status, string roleIds, string searchField, string keyword);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfWorkInfo();
    }
}

/*
 * Static business-layer facade for workflow works, built on a data-access object from the
 * DataAccess factory. Add and Update store a work together with its custom form rows. They then
 * recompute the roles allowed to act next from the flow of the work's category, and register
 * related files through the accessories Files helper, tagged "add" or "modify". UpdateStatus,
 * Delete and UpdateWorkNextProcessRoles reread the work first and stop when its IsNull flag is
 * set. WorkCategory.Delete calls DeleteByCategoryId when a category is removed.
 */
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.IDal.Work;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.Bll.Work
{
    /// <summary>
    /// 工作流管理业务逻辑类
    /// </summary>
    public sealed class WorkManage
    {
        private static readonly IWorkManage dal = DataAccess.CreateWorkManage();

        /// <summary>
        /// 构造函数
        /// </summary>
        private WorkManage()
        { }


        //------------工作流WorkInfo------------
        #region 增删改方法

        /// <summary>
        /// 向用户工作表添加一个工作事件
        /// </summary>
        public static bool Add(WorkInfo workInfo, DataTable customFormData)
        {
            if (dal.Add(workInfo, customFormData))
            {
                // This runs only after the insert succeeds and uses workInfo.WorkId as it stands
                // once dal.Add returns. Neither this call nor the file step is checked, so true
                // only means the row was stored.
                UpdateWorkNextProcessRoles(workInfo.WorkId, workInfo.Status);
                DradeZo.SiteFactory.Bll.Accessories.Files.AddAddRelationFiles(workInfo.WorkId, InfoFileRelation.Work, customFormData, "add");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更改用户工作表中一个工作事件信息
        /// </summary>
        public static bool Update(WorkInfo workInfo, DataTable customFormData)
        {
            if (dal.Update(workInfo, customFormData))
            {
                UpdateWorkNextProcessRoles(workInfo.WorkId, workInfo.Status);
                DradeZo.SiteFactory.Bll.Accessories.Files.AddAddRelationFiles(workInfo.WorkId, InfoFileRelation.Work, customFormData, "modify");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据ID更新work的当前节点状态
        /// </summary>
        public static bool UpdateStatus(int workId, int status)
        {
            // Loading the work first means a missing one (IsNull) short-circuits the condition
            // before any status update reaches the data layer.
            WorkInfo workInfo = dal.GetWorkInfoById(workId);
            if (!workInfo.IsNull && dal.UpdateStatus(workId, status))
            {
                // The roles are recomputed with the status just written, and their result does not
                // change the return value.
                UpdateWorkNextProcessRoles(workId, status);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据工作的唯一ID删除一个工作流中的工作
        /// </summary>
        public static bool Delete(int workId)
        {
            // The stored record supplies FormTable, which the data layer needs alongside the id;
            // callers pass only the id.
            WorkInfo workInfo = dal.GetWorkInfoById(workId);
            if (!workInfo.IsNull)
            {
                return dal.Delete(workId, workInfo.FormTable);
            }
            return false;
        }

        /// <summary>
        /// 将工作从工作分类列表中移除到回收站
        /// </summary>
        public static bool DeleteByCategoryId(int categoryId)
        {
            // This hands the category id and the fixed value -3 to UpdateByCategoryId rather than
            // deleting any rows.
            return dal.UpdateByCategoryId(categoryId, -3);
        }
        #endregion

        #region 工作流自身逻辑方法

        /// <summary>
        /// 更改工作的当前节点状态，并且自动生成下一步操作的网站角色字符串
        /// </summary>
        public static bool UpdateWorkNextProcessRoles(int workId, int status)
        {
            // The work gives its WorkCategoryId, and that category gives the FlowId the data layer
            // combines with status. The category lookup is not checked for IsNull before FlowId is
            // read.
            WorkInfo workInfo = GetWorkInfoById(workId);
            if (workInfo.IsNull) return false;

            WorkCategoryInfo workCategoryInfo = WorkCategory.GetWorkCategoryById(workInfo.WorkCategoryId);

            return dal.UpdateWorkNextProcessRoles(workId, workCategoryInfo.FlowId, status);
        }

        /// <summary>
        /// 更改工作的当前节点状态，并且自动生成下一步操作的网站角色字符串
        /// </summary>
        public static bool UpdateInfoNextProcessRoles(int workId, int workFlowId, int status)
        {
            // This is the same data call without the two lookups, for callers that already know
            // the flow id.
            return dal.UpdateWorkNextProcessRoles(workId, workFlowId, status);
        }

        /// <summary>
        /// 获取客户表单数据
        /// </summary>
        public static DataTable GetCustomFormData(string customFormTableName, int id)
        {
            return dal.GetCustomFormData(customFormTableName, id);
        }
        #endregion

        #region 查询方法

        /// <summary>
        /// 返回工作流中的工作实体
        /// </summary>
        public static WorkInfo GetWorkInfoById(int workId)
        {
            return dal.GetWorkInfoById(workId);
        }

        public static IList<WorkInfo> GetWorkList(int startRowIndexId, int maxNumberRows, int workCategoryId, int sortType, int status, string searchField, string keyword)
        {
            // A super admin sends an empty roles string to the data layer; any other admin sends
            // their Roles value so the query can filter by it.
            string roles = "";
            // This reads the ambient PEContext, so it needs a current admin context to be present
            // when called.
            bool isSuperAdmin = DradeZo.Framework.Components.PEContext.Current.Admin.IsSuperAdmin;

            if (!isSuperAdmin)
            {
                roles = DradeZo.Framework.Components.PEContext.Current.Admin.Roles;
            }
            return dal.GetWorkList(startRowIndexId, maxNumberRows, workCategoryId, sortType, status, roles, searchField, keyword);
        }

        public static int GetTotalOfWorkInfo(int workCategoryId, int sortType, int status, string searchField, string keyword)
        {
            return dal.GetTotalOfWorkInfo();
        }
        #endregion

    }
}

/*
 * Static business-layer facade over a work-category data-access object, which the DataAccess
 * factory creates once. Most methods pass their arguments straight to that object and return its
 * result. Delete adds logic: after the data layer reports success, it hands the category id to
 * WorkManage.DeleteByCategoryId for that category's works. AddBoundCustomFormList also adds logic:
 * it replaces a category's form bindings by clearing them first and then adding each item of the
 * new list.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.IDal.Work;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.Bll.Work
{
    /// <summary>
    /// 工作流工作分类管理业务逻辑类
    /// </summary>
    public sealed class WorkCategory
    {
        /// <summary>
        /// Every static method shares this object, and it is created in the static initializer, so
        /// a factory failure surfaces as a type initialization error the first time the class is
        /// used.
        /// </summary>
        private static readonly IWorkCategory dal = DataAccess.CreateWorkCategory();

        /// <summary>
        /// 构造函数
        /// </summary>
        private WorkCategory()
        { }


        //------------WorkCategory------------
        #region 增删改方法
        /// <summary>
        /// 增加工作分类
        /// </summary>
        public static bool Add(WorkCategoryInfo workCategoryInfo)
        {
            return dal.Add(workCategoryInfo);
        }
        /// <summary>
        /// 删除工作分类
        /// </summary>
        public static bool Delete(int id)
        {
            // The category's works are handed to WorkManage only when the category row itself was
            // deleted; if the data layer returns false, nothing else is touched.
            if (dal.Delete(id))
            {
                // The result of DeleteByCategoryId is ignored, so Delete still reports true when
                // that step returns false.
                WorkManage.DeleteByCategoryId(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 删除分类绑定的自定义表单
        /// </summary>
        public static bool DeleteBoundCustomForm(int workCateoryId)
        {
            return dal.DeleteBoundCustomForm(workCateoryId);
        }
        /// <summary>
        /// 获取工作分类绑定的自定义表单列表。
        /// </summary>
        public static IList<WorkCategoryCustomFormInfo> GetBoundCustomFormList(int workCateoryId)
        {
            return dal.GetBoundCustomFormList(workCateoryId);
        }

        /// <summary>
        /// 指定分类id，获取分类绑定的自定义表单
        /// </summary>
        public static WorkCategoryCustomFormInfo GetBoundCustomForm(int workCateoryId, int customFormId)
        {
            return dal.GetBoundCustomForm(workCateoryId, customFormId);
        }

        /// <summary>
        ///添加分类与自定义表单的绑定关系
        /// </summary>
        public static void AddBoundCustomFormList(int workCateoryId, IList<WorkCategoryCustomFormInfo> workCategoryCustomFormInfoList)
        {
            // Clearing first makes the list a full replacement, so an empty list leaves the
            // category with no bound forms. The Add results are not checked. The workCateoryId
            // argument is not written into the items, so each item must already carry the category
            // id it should be bound to.
            dal.DeleteBoundCustomForm(workCateoryId);
            foreach (WorkCategoryCustomFormInfo workCategoryCustomFormInfo in workCategoryCustomFormInfoList)
            {
                dal.AddBoundCustomForm(workCategoryCustomFormInfo);
            }
        }
        /// <summary>
        /// 添加分类与自定义表单的绑定关系
        /// </summary>
        public static bool AddBoundCustomForm(WorkCategoryCustomFormInfo workCategoryCustomFormInfo)
        {
            return dal.AddBoundCustomForm(workCategoryCustomFormInfo);
        }

        /// <summary>
        /// 修改工作分类
        /// </summary>
        public static bool Update(WorkCategoryInfo workCategoryInfo)
        {
            return dal.Update(workCategoryInfo);
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 获得指定分类信息
        /// </summary>
        public static WorkCategoryInfo GetWorkCategoryById(int id)
        {
            return dal.GetWorkCategoryById(id);
        }

        /// <summary>
        /// 获得指定父节点的工作分类列表
        /// </summary>
        public static IList<WorkCategoryInfo> GetWorkCategoryListByParentId(int parentId)
        {
            return dal.GetWorkCategoryListByParentId(parentId);
        }
        #endregion

    }
}

using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.IDal.Work
{
    /// <summary>
    /// 工作分类数据访问接口
    /// </summary>
    public interface IWorkCategory
    {
        /// <summary>
        /// 增加一个工作分类（编号为最大编号加一，写回 Id）
        /// </summary>
        bool Add(WorkCategoryInfo workCategoryInfo);

        /// <summary>
        /// 修改工作分类
        /// </summary>
        bool Update(WorkCategoryInfo workCategoryInfo);

        /// <summary>
        /// 删除工作分类
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 按ID取得工作分类，没有时为空记录
        /// </summary>
        WorkCategoryInfo GetWorkCategoryById(int id);

        /// <summary>
        /// 某分类的子分类
        /// </summary>
        IList<WorkCategoryInfo> GetWorkCategoryListByParentId(int parentId);

        /// <summary>
        /// 给分类绑定一个自定义表单
        /// </summary>
        bool AddBoundCustomForm(WorkCategoryCustomFormInfo workCategoryCustomFormInfo);

        /// <summary>
        /// 删除分类所绑定的自定义表单
        /// </summary>
        bool DeleteBoundCustomForm(int workCateoryId);

        /// <summary>
        /// 分类所绑定的自定义表单
        /// </summary>
        IList<WorkCategoryCustomFormInfo> GetBoundCustomFormList(int workCateoryId);

        /// <summary>
        /// 分类与一个自定义表单的绑定，没有时为空记录
        /// </summary>
        WorkCategoryCustomFormInfo GetBoundCustomForm(int workCateoryId, int customFormId);
    }
}

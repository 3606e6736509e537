using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 问题分类数据访问接口
    /// </summary>
    public interface IQuestionCategory
    {
        /// <summary>
        /// 得到最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// OrderId is numbered per parent.
        /// </summary>
        int GetMaxOrderId(int id);

        /// <summary>
        /// 创建分类信息
        /// </summary>
        bool Add(QuestionCategoryInfo categoryInfo);

        /// <summary>
        /// 更新分类信息
        /// </summary>
        bool Update(QuestionCategoryInfo categoryInfo);

        /// <summary>
        /// 删除分类信息
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        QuestionCategoryInfo GetCategoryById(int id);

        /// <summary>
        /// 得到一级分类和二级分类的名称
        /// </summary>
        DataTable GetCategoryName(string categoryIds);

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        IList<QuestionCategoryInfo> GetList(int startRowIndexId, int maxNumberRows, string parent);

        /// <summary>
        /// 获取结果集总条数
        /// </summary>
        int GetTotalOfCategory();

        /// <summary>
        /// 获取分类列表
        /// </summary>
        IList<QuestionCategoryInfo> GetCategoryList(int id);

        /// <summary>
        /// 判断当前类别是否有子类
        /// </summary>
        bool HasChild(int id);
    }
}

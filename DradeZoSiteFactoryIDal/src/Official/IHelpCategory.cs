using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Official;

namespace DradeZo.SiteFactory.IDal.Official
{
    /// <summary>
    /// 系统帮助分类数据访问接口
    /// </summary>
    public interface IHelpCategory
    {
        /// <summary>
        /// 获得帮助表
        /// </summary>
        IList<HelpCategoryInfo> GetHelpCategoryList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 根据类Id得到而帮助表类Info
        /// </summary>
        HelpCategoryInfo GetHelpCategoryByCategoryId(int categoryId);

        /// <summary>
        /// 插入一条记录，成功返回 True，否则返回 False
        /// </summary>
        bool InsertHelpCategory(HelpCategoryInfo helpCategoryInfo);

        /// <summary>
        /// 更新一条记录，成功返回 True，否则返回 False
        /// </summary>
        bool UpdateHelpCategory(HelpCategoryInfo helpCategoryInfo);

        /// <summary>
        /// 删除帮助表
        /// </summary>
        bool DeleteHelpCategory(string categoryId);

        /// <summary>
        /// 获得记录总数
        /// </summary>
        int GetTotalOfHelpCategory();
    }
}

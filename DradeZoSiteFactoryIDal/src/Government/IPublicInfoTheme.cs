using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 政务公开主题数据访问接口
    /// </summary>
    public interface IPublicInfoTheme
    {
        /// <summary>
        /// 增加主题
        /// </summary>
        bool Add(PublicInfoThemeInfo publicInfoThemeInfo);

        /// <summary>
        /// 更新政务公开主题信息
        /// </summary>
        bool Update(PublicInfoThemeInfo publicInfoThemeInfo);

        /// <summary>
        /// 删除主题
        /// </summary>
        bool Delete(int themeId, bool isParent);

        /// <summary>
        /// 根据主题Id获取主题信息
        /// </summary>
        PublicInfoThemeInfo GetThemeInfoByThemeId(int themeId);

        /// <summary>
        /// 根据父类Id获取该父类下的主题列表
        /// </summary>
        IList<PublicInfoThemeInfo> GetListByParentId(int parentId);

        /// <summary>
        /// 获取所有父类列表
        /// </summary>
        IList<PublicInfoThemeInfo> GetParentList();

        /// <summary>
        /// 获取所有主题列表
        /// </summary>
        IList<PublicInfoThemeInfo> GetList();

        /// <summary>
        /// 更新一级排序（用拖动更新排序必须执行的）
        /// </summary>
        void UpdateRootOrder(int parentId, int rootId);
    }
}

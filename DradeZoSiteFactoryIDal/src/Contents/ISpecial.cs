using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 专题数据访问接口
    /// </summary>
    public interface ISpecial
    {
        /// <summary>
        /// 取得专题；没有时 IsNull 为 true
        /// </summary>
        SpecialInfo GetSpecialInfoById(int specialId);

        /// <summary>
        /// 取得专题类别；没有时 IsNull 为 true
        /// </summary>
        SpecialCategoryInfo GetSpecialCategoryInfoById(int specialCategoryId);

        /// <summary>
        /// 所有专题，按类别与排序
        /// </summary>
        IList<SpecialInfo> GetSpecialList();

        /// <summary>
        /// 内容所属的专题ID，逗号分隔
        /// </summary>
        string GetSpecialInfoIds(int generalId);

        /// <summary>
        /// 把内容加入专题（已在专题中的不重复加入）
        /// </summary>
        bool AddContentToSpecialInfo(int generalId, int specialId);
    }
}

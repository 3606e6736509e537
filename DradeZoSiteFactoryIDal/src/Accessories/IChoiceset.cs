using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 数据字典（选项集）数据访问接口
    /// </summary>
    public interface IChoiceset
    {
        /// <summary>
        /// 所有选项集
        /// </summary>
        IList<ChoicesetInfo> GetChoicesetList();

        /// <summary>
        /// 某表某字段的选项集，没有时 IsNull 为 true
        /// </summary>
        ChoicesetInfo GetChoicesetByName(string tableName, string fieldName);
    }
}

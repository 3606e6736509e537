using System.Collections.Generic;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.IDal.CommonModel
{
    /// <summary>
    /// 模型模板数据访问接口
    /// </summary>
    public interface IModelTemplate
    {
        /// <summary>
        /// 某类模型的模板，按模板ID排序；maxNumberRows 为 0 时取全部
        /// </summary>
        IList<ModelTemplatesInfo> GetModelTemplateInfoList(int startRowIndexId, int maxNumberRows, ModelType modelType);
    }
}

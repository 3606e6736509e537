/*
 * Lists the model templates of one model type for the add-model page. Paging arguments are passed
 * unchanged to a data-access object that is created once and shared by every call.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.Bll.CommonModel
{
    /// <summary>
    /// 模型模板：添加模型时可选的底本
    /// </summary>
    public sealed class ModelTemplate
    {
        /// <summary>
        /// Initialised once with the class, so all calls go through this single instance.
        /// </summary>
        private static readonly IModelTemplate dal = DataAccess.CreateModelTemplate();

        private ModelTemplate()
        {
        }

        /// <summary>
        /// 某类模型的模板；maxNumberRows 为 0 时取全部
        /// </summary>
        public static IList<ModelTemplatesInfo> GetModelTemplateInfoList(int startRowIndexId, int maxNumberRows, ModelType modelType)
        {
            return dal.GetModelTemplateInfoList(startRowIndexId, maxNumberRows, modelType);
        }
    }
}

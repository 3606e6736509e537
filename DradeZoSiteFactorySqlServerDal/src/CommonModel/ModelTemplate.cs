using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.SqlServerDal.CommonModel
{
    /// <summary>
    /// 数据访问类:模型模板（PE_ModelTemplates）
    /// </summary>
    public class ModelTemplate : IModelTemplate
    {
        /// <summary>
        /// 某类模型的模板，按模板ID排序；maxNumberRows 为 0 时取全部
        /// </summary>
        public IList<ModelTemplatesInfo> GetModelTemplateInfoList(int startRowIndexId, int maxNumberRows, ModelType modelType)
        {
            IList<ModelTemplatesInfo> list = new List<ModelTemplatesInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TemplateID, TemplateName FROM PE_ModelTemplates WHERE ModelType = @ModelType ORDER BY TemplateID",
                new Parameters("@ModelType", DbType.Int32, (int)modelType)))
            {
                for (int row = 0; rdr.Read() && (maxNumberRows <= 0 || list.Count < maxNumberRows); row++)
                {
                    if (row >= startRowIndexId)
                    {
                        list.Add(new ModelTemplatesInfo { TemplateId = rdr.GetInt32("TemplateID"), TemplateName = rdr.GetString("TemplateName") });
                    }
                }
            }
            return list;
        }
    }
}

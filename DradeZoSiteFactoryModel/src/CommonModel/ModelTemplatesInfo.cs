namespace DradeZo.SiteFactory.Model.CommonModel
{
    /// <summary>
    /// 模型模板（PE_ModelTemplates）：添加模型时可选的底本
    /// </summary>
    public class ModelTemplatesInfo
    {
        /// <summary>
        /// 模板ID
        /// </summary>
        public int TemplateId { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get; set; }
    }
}

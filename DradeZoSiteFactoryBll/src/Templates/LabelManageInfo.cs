using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 标签库中的一个标签：名称、分类（LabelType）、说明（LabelIntro）、标签文件的全文（Define）和标签模板。
    /// </summary>
    public class LabelManageInfo : EngineLabelManageInfo
    {
        /// <summary>
        /// 标签
        /// </summary>
        public LabelManageInfo()
        {
        }

        /// <summary>
        /// isNull 为 true 时表示标签不存在或标签文件无法解析
        /// </summary>
        public LabelManageInfo(bool isNull) : base(isNull)
        {
        }
    }
}

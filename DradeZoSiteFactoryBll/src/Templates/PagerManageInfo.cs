using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 分页标签库中的一个分页标签：名称、分类（LabelType）、说明（LabelIntro）和分页模板（LabelTemplate）。
    /// </summary>
    public class PagerManageInfo : EngineLabelManageInfo
    {
    }
}

namespace DradeZo.TemplateEngine
{
    /// <summary>
    /// 收费内容的处理，由 ChargeFactory 从 DradeZo.SiteFactory.Bll.Templates.Charge 创建。
    /// 本仓库中没有调用它的代码，因而没有成员。
    /// </summary>
    public interface ICharge
    {
    }
}

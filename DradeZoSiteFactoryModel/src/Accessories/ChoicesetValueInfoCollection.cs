using System.Collections.ObjectModel;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 选项集的选项，按序号排列
    /// </summary>
    public class ChoicesetValueInfoCollection : Collection<ChoicesetValueInfo>
    {
    }
}

using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 含税方式的选择
    /// </summary>
    public class TaxRateSetting : BaseUserControl
    {
        protected RadioButtonList RadlTaxRateType;

        /// <summary>
        /// 选中的含税方式
        /// </summary>
        public TaxRateType TaxRate
        {
            get { return (TaxRateType)DataConverter.CLng(RadlTaxRateType.SelectedValue); }
            set
            {
                ListItem item = RadlTaxRateType.Items.FindByValue(((int)value).ToString());
                if (item != null)
                {
                    RadlTaxRateType.ClearSelection();
                    item.Selected = true;
                }
            }
        }
    }
}

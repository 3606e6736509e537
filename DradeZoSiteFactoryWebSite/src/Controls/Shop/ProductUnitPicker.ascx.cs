using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 商品单位：录入或从常用单位中选取
    /// </summary>
    public class ProductUnitPicker : BaseUserControl
    {
        protected TextBox TxtUnit;
        protected DropDownList DropUnit;

        /// <summary>
        /// 商品单位
        /// </summary>
        public string ProductUnit
        {
            get { return TxtUnit.Text.Trim(); }
            set { TxtUnit.Text = value; }
        }
    }
}

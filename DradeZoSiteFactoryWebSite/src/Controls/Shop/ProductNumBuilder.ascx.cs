using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 商品编号：录入的编号，或选了自动生成时（或没有录入时）新生成的编号
    /// </summary>
    public class ProductNumBuilder : BaseUserControl
    {
        protected TextBox TxtProductNum;
        protected CheckBox ChkAutoBuildNum;

        /// <summary>
        /// 是否选了自动生成编号
        /// </summary>
        public bool IsChooseAutoBuildNum
        {
            get { return ChkAutoBuildNum.Checked; }
        }

        /// <summary>
        /// 商品编号；设置时取消自动生成
        /// </summary>
        public string ProductNum
        {
            get
            {
                if (ChkAutoBuildNum.Checked || string.IsNullOrEmpty(TxtProductNum.Text.Trim()))
                {
                    TxtProductNum.Text = Product.GetNewProductNumber();
                    ChkAutoBuildNum.Checked = false;
                }
                return TxtProductNum.Text.Trim();
            }
            set
            {
                TxtProductNum.Text = value;
                ChkAutoBuildNum.Checked = false;
            }
        }
    }
}

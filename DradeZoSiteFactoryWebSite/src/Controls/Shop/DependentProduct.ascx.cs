using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 捆绑销售的商品：商品ID以逗号分隔，不含商品自己
    /// </summary>
    public class DependentProduct : BaseUserControl
    {
        protected TextBox TxtDependentProducts;

        /// <summary>
        /// 商品所属的模型ID
        /// </summary>
        public void SetModelId(int modelId)
        {
            ViewState["ModelId"] = modelId;
        }

        /// <summary>
        /// 商品自己的ID
        /// </summary>
        public void SetProductId(int productId)
        {
            ViewState["ProductId"] = productId;
        }

        /// <summary>
        /// 显示捆绑销售的商品
        /// </summary>
        public void SetDependentProduct(string dependentProducts)
        {
            TxtDependentProducts.Text = dependentProducts;
        }

        /// <summary>
        /// 捆绑销售的商品ID，以逗号分隔；不是数字的与商品自己略去
        /// </summary>
        public string DependentProducts
        {
            get
            {
                StringBuilder productIds = new StringBuilder();
                int productId = DataConverter.CLng(ViewState["ProductId"]);
                foreach (string id in TxtDependentProducts.Text.Split(new[] { ',', '，' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    int dependentId = DataConverter.CLng(id.Trim());
                    if (dependentId > 0 && dependentId != productId)
                    {
                        StringHelper.AppendString(productIds, dependentId.ToString(), ",");
                    }
                }
                return productIds.ToString();
            }
        }
    }
}

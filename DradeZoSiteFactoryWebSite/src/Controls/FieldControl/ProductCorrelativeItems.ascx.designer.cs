using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class ProductCorrelativeItems
    {
        protected global::System.Web.UI.HtmlControls.HtmlTableRow Tab;

        protected FloatingDialog FdAddCorrelativeItemsProduct;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvProduct;
    }
}

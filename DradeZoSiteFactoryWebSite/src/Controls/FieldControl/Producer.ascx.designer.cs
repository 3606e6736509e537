using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class Producer
    {
        protected global::System.Web.UI.WebControls.TextBox TxtProducer;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtrProducer;

        protected FloatingDialog FloatingDialog;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqPrcTxtProducer;
    }
}

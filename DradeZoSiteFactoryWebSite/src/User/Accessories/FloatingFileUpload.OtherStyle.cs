using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public class FloatingFileUpload : FileUpload
    {
        public FloatingFileUpload()
            : base()
        { }
    }
}

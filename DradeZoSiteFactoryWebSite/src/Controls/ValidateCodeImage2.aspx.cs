/*
 * Hosts a ValidateCodeImage control; the code-behind adds no logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class ValidateCodeImage2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

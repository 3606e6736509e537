using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserExpLog
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedGridView EgvUserExpLog;
        protected ObjectDataSource OdsUserExpLog;
    }
}

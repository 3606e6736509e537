/*
 * Reads the SchoolId query value, with -1 as the fallback, and writes it into HdnSchoolId on every
 * request, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class GradeGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int schoolId = RequestInt32("SchoolId", -1);
            HdnSchoolId.Value =schoolId.ToString();

           
        }

    }
}

/*
 * Reads the grade id from the query string on first load, defaulting to -1, and holds it in a
 * hidden field next to the page's class repeater and data source.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public class StudentClassGuide : AdminPage
    {
        protected Repeater rptclass;
        protected HiddenField HdnGradeId;
        protected ObjectDataSource OdsClass;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int gradeId = RequestInt32("GradeId", -1);
                HdnGradeId.Value = gradeId.ToString();
            }
        }
    }
}

/*
 * Has an empty load handler; Subjects.aspx points the left frame at this page.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SubjectsGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

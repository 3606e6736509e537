/*
 * A plain class with no base type and no fields, and an empty parameterless constructor.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
   public  class TestSubjects
    {
       public TestSubjects()
        {
        }
    }
}

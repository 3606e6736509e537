/*
 * Code-behind for an admin page whose load handler has no statements; nothing here reads or fills
 * the form or the tree view declared for it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
   public partial class TestSubjectsManager : AdminPage
   {
      protected void Page_Load(object sender, EventArgs e)
      {
      }
   }
}

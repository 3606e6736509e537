/*
 * Code-behind for the guide page that Examination.aspx loads into the left frame; it derives from
 * AdminPage, and its load handler has no statements.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
   public partial class ExaminationGuide : AdminPage
   {
      protected void Page_Load(object sender, EventArgs e)
      {

      }
   }
}

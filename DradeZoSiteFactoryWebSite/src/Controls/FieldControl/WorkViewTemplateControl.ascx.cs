/*
 * User control holding one Field control; its page load handler does nothing.
 */
using System;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
   public class WorkViewTemplateControl : System.Web.UI.UserControl
   {
      protected DradeZo.SiteFactory.ExtendedControls.FieldControl Field;

      protected void Page_Load(object sender, EventArgs e)
      {
      }
   }
}

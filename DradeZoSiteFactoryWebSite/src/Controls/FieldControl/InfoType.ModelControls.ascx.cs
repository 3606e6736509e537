/*
 * Adds nothing to its base field control beyond an empty Page_Load handler.
 */
using System;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class InfoType : DradeZo.SiteFactory.ModelControls.BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

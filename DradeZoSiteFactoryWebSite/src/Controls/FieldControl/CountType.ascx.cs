/*
 * Counter field control with an empty Page_Load, adding no logic beyond BaseFieldControl and
 * markup.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 计数 字段控件
    /// </summary>
    public partial class CountType : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
 
        }      
    }
}

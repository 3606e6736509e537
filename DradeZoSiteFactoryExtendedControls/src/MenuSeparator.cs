/*
 * Renders an li with class "separator", plus CssClass when set, so CssClass "thin" gives class
 * "separator thin"; child controls render inside it until RenderEndTag closes the li.
 */
using System.Web.UI;
using System.Web.UI.WebControls;


namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 项目分割线
    /// </summary>
    public class MenuSeparator : WebControl
    {
        public override void RenderBeginTag(HtmlTextWriter writer)
        { 
            string tmpClass = "separator";
            if (!string.IsNullOrEmpty(CssClass))
            {
                tmpClass += (" " + CssClass);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, tmpClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag();      
        }
    }
}

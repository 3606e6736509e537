/*
 * Renders a non-link menu entry: an li with the control's id, an inner span with no text
 * decoration, and inside that span a Picview span with an optional image. The li and the inner
 * span are left open, so child controls render after the image span, and RenderEndTag closes both.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 菜单容器实现菜单的基本样式
    /// </summary>
    [ParseChildren(false)] 
    public class MenuItemContainer : WebControl
    {
        private string _imageUrl;

        [Bindable(true),
        Browsable(true), DefaultValue((string)null), Description("菜单前面显示的图片的路径"), Editor(typeof(ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)), UrlProperty]
        public string ImageUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(_imageUrl))
                {
                    return ResolveUrl(_imageUrl);
                }
                return string.Empty;
            }
            set
            {
                _imageUrl = value;
            }
        }

         /// <summary>
         /// The text-decoration style is consumed by the outer span and the class by the Picview
         /// span, since each RenderBeginTag takes the attributes added just before it.
         /// </summary>
         public override void RenderBeginTag(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            #region span  left Image

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "Picview");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            if (!String.IsNullOrEmpty(ImageUrl))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }

            writer.RenderEndTag();

            #endregion
         }

         public override void RenderEndTag(HtmlTextWriter writer)
         {
             // These two end tags match the span and the li left open in RenderBeginTag; adding or
             // removing an open tag there needs the same change here.
             writer.RenderEndTag();
             writer.RenderEndTag();
         }
    }
}

/*
 * Renders a menu entry that opens a nested list. The li holds an anchor with a right-floated arrow
 * image, an optional Picview image and the text, followed by a ul with id ClientID + "_ul" and
 * class submenu that starts hidden and absolutely positioned. The li and ul are left open so child
 * controls render as entries of that ul, and RenderEndTag closes both.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;


namespace DradeZo.SiteFactory.ExtendedControls
{
    [ParseChildren(false)]
    public class SubMenuContainer : WebControl
    {
        private string _imageUrl;

        [Bindable(true), Description("菜单上显示的文字"), Browsable(true)]
        public string Text
        {
            get
            {
                object text = this.ViewState["Text"];
                if (text != null)
                {
                    return (string)text;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["Text"] = value;
            }
        }

        [Bindable(true),
         Browsable(true),
         Description("菜单前面显示的图片的路径"),
         DefaultValue((string)null),
         Editor(typeof(ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
         UrlProperty]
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

        #region Render Method

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "Right-side");
            // The arrow span comes first in the markup but floats to the right edge of the anchor.
            writer.AddStyleAttribute("float", "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            // The arrow comes from an embedded resource looked up in the assembly of GetType(), so
            // a subclass from another assembly would look for it there.
            writer.AddAttribute(HtmlTextWriterAttribute.Src, Page.ClientScript.GetWebResourceUrl(GetType(), "DradeZo.SiteFactory.ExtendedControls.OperatingMenu.Resources.right.gif"));
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.RenderEndTag();
            #region Picview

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

            writer.Write(Text);
            // This closes the anchor only; the attributes added next are consumed by the ul.
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_ul");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "submenu");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // Closes the ul first, then the li, mirroring the two tags left open in
            // RenderBeginTag.
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        #endregion
    }
}

/*
 * Draws a clickable trigger block (an optional left image, the text and an optional right image)
 * just before the menu markup that the ContextMenu base renders, and sets up the base so a click
 * on that block opens the menu below it. OnPreRender may register one client function per hover
 * class that adds and removes that class on hover. It then forces click triggering and the "under"
 * offset, and appends the trigger's id selector to CtrSelecter. RenderBeginTag writes the trigger
 * div under the same ClientID + "_outer" id, so both methods must keep that id and the same test
 * for whether a trigger exists.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 使用jquery.contextmenu.js 开发并扩充了一些功能
    /// 默认以点击的方式触发菜单弹出
    /// </summary>
    [Description("下拉菜单")]
    public class DropdownMenu : ContextMenu
    {
        private string _hoverClass;
        private string _text;
        /// <summary>
        /// Image paths are stored as given and the getters resolve them on every read, so an unset
        /// or empty value reads back as an empty string and later checks treat the image as absent.
        /// </summary>
        private string _leftImageUrl;
        private string _rightImageUrl;
        private string _style;


        /// <summary>
        /// 下拉菜单的标题
        /// </summary>
        [Description("下拉菜单的标题")]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// 下拉菜单的左侧图片
        /// </summary>
        [UrlProperty]
        [Bindable(true)]
        [Editor(typeof(ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("下拉菜单的左侧图片")]
        public string LeftImageUrl
        {
            get
            {
                if (!String.IsNullOrEmpty(_leftImageUrl))
                {
                    return ResolveUrl(_leftImageUrl);    
                }
                return string.Empty ;
            }
            set { _leftImageUrl = value; }
        }

        /// <summary>
        /// 下拉菜单的右侧图片
        /// </summary>
        [UrlProperty]
        [Bindable(true)]
        [Editor(typeof(ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("下拉菜单的右侧图片")]

        public string RightImageUrl
        {
            get
            {
                if (!String.IsNullOrEmpty(_rightImageUrl))
                {
                    return ResolveUrl(_rightImageUrl);
                }
                return string.Empty ;
            }
            set { _rightImageUrl = value; }
        }

        /// <summary>
        /// 当鼠标Hover时样式
        /// </summary>
        [Description("鼠标Hover时的样式")]
        public string HoverClass { get { return _hoverClass; } set { _hoverClass = value; } }

        /// <summary>
        /// 菜单触发元素（a button对象等）的样式
        /// </summary>
        [Description("下拉元素的样式")]
        public string Style { get { return _style ?? String.Empty; } set { _style = value; } }

        /// <summary>
        /// allowTargetNull is set before the base pre-render runs, so the base code already sees
        /// it. The trigger settings below are assigned after the base call on every request, so
        /// they replace any values given to the control.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            allowTargetNull = true;
            base.OnPreRender(e);

            #region 菜单选项触发效果

            if (!String.IsNullOrEmpty(HoverClass))
            {
                // The key includes the class name, so with HoverClass "hot" the function
                // dropdownMenu_onbinding_hot is emitted once per page and shared by every dropdown
                // that uses "hot".
                if (!Page.ClientScript.IsClientScriptBlockRegistered(Page.GetType(), "dropdownMenu_onbinding_" + HoverClass))
                {
                    var script = new System.Text.StringBuilder();
                    script.AppendLine("function dropdownMenu_onbinding_" + HoverClass + "(trigger){");
                    script.AppendLine("    $$(trigger).hover(function(){");
                    script.AppendLine("        $$(this).css('cursor','pointer').addClass('" + HoverClass + "');");
                    script.AppendLine("    },function(){");
                    script.AppendLine("        $$(this).removeClass('" + HoverClass + "');");
                    script.AppendLine("    });");
                    script.AppendLine("}");
                    Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "dropdownMenu_onbinding_" + HoverClass, script.ToString(), true);
                }

                // This is set even when another dropdown already registered the script, so each
                // dropdown points at the shared function.
                OnBindingFunc = "dropdownMenu_onbinding_" + HoverClass;
            }
            
            #endregion

            TriggerEvent = "click";
            MenuOffset = "under";

            #region RegisterCtrlId
            // This is the same condition as in RenderBeginTag: without text or images no trigger
            // div is rendered, so no selector is added.
            if (!String.IsNullOrEmpty(RightImageUrl) || !String.IsNullOrEmpty(LeftImageUrl) || !String.IsNullOrEmpty(Text))
            {
                if (!String.IsNullOrEmpty(CtrSelecter))
                {
                    // Selectors are joined with a comma: for a control whose ClientID is
                    // "ctl00_menu", an existing "#box" becomes "#box, #ctl00_menu_outer".
                    CtrSelecter += ", ";
                }

                CtrSelecter += "#" + ClientID + "_outer";
            }
            #endregion
        }

        /// <summary>
        /// Attributes added to the writer are consumed by the next RenderBeginTag, so Style, Width,
        /// Height and CssClass land on the trigger div, not on the base tag that follows. The div
        /// is closed before base.RenderBeginTag, so it sits as a sibling ahead of the menu.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            if (!String.IsNullOrEmpty(LeftImageUrl) || !String.IsNullOrEmpty(Text) || !String.IsNullOrEmpty(RightImageUrl))
            {
                if (!string.IsNullOrEmpty(Style))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, Style);
                }

                if (!Width.IsEmpty)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
                }

                if (!Height.IsEmpty)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
                }

                if (!string.IsNullOrEmpty(CssClass))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
                }

                writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_outer");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                #region LeftImage

                if (!String.IsNullOrEmpty(LeftImageUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, LeftImageUrl);
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }
                #endregion

                writer.Write(Text);

                #region RightImage

                if (!String.IsNullOrEmpty(RightImageUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, RightImageUrl);

                    // The 3px gap is added only when text sits between the start of the div and
                    // the right image.
                    if (!String.IsNullOrEmpty(Text))
                        writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, "3px");

                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }

                #endregion

                writer.RenderEndTag();
            }

            base.RenderBeginTag(writer);
        }
    }
}

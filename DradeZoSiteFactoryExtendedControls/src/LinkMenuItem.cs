/*
 * Renders one menu entry as an li holding an anchor, which contains a Picview span with an
 * optional image followed by the text. The li is left open so child controls render inside it
 * until RenderEndTag closes it. During Init it asks RolePermissions.AccessCheck about OperateCode;
 * when the check fails, it disables the item if IsChecked is set and hides it if IsVisible is set.
 * Rendering then branches on Enabled: a disabled item gets a disabled anchor with no href and no
 * click script, while an enabled one gets href, target and the merged OnClientClick and onclick
 * script.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;


namespace DradeZo.SiteFactory.ExtendedControls
{
    [ParseChildren(false), Designer("System.Web.UI.Design.WebControls.HyperLinkDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), ControlBuilder(typeof(HyperLinkControlBuilder)), DataBindingHandler("System.Web.UI.Design.HyperLinkDataBindingHandler, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), DefaultProperty("Text"), ToolboxData("<{0}:LinkMenuItem runat=\"server\" Text=\"Link\"></{0}:LinkMenuItem>")]
    public class LinkMenuItem : WebControl
    {
        private string _imageUrl;
        /// <summary>
        /// The getter does not pass through values of zero or less: PaddingLeft reads 30 for 0 or
        /// -5, and returns the set value for anything positive.
        /// </summary>
        private int _paddingLeft;

        /// <summary>
        /// 操作资源码<see cref="OperateCode"/>
        /// </summary>
        [DefaultValue(""), Category("自定义"), Bindable(true), Description("操作资源码"), Localizable(true)]
        public OperateCode OperateCode { get; set; }



        /// <summary>
        /// 是否启用检查
        /// </summary>
        [Description("是否启用检查"), Category("自定义"), DefaultValue(false), Bindable(true), Localizable(true)]
        public bool IsChecked { get; set; }


        /// <summary>
        /// 没有权限时是否可见
        /// </summary>
        [Bindable(true), Description("没有权限时是否可见"), Category("自定义"), DefaultValue(false), Localizable(true)]
        public bool IsVisible { get; set; }

        /// <summary>
        /// There is no storage of its own here; it reads and writes the inverse of Enabled, so
        /// setting Disabled = true is the same as setting Enabled = false.
        /// </summary>
        [Bindable(true),
         Browsable(true), Description("同Enabled,为了从其他控件修改过来方便，添加多一个属性")]
        public bool Disabled
        {
            get
            {
                return !Enabled;
            }
            set
            {
                Enabled = !value;
            }
        }

        [Description("菜单上显示的文字"), Browsable(true), Bindable(true)]
        public string Text
        {
            get
            {
                // The text is kept in view state so it survives postbacks; an unset value reads as
                // an empty string, never null.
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

        /// <summary>
        /// 菜单前显示的小图片
        /// </summary>
        [Description("菜单前面显示的图片的路径"), DefaultValue((string)null), Bindable(true), UrlProperty, Browsable(true), Editor(typeof(ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageUrl
        {
            get
            {
                if (!String.IsNullOrEmpty(_imageUrl))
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

        [Browsable(true), Themeable(false), DefaultValue(30), Description("左边填充大小"), Bindable(false)]
        public int PaddingLeft
        {
            get
            {
                if (_paddingLeft > 0)
                {
                    return _paddingLeft;
                }

                return 30;
            }
            set
            {
                _paddingLeft = value;
            }
        }

        [DefaultValue(""), Bindable(true), Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), UrlProperty]
        public string NavigateUrl
        {
            get
            {
                // A stored null or empty URL reads as empty, which makes the renderer leave out
                // href; anything else is resolved against the application root.
                object stored = this.ViewState["NavigateUrl"];
                if (stored != null)
                {
                    string url = (string)stored;
                    if (!string.IsNullOrEmpty(url))
                    {
                        return base.ResolveUrl(url);
                    }
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["NavigateUrl"] = value;
            }
        }

        #region a navigation 

        [TypeConverter(typeof(TargetConverter)),
         DefaultValue("")]
        public string Target
        {
            get
            {
                object target = this.ViewState["Target"];
                if (target != null)
                {
                    return (string)target;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["Target"] = value;
            }
        }

        #endregion

        /// <summary>
        /// 点击的时候触发的客户端脚本
        /// </summary>
        [Browsable(true), DefaultValue(""), Themeable(false), Description("点击的时候触发的客户端脚本"), Category("Behavior")]
        public virtual string OnClientClick
        {
            get
            {
                string str = (string)this.ViewState["OnClientClick"];
                if (str == null)
                {
                    return string.Empty;
                }
                return str;
            }
            set
            {
                this.ViewState["OnClientClick"] = value;
            }
        }

        /// <summary>
        /// 渲染标签开始部分
        /// </summary>
        /// <param name="writer">流</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // This throws when the control is rendered outside a server-side form.
            if (this.Page != null)
            {
                this.Page.VerifyRenderingInServerForm(this);
            }

            #region li

            // The id goes on the li, not on the anchor; the onclick, href and target added below
            // are consumed by the anchor's RenderBeginTag.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);

            #endregion

            #region javascript

            // 处理OnClientClick属性
            string OnClientClickScript = EnsureEndWithSemiColon(OnClientClick);

            // 处理onclick特性
            if (HasAttributes)
            {
                // The markup onclick attribute is appended after OnClientClick: OnClientClick
                // "a()" and onclick "b()" give "a();b();". The attribute is then removed, so a
                // later render yields only "a();" unless onclick is set again.
                string OnClickScript = Attributes["onclick"];
                if (OnClickScript != null)
                {
                    // 合并OnClientClick和onclick两者
                    OnClientClickScript += EnsureEndWithSemiColon(OnClickScript);
                    // 删除onclick特性
                    Attributes.Remove("onclick");
                }
            }

            // A disabled item gets no click script at all, and an empty merged script adds no
            // attribute.
            if (Enabled && OnClientClickScript.Length > 0)
            {
                // 输出client-side提交button按钮的script脚本
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, OnClientClickScript);
            }

            #endregion

            #region a

            // Disabled wins over navigation: the anchor then carries disabled and no href. An
            // enabled item without NavigateUrl also renders without href and acts only through its
            // click script.
            if (!Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            else if (!String.IsNullOrEmpty(NavigateUrl))
            {
                if (!String.IsNullOrEmpty(Target))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Target, Target);
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Href, NavigateUrl);
            }

            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            #endregion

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

            writer.Write(Text);

            // Only the anchor is closed here; the li stays open for child controls and is closed
            // in RenderEndTag.
            writer.RenderEndTag(); // </a>
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag(); // </li>
        }

        /// <summary>
        /// Appends one semicolon when the last character is not one: "x()" becomes "x();", "x();"
        /// is unchanged, and null or empty strings are returned as they are.
        /// </summary>
        internal string EnsureEndWithSemiColon(string value)
        {
            if (value != null)
            {
                int length = value.Length;
                if (length > 0 && value[length - 1] != ';')
                {
                    return value + ";";
                }
            }
            return value;
        }

        /// <summary>
        /// This runs during Init, so only values already set by then, such as those from markup,
        /// affect the outcome. AccessCheck is called whatever the flags are, and both flags can
        /// apply together, leaving the item disabled and hidden.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            bool CheckResult = RolePermissions.AccessCheck(OperateCode);
            if (IsChecked && !CheckResult)
            {
                Enabled = false;
            }

            if (IsVisible && !CheckResult)
            {
                Visible = false;
            }

            base.OnInit(e);
        }
    }
}

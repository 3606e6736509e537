/*
 * Renders one menu entry as a list item holding a link, an optional icon and text, and turns a
 * click on that link into a server postback that raises Click and then Command. During Init it
 * asks RolePermissions.AccessCheck about its OperateCode and, depending on IsChecked and
 * IsVisible, may disable or hide itself. Rendering builds the href through GetPostBackOptions and
 * the page's postback reference, which registers UniqueID and Argument for event validation.
 * RaisePostBackEvent later checks that same pair before doing anything else. Most settings live in
 * ViewState, while OperateCode, IsChecked, IsVisible and the image path are plain fields that must
 * be set again on every request.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 代表ButtonMenu中的一个选项
    /// </summary>
    [ParseChildren(ChildrenAsProperties = false)]
    [Description("菜单项")]
    [AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class ButtonMenuItem : WebControl, IPostBackEventHandler, IButtonControl
    {
        #region 菜单事件

        /// <summary>
        /// Static and shared by every instance, these objects serve only as identity keys into the
        /// control's Events list, so Click and Command handlers are stored per control without
        /// separate delegate fields.
        /// </summary>
        private static object ClickKey = new object();
        private static object CommandKey = new object();

        [Category("Action")]
        [Description("MenuItem_OnClick")]
        public event System.EventHandler Click
        {
            add { Events.AddHandler(ClickKey, value); }
            remove { Events.RemoveHandler(ClickKey, value); }
        }

        [Description("MenuItem_OnCommand")]
        [Category("Action")]
        public event CommandEventHandler Command
        {
            add { Events.AddHandler(CommandKey, value); }
            remove { Events.RemoveHandler(CommandKey, value); }
        }
        /// <summary>
        /// 触发单击事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected virtual void OnClick(MenuItemArgument e)
        {
            // Handlers are looked up by key when the event is raised, and nothing happens when
            // none are attached. The MenuItemArgument is passed where EventArgs is expected, so a
            // handler must cast the args to read Argument and CommandName.
            EventHandler handler1 = (EventHandler)Events[ClickKey];
            if (handler1 != null)
            {
                handler1(this, e);
            }
        }
        /// <summary>
        /// 触发服务器回发事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected virtual void OnCommand(CommandEventArgs e)
        {
            CommandEventHandler handler1 = (CommandEventHandler)Events[CommandKey];
            if (handler1 != null)
            {
                handler1(this, e);
            }
            // After the local handlers run, the same arguments bubble up to parent controls, so a
            // container can handle the command in its OnBubbleEvent without wiring each item.
            RaiseBubbleEvent(this, e);
        }
        /// <summary>
        /// Packs the ViewState-backed Argument and CommandName for Click; both are empty strings
        /// rather than null when unset.
        /// </summary>
        private MenuItemArgument GetArgument()
        {
            MenuItemArgument e = new MenuItemArgument();
            e.Argument = this.Argument;
            e.CommandName = this.CommandName;
            return e;
        }
        /// <summary>
        /// 触发PostBack
        /// </summary>
        /// <param name="eventArgument"></param>
        protected virtual void RaisePostBackEvent(string eventArgument)
        {
            // This call must come first: it throws when event validation is on and this UniqueID
            // and argument pair was not registered while rendering. Only items rendered with a
            // postback href register such a pair.
            Page.ClientScript.ValidateEvent(this.UniqueID, eventArgument);
            // A control that is disabled on the server, either itself or through a disabled
            // ancestor, raises nothing even if a postback for it arrives.
            if (!IsEnabled)
            {
                return;
            }
            // Validation runs before either event, so handlers can read Page.IsValid; items with
            // CausesValidation false skip it entirely.
            if (CausesValidation)
            {
                Page.Validate(ValidationGroup);
            }

            // The posted eventArgument is not used past validation; both events read their values
            // from ViewState. Click gets Argument while Command gets CommandArgument, and these
            // are separate properties that can hold different values.
            OnClick(this.GetArgument());
            OnCommand(new CommandEventArgs(CommandName, this.CommandArgument));
        }
        #endregion
        /// <summary>
        /// Holds the raw, unresolved image path in a field rather than in ViewState; ImageUrl
        /// resolves it on each read.
        /// </summary>
        private string _imageUrl;
        /// <summary>
        /// 操作资源码
        /// </summary>
        private Enumerations.OperateCode m_Operatecode;
        /// <summary>
        /// 操作资源码
        /// </summary>
        [Category("自定义")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("操作资源码")]
        [DefaultValue("")]
        public OperateCode OperateCode
        {
            // Stored in a field, not ViewState, so it must come from markup or code on every
            // request before OnInit reads it.
            get { return m_Operatecode; }
            set { m_Operatecode = value; }
        }
        /// <summary>
        /// 是否启用检查
        /// </summary>
        private bool m_IsChecked = false;
        /// <summary>
        /// 是否启用检查
        /// </summary>
        [Category("自定义")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("是否启用检查")]
        [DefaultValue(false)]
        public bool IsChecked
        {
            // Only when this is true does a failed permission check disable the item.
            get { return m_IsChecked; }
            set { m_IsChecked = value; }
        }
        /// <summary>
        /// 权限不足时，是否隐藏
        /// </summary>
        private bool m_IsVisible = false;
        /// <summary>
        /// 权限不足时，是否隐藏
        /// </summary>
        [Category("自定义")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("没有权限时是否可见")]
        [DefaultValue(false)]
        public bool IsVisible
        {
            // Despite the name, true means the item is hidden (Visible false) when the permission
            // check fails; false leaves it shown.
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }
        /// <summary>
        /// 菜单是否可用
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [Description("同Enabled,为了从其他控件修改过来方便，添加多一个属性")]
        public bool Disabled
        {
            // Pure inversion of Enabled with no storage of its own: setting Disabled to true sets
            // Enabled to false.
            get { return !Enabled; }
            set { Enabled = !value; }
        }

        /// <summary>
        /// 菜单上的文字
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [Description("菜单上显示的文字")]
        public string Text
        {
            get
            {
                // Reads from ViewState and returns an empty string, never null, when unset; the
                // other ViewState-backed properties below follow the same pattern.
                object text = ViewState["MenuItemText"];
                if (text != null)
                {
                    return (string)text;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemText"] = value;
            }
        }
        /// <summary>
        /// 菜单前是否显示图标
        /// </summary>
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [Bindable(true)]
        [Description("菜单前面显示的图片的路径")]
        [UrlProperty]
        [DefaultValue(null)]
        public string ImageUrl
        {
            get
            {
                // Resolves "~/"-rooted or relative paths against this control's location; an unset
                // or empty path yields an empty string, which makes rendering skip the img tag.
                if (!string.IsNullOrEmpty(_imageUrl))
                {
                    return ResolveUrl(this._imageUrl);
                }
                return string.Empty;
            }
            set
            {
                this._imageUrl = value;
            }
        }
        /// <summary>
        /// 菜单的Click事件的参数
        /// </summary>
        [Browsable(true)]
        [Bindable(true)]
        [Description("事件参数")]
        [DefaultValue(null)]
        public string Argument
        {
            get
            {
                object argument = ViewState["MenuItemArgument"];
                if (argument != null)
                {
                    return (string)argument;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemArgument"] = value;
            }
        }
        /// <summary>
        /// 获取或设置在单击该菜单选项后，执行的客户端脚本
        /// </summary>
        [Description("点击的时候触发的客户端脚本")]
        [Browsable(true)]
        [Themeable(false)]
        [Category("Behavior")]
        [DefaultValue("")]
        public virtual string OnClientClick
        {
            get
            {
                string onClientClick = (string)ViewState["MenuItemOnClientClick"];
                if (onClientClick == null)
                {
                    return string.Empty;
                }
                return onClientClick;
            }
            set
            {
                ViewState["MenuItemOnClientClick"] = value;
            }
        }


        /// <summary>
        /// 呈现标签
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            //使用的锚的href属性，以防止ie8+下浏览器兼容性问题
            if (Page != null)
            {
                // Throws unless the item sits inside a server form, because the postback href
                // needs a form to submit.
                Page.VerifyRenderingInServerForm(this);
            }
            // The id goes on the li. The style and other attributes added below land on the inner
            // anchor, because HtmlTextWriter attaches pending attributes to the next tag it opens.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);
            // Merges OnClientClick with any onclick given in markup, each ending in ';', so "a()"
            // and "b()" become "a();b();". OnClientClick never returns null, so str is never null.
            string str = EnsureEndWithSemiColon(this.OnClientClick);
            if (HasAttributes)
            {
                string onclick = Attributes["onclick"];
                if (onclick != null)
                {
                    str += EnsureEndWithSemiColon(onclick);
                    // Removed so that Attributes.AddAttributes below does not emit a second
                    // onclick next to the merged one.
                    Attributes.Remove("onclick");
                }
            }
            if (ControlStyleCreated)
            {
                ControlStyle.AddAttributesToRender(writer, this);
            }
            if (HasAttributes)
            {
                Attributes.AddAttributes(writer);
            }
            // Client script is emitted only when this control's own Enabled is true.
            if (Enabled && (str.Length > 0))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, str);
            }
            // IsEnabled is also false under a disabled ancestor, whereas Enabled reflects only
            // this control. So under a disabled parent the anchor keeps its onclick and gets no
            // disabled attribute, yet it gets no postback href.
            bool enabled = IsEnabled;
            if (!Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            if (enabled && (Page != null))
            {
                PostBackOptions options = GetPostBackOptions();
                string text = null;
                if (options != null)
                {
                    // Passing true registers UniqueID and Argument for event validation, which
                    // RaisePostBackEvent checks later. RequiresJavaScriptProtocol makes the
                    // reference usable directly as an href.
                    text = Page.ClientScript.GetPostBackEventReference(options, true);
                }
                if (String.IsNullOrEmpty(text))
                {
                    // Keeps the anchor clickable without navigating when no postback reference is
                    // produced, for instance if an override returns null options.
                    text = "javascript:void(0)";
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Href, text);
            }
            //由于li有下划线，这里将里面的锚的显示取消
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
            // The anchor opened here receives the merged onclick, the style, the attributes and
            // the href pushed above, plus the text-decoration style.
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            // The span with class Picview wraps the optional icon and is closed even when no image
            // is written.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "Picview");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ImageUrl);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
            writer.RenderEndTag(); //endImage
            // The label follows the icon span inside the anchor. The li stays open for
            // RenderEndTag to close, so child content rendered between the two tags sits inside
            // the li after the anchor.
            writer.Write(this.Text);
            writer.RenderEndTag();//end inner link
        }
        /// <summary>
        /// 结束标签
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // Closes the li that RenderBeginTag left open; the anchor was already closed there.
            writer.RenderEndTag();
        }

        /// <summary>
        /// 获得PostBack选项
        /// </summary>
        /// <returns></returns>
        protected virtual PostBackOptions GetPostBackOptions()
        {
            // The postback argument is Argument, the same value that RaisePostBackEvent validates
            // against.
            PostBackOptions options = new PostBackOptions(this, Argument);
            options.RequiresJavaScriptProtocol = true;
            if (!string.IsNullOrEmpty(this.PostBackUrl))
            {
                // A non-empty PostBackUrl turns the click into a cross-page post: the URL is
                // resolved for the client and then path-encoded.
                options.ActionUrl = HttpUtility.UrlPathEncode(ResolveClientUrl(this.PostBackUrl));
                // For browsers reported as IE, the URL is further quoted for JavaScript with
                // forUrl true, so quotes and backslashes get escapes and each '%' from
                // path-encoding becomes "%25"; for example "a%20b" becomes "a%2520b".
                if (!DesignMode && Page != null && string.Equals(Page.Request.Browser.Browser, "IE", StringComparison.OrdinalIgnoreCase))
                {
                    options.ActionUrl = QuoteJScriptString(options.ActionUrl, true);
                }
            }
            // Client validation is requested only if the group actually has validators. Page is
            // used here without a null check, so this must run with the control on a page, as
            // RenderBeginTag ensures before calling it.
            if (CausesValidation && (Page.GetValidators(ValidationGroup).Count > 0))
            {
                options.PerformValidation = true;
                options.ValidationGroup = ValidationGroup;
            }
            return options;
        }

        #region IButtonControl 成员
        /// <summary>
        /// 是否执行客户端验证
        /// </summary>
        [Description("Button_CausesValidation")]
        [DefaultValue(true)]
        [Themeable(false)]
        [Category("Behavior")]
        public virtual bool CausesValidation
        {
            get
            {
                object causesValidation = ViewState["MenuItemCausesValidation"];
                if (causesValidation != null)
                {
                    return (bool)causesValidation;
                }
                // Defaults to true when never set, so items validate unless they are told
                // otherwise.
                return true;
            }
            set
            {
                ViewState["MenuItemCausesValidation"] = value;
            }
        }
        /// <summary>
        /// 按钮的CommandName层的命令值
        /// </summary>
        [DefaultValue("")]
        [Themeable(false)]
        [Bindable(true)]
        [Category("Behavior")]
        [Description("WebControl_CommandArgument")]
        public string CommandArgument
        {
            get
            {
                string commandArgument = (string)ViewState["MenuItemCommandArgument"];
                if (commandArgument != null)
                {
                    return commandArgument;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemCommandArgument"] = value;
            }
        }
        /// <summary>
        /// 设置或返回CommandName
        /// </summary>
        [DefaultValue("")]
        [Themeable(false)]
        [Description("WebControl_CommandName")]
        [Category("Behavior")]
        public string CommandName
        {
            get
            {
                string commandName = (string)ViewState["MenuItemCommandName"];
                if (commandName != null)
                {
                    return commandName;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemCommandName"] = value;
            }
        }
        /// <summary>
        /// 按钮单击时向其发送回发数据的 URL。
        /// </summary>
        [Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Themeable(false)]
        [Category("Behavior")]
        [DefaultValue("")]
        [UrlProperty("*.aspx")]
        [Description("Button_PostBackUrl")]
        public virtual string PostBackUrl
        {
            get
            {
                string postBackUrl = (string)ViewState["MenuItemPostBackUrl"];
                if (postBackUrl != null)
                {
                    return postBackUrl;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemPostBackUrl"] = value;
            }
        }
        /// <summary>
        /// 获取或设置验证组
        /// </summary>
        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        [Themeable(false)]
        [DefaultValue("")]
        public virtual string ValidationGroup
        {
            get
            {
                string validationGroup = (string)ViewState["MenuItemValidationGroup"];
                if (validationGroup != null)
                {
                    return validationGroup;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuItemValidationGroup"] = value;
            }
        }
        #endregion

        #region IPostBackEventHandler 成员

        /// <summary>
        /// This explicit interface member forwards to the protected virtual overload, so subclasses
        /// can override postback handling.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            RaisePostBackEvent(eventArgument);
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// Tab, newline, carriage return, both kinds of quote and backslash get backslash escapes,
        /// and '%' becomes "%25" only when forUrl is true. Plain characters are counted as a run
        /// starting at startIndex and copied in one Append when a special character or the end of
        /// the string is reached. Example: a'b copies "a", appends \', then copies "b" at the end,
        /// giving a\'b.
        /// </summary>
        internal string QuoteJScriptString(string value, bool forUrl)
        {
            StringBuilder builder = null;
            // Null or empty input returns an empty string, so null never comes back from this
            // method.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            int startIndex = 0;
            int count = 0;
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                switch (ch)
                {
                    case '\t':
                        // The builder is created lazily on the first special character, with a
                        // little spare room for the added escapes.
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append(@"\t");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '\n':
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append(@"\n");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '\r':
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append(@"\r");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '"':
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append("\\\"");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '%':
                        // Without forUrl, '%' counts as an ordinary character and joins the
                        // current run.
                        if (!forUrl)
                        {
                            count++;
                            break;
                        }
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 6);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append("%25");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '\'':
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append(@"\'");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    case '\\':
                        if (builder == null)
                        {
                            builder = new StringBuilder(value.Length + 5);
                        }
                        if (count > 0)
                        {
                            builder.Append(value, startIndex, count);
                        }
                        builder.Append(@"\\");
                        startIndex = i + 1;
                        count = 0;
                        break;

                    default:
                        count++;
                        break;
                }
            }
            // No special character was seen, so the original string instance is returned
            // unchanged.
            if (builder == null)
            {
                return value;
            }
            // Flushes the trailing run of plain characters that follows the last escape.
            if (count > 0)
            {
                builder.Append(value, startIndex, count);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Appends ';' to non-empty text that does not already end in one, so concatenated handlers
        /// stay separate statements; null and empty input are returned as they are. "f()" gives
        /// "f();", and "f();" is unchanged.
        /// </summary>
        internal string EnsureEndWithSemiColon(string value)
        {
            if (value != null)
            {
                int length = value.Length;
                if ((length > 0) && (value[length - 1] != ';'))
                {
                    return (value + ";");
                }
            }
            return value;
        }

        #endregion
        /// <summary>
        /// 重写Init事件
        /// 添加权限检查
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //权限检查
            bool hasPermission = DradeZo.SiteFactory.Bll.AccessManage.RolePermissions.AccessCheck(m_Operatecode);
            // The access check runs on every Init whatever the flags are, using OperateCode as it
            // stands at that point. Both flags can apply at once, so an item that fails the check
            // can be both disabled and hidden. With neither flag set, a failed check changes
            // nothing.
            if (IsChecked && !hasPermission)
            {
                this.Enabled = false;
            }
            if (IsVisible && !hasPermission)
            {
                this.Visible = false;
            }
            // Base Init runs after the permission decision, so handlers of the Init event already
            // see the adjusted Enabled and Visible.
            base.OnInit(e);
        }
    }
}

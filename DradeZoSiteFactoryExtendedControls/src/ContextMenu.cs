/*
 * Renders a hidden menu container, a display:none div around a ul, whose child controls form the
 * entries. It then writes an inline script that binds the jQuery contextMenu plugin from the
 * target elements' selector to that container's client id. OnPreRender registers the jQuery and
 * plugin script includes once per page. RenderEndTag works out the target selector from ControlID
 * (found anywhere in the page by FindControlEx) plus SelecterFilter, and from CtrSelecter, then
 * appends the plugin options built by GetSetting. Unless allowTargetNull is set, rendering throws
 * when no target can be determined; apart from MenuCssClass, the settings are plain fields that
 * are not kept across postbacks.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// ContextMenu 通过外部接口实现的右键菜单
    /// </summary>
    [Description("右键菜单")]
    [ToolboxData("<{0}:ContextMenu runat=server></{0}:ContextMenu>")]
    [ParseChildren(ChildrenAsProperties = false)]
    [PersistChildren(true)]
    [DefaultProperty("Text")]
    public class ContextMenu : WebControl
    {

        /// <summary>
        /// 只有遍历出所有子控件中没有一个是存在指定ID时才有效，这属性只起一次标识作用
        /// </summary>
        internal bool allowTargetNull = false;

        //jQuery js文件的路径
        private string _jqueryPath;
        /// <summary>
        /// Falls back to ~/Js/jQuery.pack.js when unset or empty, and resolves the path on every
        /// read, so the value handed to the script include is already resolved.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("~/Js/jQuery.pack.js")]
        [Editor(typeof(System.Web.UI.Design.ClientScriptItem), typeof(UITypeEditor))]
        [Description("jQuery的js路径")]
        [UrlProperty]
        [Browsable(true)]
        public string JQueryPath
        {
            get
            {
                return ResolveUrl(string.IsNullOrEmpty(_jqueryPath) ? "~/Js/jQuery.pack.js" : _jqueryPath);
            }
            set
            {
                _jqueryPath = value;
            }
        }

        //仅仅通过指定Id来进行菜单操作的目录
        private string _controlId;
        /// <summary>
        /// 接受右键菜单的控件的ID，可以通过ID传递也可以通过css选择器来传递例如:"#test"
        /// 指定的ID会自动在首部加上#号
        /// </summary>
        [Description("作用的控件ID")]
        public string ControlID
        {
            // Takes a server ID, not a client selector: RenderEndTag looks it up with
            // FindControlEx and uses the found control's ClientID prefixed with '#'.
            get { return this._controlId; }
            set { this._controlId = value; }
        }

        //通过css选择器来进行菜单操作的目录
        private string _ctrSelecter;
        /// <summary>
        /// 接受右键菜单的控件选择器
        /// 通过jQuery的css选择器方式来传递
        /// </summary>
        [Description("作用的控件的选择器(jQuery的选择器)")]
        public string CtrSelecter
        {
            // Used as given inside a single-quoted JavaScript string, and appended after any
            // ControlID selector with ", ".
            get { return this._ctrSelecter; }
            set { this._ctrSelecter = value; }
        }
        /// <summary>
        /// 确定选择器的子集
        /// </summary>
        private string _selecterFilter;
        /// <summary>
        /// 确定ID选择器的子集，比如，如果ID选择器为"div#ID",在代码写的是div.test,
        /// 当屏幕中有两个div时候，那么指定ID选择器的同时，添加这个属性确定选择器是div#ID div.test这样的
        /// </summary>
        [DefaultValue("")]
        [Description("选择器添加过滤(只对ControlID属性有效)")]
        public string SelecterFilter
        {
            // Appended after a space to the ControlID selector only; it has no effect when no
            // ControlID control is found.
            get { return _selecterFilter; }
            set { _selecterFilter = value; }
        }
        /// <summary>
        /// 是否显示阴影
        /// </summary>
        private bool _noShadow = false;
        /// <summary>
        /// 是否显示阴影
        /// </summary>
        [Description("是否显示阴影")]
        [DefaultValue(false)]
        public bool NoShadow
        {
            // When true, GetSetting emits shadow:false.
            get { return this._noShadow; }
            set { this._noShadow = value; }
        }
        /// <summary>
        /// 在菜单显示之前调节菜单状态响应事件名
        /// no default
        /// </summary>
        private string _onBindingFunc;
        /// <summary>
        /// 在菜单显示之前调节菜单状态响应事件名
        /// </summary>
        [Browsable(false)]
        protected string OnBindingFunc
        {
            // Written unquoted after onBinding:, so its text is inserted into the script as code;
            // only this class and its subclasses can set it.
            get { return this._onBindingFunc; }
            set { this._onBindingFunc = value; }
        }
        /// <summary>
        /// 触发菜单显示的事件类型
        /// </summary>
        private string _triggerEvent;
        /// <summary>
        /// 触发菜单显示的事件类型
        /// </summary>
        [Browsable(false)]
        protected virtual string TriggerEvent
        {
            // Protected and virtual, and GetSetting reads this property rather than the field, so
            // an override changes the emitted triggerEvent value.
            get { return this._triggerEvent; }
            set { this._triggerEvent = value; }
        }
        /// <summary>
        /// 菜单显示后的偏移
        /// </summary>
        private string _menuOffset;
        /// <summary>
        /// 菜单显示后的偏移
        /// </summary>
        protected virtual string MenuOffset
        {
            // Like TriggerEvent, GetSetting reads it through the property and emits it
            // single-quoted as menuOffset.
            get { return this._menuOffset; }
            set { this._menuOffset = value; }
        }
        /// <summary>
        /// 菜单呈现时候<ul>增加的样式
        /// no default
        /// </summary>
        private string _menuStyle;
        /// <summary>
        /// 菜单呈现时候<ul>增加的样式
        /// </summary>
        [Description("菜单的样式<ul>")]
        public string MenuStyle
        {
            // Parsed by GetStyleString into an object literal for the plugin's menuStyle option;
            // it does not set the ul's own style attribute.
            get { return this._menuStyle; }
            set { this._menuStyle = value; }
        }
        [Description("菜单的样式<ul>")]
        public string MenuCssClass
        {
            get
            {
                // This is the only setting kept in ViewState; it is written as the ul's class
                // attribute when non-empty.
                object menuCssClass = ViewState["MenuCssClass"];
                if (menuCssClass != null)
                {
                    return (string)menuCssClass;
                }
                return string.Empty;
            }
            set
            {
                ViewState["MenuCssClass"] = value;
            }
        }
        /// <summary>
        /// 菜单项呈现时候<li>增加的样式
        /// no default
        /// </summary>
        private string _menuItemStyle;
        /// <summary>
        /// 菜单项呈现时候<li>增加的样式
        /// </summary>
        [Description("菜单项的样式<li>")]
        public string MenuItemStyle
        {
            // Converted like MenuStyle and passed as the plugin's itemStyle.
            get { return this._menuItemStyle; }
            set { this._menuItemStyle = value; }
        }
        /// <summary>
        /// 菜单项呈现时候<ul>增加的样式
        /// no default
        /// </summary>
        private string _menuItemCssClass;
        /// <summary>
        /// 菜单项呈现时候<ul>增加的样式
        /// </summary>
        [Description("菜单项的样式类名<ul>")]
        public string MenuItemCssClass
        {
            // Passed single-quoted as itemCssClass.
            get { return this._menuItemCssClass; }
            set { this._menuItemCssClass = value; }
        }
        /// <summary>
        /// 菜单项上鼠标hover时候的样式
        /// no default
        /// </summary>
        private string _menuItemHoverStyle;
        /// <summary>
        /// 菜单项上鼠标hover时候的样式
        /// </summary>
        [Description("菜单Hover时的样式<li>")]
        public string MenuItemHoverStyle
        {
            // Converted by GetStyleString and passed as itemHoverStyle.
            get { return this._menuItemHoverStyle; }
            set { this._menuItemHoverStyle = value; }
        }
        /// <summary>
        /// 菜单项上鼠标hover时候的样式
        /// no default
        /// </summary>
        private string _menuItemHoverCssClass;
        /// <summary>
        /// 菜单项上鼠标hover时候的样式
        /// </summary>
        [Description("菜单Hover时的样式类名<ul>")]
        public string MenuItemHoverCssClass
        {
            // Passed single-quoted as itemHoverCssClass.
            get { return this._menuItemHoverCssClass; }
            set { this._menuItemHoverCssClass = value; }
        }

        /// <summary>
        /// 通过预呈现方法注册所需要的jQuery包
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            // Each include is checked by key first, so several menus on one page include jQuery
            // and the plugin only once.
            base.OnPreRender(e);
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("jQuery"))
            {
                Page.ClientScript.RegisterClientScriptInclude("jQuery", this.JQueryPath);
            }
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("jQueryContextMenu"))
            {
                // The plugin script comes from a resource embedded in the assembly of this
                // control's type and is served through a web resource URL.
                this.Page.ClientScript.RegisterClientScriptInclude("jQueryContextMenu", this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "DradeZo.SiteFactory.ExtendedControls.OperatingMenu.Resources.jquery.contextmenu.js"));
            }
        }

        /// <summary>
        /// 渲染开始
        /// 呈现属性
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            //呈现菜单的正文部分
            //写入一个没有级联的头
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            // Hidden until the plugin shows it; the div's id is the ClientID that the bind script
            // passes as the menu element.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (!string.IsNullOrEmpty(MenuCssClass))
            {
                // Added after the div has opened, so the class goes onto the ul.
                writer.AddAttribute(HtmlTextWriterAttribute.Class, MenuCssClass);
            }
            //创建<ul>
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
        }

        /// <summary>
        /// 渲染结束
        /// 添加控件绑定代码
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            //ul,div
            writer.RenderEndTag();
            // Closes the ul and then the div, in reverse order of opening; the script is written
            // after the div.
            writer.RenderEndTag();
            //向菜单操作的目标标签绑定脚本
            //检查ControlID或者CtrSelecter是否为空，如果两者都为空则抛出异常
            if (!this.allowTargetNull && string.IsNullOrEmpty(this._controlId) && string.IsNullOrEmpty(this._ctrSelecter))
            {
                // Neither ControlID nor CtrSelecter is set and allowTargetNull is false, so there
                // is nothing to bind the menu to.
                throw new Exception("作用的元素不能为空，请指定\"ControlID\"或者\"CtrSelecter\".");
            }


            //创建绑定的脚本.

            //当ContextMenu作用域为单个控件的情况下才可行
            Control target = FindControlEx(this.Page, this._controlId);
            //两种方式都为空时，抛出异常---2007年3月8日
            if (!this.allowTargetNull && target == null && string.IsNullOrEmpty(this._ctrSelecter))
            {
                // A ControlID was given, but no control with that ID exists, and there is no
                // CtrSelecter to stand in for it.
                throw new Exception("找不到你为右键菜单指定的作用Id(ControlID)的控件,请检查");
            }

            //同时处理两种方式呈现的选择器
            string selecter = "";
            // Example: ControlID "grid" whose ClientID is "ctl00_grid", SelecterFilter "tr" and
            // CtrSelecter ".row" give "#ctl00_grid tr, .row".
            if (target != null)
            {
                selecter = "#" + target.ClientID;
            }
            //加上过滤选择器
            if (!string.IsNullOrEmpty(selecter) && !string.IsNullOrEmpty(this.SelecterFilter))
            {
                selecter += " " + this.SelecterFilter;
            }

            if (!string.IsNullOrEmpty(this._ctrSelecter))
            {
                if (!string.IsNullOrEmpty(selecter))
                {
                    //选择器作用目标的标识符，以","分割
                    selecter += ", ";
                }
                selecter += this._ctrSelecter;
            }

            StringBuilder sb = new StringBuilder();

            // The binding is wrapped in a function passed to $$ and written inline after the menu
            // markup; the selector and the ClientID are placed inside single quotes as they are.
            sb.AppendLine("$$(function() {");
            sb.AppendLine("$$('" + selecter + "').contextMenu('#" + this.ClientID + "',{");
            sb.Append(GetSetting());
            sb.AppendLine("});");
            sb.AppendLine("});");

            writer.Write(string.Format("<script type=\"text/javascript\">{0}</script>", sb.ToString()));
        }
        /// <summary>
        /// Builds the body of the options object as comma-separated key:value pairs, each on its
        /// own line, and hasSetting keeps the first pair free of a leading comma. Example: NoShadow
        /// true and TriggerEvent "click" give shadow:false, then , triggerEvent:'click'. With no
        /// options set it returns an empty string and the object literal stays empty.
        /// </summary>
        private string GetSetting()
        {
            var sb = new StringBuilder();
            bool hasSetting = false;
            if (this._noShadow)
            {
                sb.AppendLine("shadow:false");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this._onBindingFunc))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("onBinding:" + this._onBindingFunc);
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this.TriggerEvent))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("triggerEvent:'" + this.TriggerEvent + "'");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this.MenuOffset))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("menuOffset:'" + this.MenuOffset + "'");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this._menuStyle))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                // Style strings become nested object literals; for example "color:red" gives
                // menuStyle:{'color':'red'}.
                sb.AppendLine("menuStyle:{" + GetStyleString(this._menuStyle) + "}");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this._menuItemStyle))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("itemStyle:{" + GetStyleString(this._menuItemStyle) + "}");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this._menuItemHoverStyle))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("itemHoverStyle:{" + GetStyleString(this._menuItemHoverStyle) + "}");
                hasSetting = true;
            }

            if (!string.IsNullOrEmpty(this._menuItemCssClass))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("itemCssClass:'" + this._menuItemCssClass + "'");
                hasSetting = true;
            }
            if (!string.IsNullOrEmpty(this._menuItemHoverCssClass))
            {
                if (hasSetting)
                {
                    sb.Append(", ");
                }
                sb.AppendLine("itemHoverCssClass:'" + this._menuItemHoverCssClass + "'");
                hasSetting = true;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Tries Parent.FindControl first, which searches within Parent's naming container, then
        /// searches each child depth-first and returns the first match; a null or empty ID returns
        /// null at once. Because the search starts at the Page, controls inside nested naming
        /// containers are still found, and when IDs repeat, the first one reached wins.
        /// </summary>
        protected Control FindControlEx(Control Parent, string ID)
        {
            //如果id为空字符串则立马停止查找，因为通过CtrSelecter也必须指定ControlID
            if (string.IsNullOrEmpty(ID))
            {
                return null;
            }
            Control ResultCtr = null;
            ResultCtr = Parent.FindControl(ID);
            if (ResultCtr == null)
            {
                foreach (Control C in Parent.Controls)
                {
                    ResultCtr = FindControlEx(C, ID);
                    if (ResultCtr != null)
                    {
                        break;
                    }
                }
            }
            return ResultCtr;
        }

        /// <summary>
        /// Turns "color:red; width:10px;" into "'color':'red', 'width':'10px'". Pieces without exactly
        /// one colon are skipped, such as the empty piece after a trailing ";" or a value that
        /// itself contains a colon.
        /// </summary>
        protected string GetStyleString(string style)
        {
            //添加对style属性的支持 "color:#4169E1; background-color:#FFFF00" 2006年10月12日
            string[] sArray = style.Split(';');
            if (sArray.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                bool hasstyle = false;
                for (int i = 0; i < sArray.Length; i++)
                {
                    string styleString = sArray[i];
                    string[] styleArray = styleString.Split(':');
                    // Only name:value pieces are kept, with hasstyle placing ", " between pairs;
                    // both parts are trimmed and wrapped in single quotes.
                    if (styleArray.Length == 2)
                    {
                        if (hasstyle)
                        {
                            sb.Append(", ");
                        }
                        sb.Append("'" + styleArray[0].Trim() + "':" + ("'" + styleArray[1].Trim() + "'"));
                        hasstyle = true;
                    }
                }
                return sb.ToString();
            }
            return "";
        }
    }
}
